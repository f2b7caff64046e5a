// The tutorials: one test a job (the Tutorial scene to its finish with a failed step retried;
// pause → quit and in again; the home guide of a new player with its toast; the run's own tutorial),
// driven with the start's commands (HostConsole), then rule tests for the branches they rest on.
// A fresh player as the start makes one: mTutorial on (the run's tutorial to do), NeedTeach and
// FirstTeach 0. Random is seeded per test.
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static string Line() { return GameObject.Find("DescriptionPanel/TextPanel/LineLbl").GetComponent<UILabel>().text; }
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	/// <summary>A fresh start (PREFS "key=value" saved before it) to the first screen.</summary>
	static HostConsole Home(string data, params string[] prefs)
	{
		EngineHost.SetDataFolder(data);
		foreach (string p in prefs) PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		HostConsole con = TestHost.Start(data);
		UnityEngine.Random.seed = 9;
		con.Run("frames 30", "click TitleImg", "frames 10");
		return con;
	}

	/// <summary>Into the Tutorial scene as a player goes: the mission board's tutorial bar (the one before
	/// the last), then Yes. Back home the board is opened from the records.</summary>
	static void EnterTutorial(HostConsole con)
	{
		if (!Shown("MissionPanel")) con.Run("click RecordBtn", "wait 1.5", "click MissionBtn", "wait 1.5");
		int bars = GameObject.Find("MissionPanel/List/Grid").transform.childCount;
		con.Run("click DetailBtn#" + (bars - 1), "wait 1", "click YesBtn", "frames 2");
	}

	/// <summary>N lines of the description panel: each typed out, then the touch button goes on.</summary>
	static void Next(HostConsole con, int n = 1)
	{
		for (int i = 0; i < n; i++) con.Run("wait 3", "click TouchBtn");
	}

	[Fact]
	public void TutorialPlaysToItsFinishAndAFailedStepIsRetried()
	{
		string data = TestHost.NewDataFolder();
		HostConsole con = Home(data);
		EnterTutorial(con);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Next(con, 3);
		con.Run("touch 600 100", "wait 1");				// one lane to the right
		Assert.Equal("棒极了.", Line());
		Next(con, 2);
		con.Run("touch 600 100", "wait 0.5", "touch 600 100", "wait 1");
		Assert.Equal("做得很好.", Line());
		Next(con, 5);
		con.Run("touch 100 100", "wait 3");				// the card soldier comes on lane x 2
		Assert.Equal("做得很好.", Line());
		Next(con, 3);
		con.Run("touch 600 100", "wait 0.5", "touch 100 100", "wait 0.4", "touch 100 100", "wait 0.4", "touch 100 100", "wait 3");
		Assert.Equal("棒极了.", Line());
		Next(con, 5);
		con.Run("wait 4");								// stays on a blocked lane
		Assert.Equal("好遗憾失败了。.\n再试一次", Line());
		Next(con, 2);
		con.Run("wait 3");
		Assert.Equal("避开出现的障碍物.", Line());
		Next(con);
		con.Run("touch 600 100", "wait 6");
		Assert.Equal("做得很好.", Line());
		Next(con, 3);
		con.Run("touch 600 100", "wait 7");				// away from the marked lane
		Assert.Equal("做得很好.", Line());
		Next(con, 3);
		con.Run("wait 40");								// the pet's three rushes
		Assert.Equal("宠物一次可以使用两名.", Line());
		Next(con, 4);
		con.Run("touch 100 100", "wait 11");			// the item box on lane x 2, then the rush
		Assert.Equal("做得很好", Line());
		Next(con, 4);
		con.Run("wait 1.5", "click MeteoBtn", "wait 3.5");
		Assert.Equal("做得很好.", Line());
		Assert.Equal(0, GameSceneInfo.MeteoCount);
		Next(con, 3);
		con.Run("wait 1", "click FireBtn", "wait 11");
		Assert.Equal("做得很好.", Line());
		Next(con, 3);
		con.Run("frames 30");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Assert.False(TutorialManager.IsTutorial);
		con.Run("quit");

		Home(data);
		Assert.Equal(1, FileManager.GetInt("FinishTutorial", 0));
	}

	[Fact]
	public void QuitFromThePauseMenuAndTheNextTutorialRuns()
	{
		HostConsole con = Home(TestHost.NewDataFolder());
		EnterTutorial(con);
		Next(con);
		con.Run("click PauseBtn");
		Assert.True(Shown("QuitMenuPanel"));
		con.Run("click NoBtn", "wait 3");				// goes on
		Assert.False(Shown("QuitMenuPanel"));
		Assert.Equal("屏幕中央看见的是\n爱丽丝，操纵他\n开始进行游戏.", Line());
		con.Run("click PauseBtn", "click YesBtn", "frames 30");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());

		EnterTutorial(con);
		con.Run("wait 3");
		Assert.Equal("欢迎使用爱丽丝奇妙世界游戏。\n开始游戏教程.", Line());
	}

	[Fact]
	public void NewPlayersGuideAdvancesWithTheButtonsAndToastsLockedOnes()
	{
		HostConsole con = Home(TestHost.NewDataFolder());
		Assert.Contains("PresentPanel | PresentImg <PresentImg> | CloseBtn * (window)", con.Run("show"));
		con.Run("click PresentPanel/CloseBtn", "frames 35");
		Assert.DoesNotContain("PresentPanel", con.Run("show"));

		con.Run("click MyStatePanel/CharBtn/SelectBtn");	// purchases wait for the guide's end
		Assert.Equal("ToturialPanel\n  ToastLbl \"请先点击开始游戏，完成教程。\"\n", con.Run("show ToturialPanel"));
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());
		con.Run("wait 2.1");
		Assert.False(Shown("ToturialPanel/ToastLbl"));

		string[] steps = { "click StartBtn", "click ItemBtn11", "click ItemShopPanel/InforPanel/BuyBtn", "click ItemBtn12", "click ItemShopPanel/InforPanel/BuyBtn", "click StartBtn" };
		for (int i = 0; i < steps.Length; i++)
		{
			con.Run(steps[i], "frames 5");
			Assert.Equal("ToturialPanel\n  Step" + (28 + 2 * i) + " <TutorialHand>\n", con.Run("show ToturialPanel"));
		}
		Assert.True(LogMsgPanel.IsTeaching);
		Assert.Equal(2, PlayerPrefs.GetInt("FirstTeach"));
	}

	[Fact]
	public void NewPlayersRunPlaysItsTutorialToTheEnd()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), "ItemCnt11=1");
		con.Run("click StartBtn", "frames 5", "click StartBtn", "wait 4.5", "frames 2", "click PresentPanelWhileBoos/NoBtn");
		Assert.Equal("PlayStage", Application.loadedLevelName);
		Next(con, 3);
		Assert.True(Shown("MeteoBtn/TouchHint"));
		con.Run("wait 1.5", "click MeteoBtn", "wait 3.5");
		Assert.Equal("做得很好.", Line());
		Next(con, 3);
		con.Run("wait 11");								// the pet, ten seconds
		Assert.Equal("一次游戏最多携带两个宠物.", Line());
		Next(con, 3);
		con.Run("wait 11");
		Assert.Equal("第二个爱丽丝登场——公主爱丽丝", Line());
		Next(con);
		con.Run("wait 11");
		Next(con);
		con.Run("wait 11");
		Assert.Equal("恐怖的女王来了", Line());
		Next(con, 2);
		con.Run("wait 20");								// the queen beaten
		Assert.Equal("游戏中还会出现带问号的宝箱.", Line());
		Next(con, 3);
		con.Run("wait 12");								// the box, the rush
		Assert.Equal("做得很好,\n教程结束了，现在让我们正式进入爱丽丝的奇幻世界吧", Line());
		Next(con);
		Assert.False(MyInfo.gUserInfo.mTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("NeedTeach"));
		Assert.Equal(0, PlayerPrefs.GetInt("mTutorial"));
	}

	[Fact]
	public void GuideStartsOnTheTitleAfterTheRunsTutorialInsteadOfTheGiftWindow()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), "NeedTeach=1", "mTutorial=0");
		Assert.Equal("ToturialPanel\n  Step0 <TutorialHand>\n", con.Run("show ToturialPanel"));
		Assert.DoesNotContain("PresentPanel", con.Run("show"));
		Assert.True(LogMsgPanel.IsTeaching);
	}

	[Fact]
	public void StartButtonEndsTheGuideOnlyWithTheWeaponAtLevel25()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), "NeedTeach=2", "FirstTeach=2", "mTutorial=0");
		con.Run("click StartBtn", "frames 5");			// weapon below 25: the upgrade step
		Assert.Equal("ToturialPanel\n  Step20 <TutorialHand>\n", con.Run("show ToturialPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("CanUpGradeWeapon"));
		con.Run("quit");

		con = Home(TestHost.NewDataFolder(), "NeedTeach=2", "FirstTeach=2", "mTutorial=0", "FirstGame=0", "PlayerLevel0=25");
		LogMsgPanel.IsTeaching = true;					// as a guide still on from the last screen
		con.Run("click StartBtn", "frames 5");
		Assert.False(LogMsgPanel.IsTeaching);
		Assert.Equal(3, PlayerPrefs.GetInt("NeedTeach"));
		Assert.Equal(1, PlayerPrefs.GetInt("CanPurchase"));
		Assert.Equal("ToturialPanel\n", con.Run("show ToturialPanel"));
	}
}
