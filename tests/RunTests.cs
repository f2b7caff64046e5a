// Issue 7, a run: one test a job (start, play, death to the result, pause → quit), driven with the
// start's commands (HostConsole), then rule tests for scoring, spawning from the tables and the
// revive branches. A player past the in-run tutorial, as GameManager saves it at the tutorial's end
// (mTutorial 0) with the home guide done (NeedTeach 3, FirstTeach 2). Random is seeded per test.
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class RunTests
{
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	static int Number(string path) { return int.Parse(Text(path).Split(' ')[0].Replace(",", "").TrimEnd('M'), CultureInfo.InvariantCulture); }
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	static bool Popup(EUIPanel id) { return UIControl.GetPanelState((int)id) == EUIPanelState.eUIPS_Popup; }

	/// <summary>OK on each popup still open (the unlocks and missions that a result may bring).</summary>
	static void CloseOkPopups(HostConsole con)
	{
		for (int k = 0; k < 8 && UIControl.GetPopupCnt() > 0; k++)
			for (int i = 0; i < (int)EUIPanel.eUIP_Cnt; i++)
				if (Popup((EUIPanel)i)) con.Run("click " + UIControl.UIScript.GetPanelIDToPanelObj(i).name + "/OkBtn", "frames 5");
	}

	/// <summary>A fresh start (with PREFS saved before it, as "key=value") to the first screen.</summary>
	static HostConsole Home(string data, int seed, params string[] prefs)
	{
		EngineHost.SetDataFolder(data);
		PlayerPrefs.SetInt("mTutorial", 0);
		PlayerPrefs.SetInt("NeedTeach", 3);
		PlayerPrefs.SetInt("FirstTeach", 2);
		foreach (string p in prefs) PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		HostConsole con = TestHost.Start(data);
		UnityEngine.Random.seed = seed;
		con.Run("frames 30", "click TitleImg", "frames 10");
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());
		return con;
	}

	/// <summary>Start button twice, the loading screen, then "no" to the gift offer that opens the run.</summary>
	static void StartRun(HostConsole con)
	{
		con.Run("click StartBtn", "frames 5", "click StartBtn", "wait 4.5");
		Assert.Equal("PlayStage", Application.loadedLevelName);
		con.Run("frames 2", "click PresentPanelWhileBoos/NoBtn");
	}

	/// <summary>Plays on (one second at a time) until the revive panel opens.</summary>
	static void UntilDeath(HostConsole con)
	{
		for (int i = 0; i < 300 && !Shown("ReStartPanel"); i++) con.Run("wait 1");
		Assert.True(Shown("ReStartPanel"), "no death in 300 s");
	}

	[Fact]
	public void StartButtonOpensTheShopThenStartsARunForACoin()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 1);
		Assert.Equal("5", Text("MenuButtonPanel/CoinLbl"));
		con.Run("click StartBtn", "frames 5");
		Assert.Equal(EUIState.eUIS_ItemShop, UIControl.GetUIState());
		con.Run("click StartBtn", "frames 5");
		Assert.Equal(EUIState.eUIS_GameLoading, UIControl.GetUIState());
		Assert.Equal(4, MyInfo.gUserInfo.GetCoin());
		Assert.Contains(ShopInfo.gLoadingGameTip, t => t.mTipMsg == Text("GameLoadingPanel/DescLbl"));	// a loading tip
		con.Run("wait 4.5");
		Assert.Equal("PlayStage", Application.loadedLevelName);
		Assert.Contains("PresentPanelWhileBoos", con.Run("show"));
		Assert.NotNull(GameObject.FindWithTag("Player"));
	}

	[Fact]
	public void TooFewCoinsOpenTheCoinPopup()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 1, "mCoin=0");
		con.Run("click StartBtn", "frames 5", "click StartBtn", "frames 5");
		Assert.Equal(EUIPanelState.eUIPS_Popup, UIControl.GetPanelState((int)EUIPanel.eUIP_CoinPurchase));
		Assert.Equal(EUIState.eUIS_ItemShop, UIControl.GetUIState());
	}

	[Fact]
	public void PlayScoresKillsAndMoneyAndTheTouchSteers()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 2);
		StartRun(con);
		GameObject player = GameObject.FindWithTag("Player");
		Assert.Equal(0f, player.transform.position.x);
		con.Run("touch 100 100", "frames 20");			// the left button: one lane to the left (+x)
		Assert.Equal(2f, player.transform.position.x);
		con.Run("touch 600 100", "frames 20", "touch 600 100", "frames 20");
		Assert.Equal(-2f, player.transform.position.x);
		con.Run("wait 15");
		RecordManager rm = GameObject.Find("RecordManager").GetComponent<RecordManager>();
		Assert.True(rm.pointEnemy > 0);
		Assert.True(MyInfo.gRecentGameResultInfo.mEnlistedCardKill > 0);
		con.Run("frames 4");
		float distance = JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		Assert.Equal((int)(distance * 0.1f + rm.pointEnemy + rm.pointObstacle), Number("GamePanel/ScoreLbl"));
		Assert.Equal((int)(rm.moneyCoin + rm.moneyJewel), Number("GamePanel/MoneyLbl"));
	}

	[Fact]
	public void DeathDeclinedEndsInTheResultThatARestartKeeps()
	{
		string data = TestHost.NewDataFolder();
		HostConsole con = Home(data, 3);
		StartRun(con);
		UntilDeath(con);
		int distance = (int)JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		int score = Number("GamePanel/ScoreLbl");
		int money = Number("GamePanel/MoneyLbl");
		con.Run("click DontUseBtn", "frames 2");
		Assert.True(Shown("PresentPanel"));
		con.Run("click PresentPanel/NoBtn", "wait 4");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		con.Run("frames 10");
		Assert.Equal(EUIState.eUIS_Result, UIControl.GetUIState());
		// the popups one after another, the result's count-up waiting for them: the gift box that the
		// start may have rolled, the best record (a first record is one), the level-up
		if (Popup(EUIPanel.eUIP_AwardPanel)) con.Run("click AwardPanel/OkBtn", "frames 5");
		Assert.True(Popup(EUIPanel.eUIP_BestRecord));
		Assert.Equal(score.ToString("#,#0"), Text("BestRecordPanel/CurBestRecordLbl"));
		Assert.Equal(distance.ToString("#,#0"), Text("BestRecordPanel/DistanceLbl"));
		con.Run("click BestRecordPanel/OkBtn", "frames 5");
		int exp = (int)(distance * 0.1f);
		exp = (int)(exp + exp * (MyInfo.gBonusInfo.mExpUp / 100f));
		PlayerLevelInfo level1 = new PlayerLevelInfo(), level2 = new PlayerLevelInfo();
		ShopInfo.GetScriptPlayerLevelInfo(1, level1);
		ShopInfo.GetScriptPlayerLevelInfo(2, level2);
		int award = 0;
		if (exp >= level1.mExp)
		{
			Assert.True(Popup(EUIPanel.eUIP_LevelUpPanel));
			Assert.Equal("2", Text("LevelUpPanel/LevelLbl"));
			Assert.Equal(level2.mAwardMoney.ToString(), Text("LevelUpPanel/MoneyLbl"));
			award = level2.mAwardMoney;
			con.Run("click LevelUpPanel/OkBtn", "frames 5");
		}
		CloseOkPopups(con);
		con.Run("frames 60");
		Assert.Equal(distance.ToString("#,#0 m"), Text("ResultPanel/DistanceLbl"));
		Assert.Equal(score.ToString("#,#0 分"), Text("ResultPanel/RecordLbl"));
		Assert.Equal(money.ToString("#,#0"), Text("ResultPanel/MoneyLbl"));
		Assert.Equal(exp.ToString("#,#0 P"), Text("ResultPanel/ExpLbl"));
		Assert.Equal((6000 + money + award).ToString("#,#0"), Text("MenuButtonPanel/MoneyLbl"));
		int level = MyInfo.gUserInfo.GetLevel(), expNow = MyInfo.gUserInfo.mExp;
		con.Run("quit");

		con = TestHost.Start(data);
		con.Run("frames 30", "click TitleImg", "frames 10");
		Assert.Equal((6000 + money + award).ToString("#,#0"), Text("MenuButtonPanel/MoneyLbl"));
		Assert.Equal("4", Text("MenuButtonPanel/CoinLbl"));
		Assert.Equal(score, MyInfo.gUserInfo.GetBestRecord());
		Assert.Equal(level, MyInfo.gUserInfo.GetLevel());
		Assert.Equal(expNow, MyInfo.gUserInfo.mExp);
		Assert.Equal(1, MyInfo.gUserInfo.mTotalPlayCnt);
	}

	[Fact]
	public void PauseThenQuitEndsTheRunInTheResult()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 4);
		StartRun(con);
		con.Run("wait 5", "click PauseBtn", "frames 2");
		Assert.True(Shown("MenuPanel"));
		float d = JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		con.Run("wait 1");
		Assert.Equal(d, JTool.DecryptFloat(GameSceneInfo.PlayDistance));	// paused
		int score = Number("GamePanel/ScoreLbl");
		con.Run("click QuitBtn", "frames 10");
		Assert.True(Popup(EUIPanel.eUIP_BestRecord) || Popup(EUIPanel.eUIP_AwardPanel));
		CloseOkPopups(con);
		con.Run("frames 60");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Assert.Equal(((int)d).ToString("#,#0 m"), Text("ResultPanel/DistanceLbl"));
		Assert.Equal(score.ToString("#,#0 分"), Text("ResultPanel/RecordLbl"));
	}

	// ------------------------------------------------------------------ rules
	[Fact]
	public void FirstWaveSpawnsTheTablesPatternInItsBatchSlots()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 5);
		StartRun(con);
		for (int i = 0; i < 60 && GameObject.FindGameObjectsWithTag("Enemy").Length == 0; i++) con.Run("frames 1");
		// wave 0's first pattern (waveInfo) is pattern 1: enemy type 1, batch 1 (patternInfo), whose
		// slots 1-5 (batchInfo) are the first row: one card of level 0 or 1 in each of the five lanes
		WaveInfo wave = GameSceneInfo.WaveInfoTable[0];
		PatternInfo pattern = Array.Find(GameSceneInfo.PatternInfoTable, p => p != null && p.index == wave.patternType[0]);
		Assert.Equal(1, pattern.type);
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, GameSceneInfo.BatchInfoTable[pattern.batchType].slot);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(5, enemies.Length);
		Array.Sort(enemies, (a, b) => b.transform.position.x.CompareTo(a.transform.position.x));
		for (int i = 0; i < 5; i++)
		{
			Enemy e = enemies[i].GetComponent<Enemy>();
			Assert.Equal(4f - 2f * i, enemies[i].transform.position.x);
			Assert.InRange(e.level, 0, 1);
			Assert.Equal(GameSceneInfo.EnemyInfoTable[e.level].HP, e.HP);
		}
	}

	[Fact]
	public void ComboOfEnemyHitsAddsItsBonus()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 6);
		StartRun(con);
		con.Run("click PauseBtn");
		RecordManager rm = GameObject.Find("RecordManager").GetComponent<RecordManager>();
		float before = rm.pointEnemy;
		rm.isCombo = false;
		rm.AddScoreEnemy(new PointResult { point = 100, position = Vector3.zero });
		rm.AddScoreEnemy(new PointResult { point = 50, position = Vector3.zero });
		rm.AddScoreEnemy(new PointResult { point = 50, position = Vector3.zero });
		Assert.Equal(before + 200, rm.pointEnemy);
		con.Run("wait 1");
		// three hits bank 20% of their 200 points, times 1 + 3 * 0.1
		Assert.Equal(before + 200 + 40 * 1.3f, rm.pointEnemy, 3);
	}

	[Fact]
	public void ReviveWithATokenBringsThePlayerBackAndSpendsIt()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 3, "ItemCnt16=2");
		StartRun(con);
		UntilDeath(con);
		float d = JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		Assert.Equal(2, MyInfo.gItemInventory.GetItemCnt(196614));
		con.Run("click UseTokenBtn", "wait 8");
		Assert.Equal(1, MyInfo.gItemInventory.GetItemCnt(196614));
		Assert.Equal("PlayStage", Application.loadedLevelName);
		GameObject player = GameObject.FindWithTag("Player");
		Assert.Equal(ePlayerActionType.Game, player.GetComponent<Player>().playerActionType);
		Assert.True(JTool.DecryptFloat(GameSceneInfo.PlayDistance) > d + 10);	// running again
	}

	[Fact]
	public void ReviveWithoutTokenOrPaymentGrantsNothing()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 3);
		StartRun(con);
		UntilDeath(con);
		con.Run("click UseRMBBtn", "frames 5");			// billing answers unpaid: the choice stays
		Assert.True(Shown("ReStartPanel"));
		con.Run("click UseTokenBtn", "frames 2");			// no token: the shop notice
		Assert.True(Shown("ShopMsgPanel"));
		Assert.Equal(0, MyInfo.gItemInventory.GetItemCnt(196614));
		con.Run("click ShopMsgPanel/NoBtn", "frames 2");
		Assert.False(Shown("ShopMsgPanel"));
	}
}
