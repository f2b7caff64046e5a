// The start: one test a job, driven with the start's commands (HostConsole) on the scenes the
// host builds, as `dotnet run --project host` is driven.
using UnityEngine;
using Xunit;

public class StartTests
{
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	/// <summary>Start to the title (the login waits for a tap), then the tap to the first screen.</summary>
	static HostConsole ToFirstScreen(string data)
	{
		HostConsole con = TestHost.Start(data);
		Assert.Equal("Logo\n", con.Run("scene"));
		con.Run("frames 30");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Assert.Equal(ELoginState.eLS_TouchWait, HomeSceneMain.loginState);
		Assert.StartsWith("state eUIS_Title", con.Run("show"));
		con.Run("click TitleImg", "frames 10");
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());
		return con;
	}

	[Fact]
	public void StartShowsAFreshPlayerOnTheFirstScreen()
	{
		HostConsole con = ToFirstScreen(TestHost.NewDataFolder());
		// the first login's 10 cash and 6000 money (as the transaction log says), 5 coins, level 1
		Assert.Equal("10", Text("MenuButtonPanel/CashLbl"));
		Assert.Equal(6000.ToString("#,#0"), Text("MenuButtonPanel/MoneyLbl"));
		Assert.Equal("5", Text("MenuButtonPanel/CoinLbl"));
		Assert.Equal("1", Text("MenuButtonPanel/Level/LevelLbl"));
		Assert.Contains("MissionPanel * (window)", con.Run("show"));
		Assert.Equal(ELoginState.eLS_Completed, HomeSceneMain.loginState);
	}

	[Fact]
	public void RestartKeepsProgress()
	{
		string data = TestHost.NewDataFolder();
		HostConsole con = ToFirstScreen(data);
		GameObject.Find("HomeSceneMain").SendMessage("SetMusic", false);	// the SDK glue's sound switch
		con.Run("quit");
		Assert.True(con.Quit);

		con = ToFirstScreen(data);
		Assert.Equal("10", Text("MenuButtonPanel/CashLbl"));
		Assert.Equal(6000.ToString("#,#0"), Text("MenuButtonPanel/MoneyLbl"));
		Assert.Equal("5", Text("MenuButtonPanel/CoinLbl"));
		Assert.False(MyInfo.gGameOptionInfo.mBackMusic);	// from data.jen
		Assert.False(MyInfo.gGameOptionInfo.mEffectSound);
	}

	[Fact]
	public void IntroSlidesEndInTheHomeScene()
	{
		string data = TestHost.NewDataFolder();
		EngineHost.SetDataFolder(data);
		PlayerPrefs.SetInt("mFlashScene", 100);
		HostConsole con = TestHost.Start(data);
		con.Run("frames 20");
		Assert.Equal("FlashScene", Application.loadedLevelName);
		for (int i = 1; i <= 6; i++)
		{
			Assert.Contains("<flash" + i + ">", con.Run("show"));
			Assert.Contains("collider is off", con.Run("click FlashPanel"));	// taps wait 2 s a slide
			con.Run("wait 2.1", "click FlashPanel", "frames 1");
		}
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("mFlashScene"));
	}

	[Fact]
	public void BackKeyIsHonoured()
	{
		string data = TestHost.NewDataFolder();
		EngineHost.SetDataFolder(data);
		PlayerPrefs.SetInt("mFlashScene", 100);
		HostConsole con = TestHost.Start(data);
		con.Run("frames 20", "key Escape");
		Assert.Equal("HomeScene", Application.loadedLevelName);	// skips the intro slides

		con.Run("frames 30", "click TitleImg", "frames 10", "key Escape", "frames 30");
		Assert.Contains("\"确认退出吗?\"", con.Run("show InforMsgPanel"));
		con.Run("click NoBtn", "frames 5");
		Assert.False(EngineHost.QuitRequested);
		Assert.Equal(EUIPanelState.eUIPS_Off, UIControl.GetPanelState((int)EUIPanel.eUIP_InforMsg));
		con.Run("key Escape", "frames 30");
		Assert.Contains("the game called Application.Quit", con.Run("click YesBtn"));
		Assert.True(MyInfo.gbGameQuit && con.Quit);
	}
}
