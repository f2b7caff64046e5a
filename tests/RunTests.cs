// A run: one test a job (start, play, death to the result, pause → quit; pets, bosses, the
// bonus event, items, obstacles), driven with the start's commands (HostConsole), then rule tests for
// scoring, spawning from the tables, the revive branches, boss records, item boxes and pet magic. A
// player past the in-run tutorial, as GameManager saves it at the tutorial's end (mTutorial 0) with
// the home guide done (NeedTeach 3, FirstTeach 2); what a test needs more (pets equipped, items,
// weapon level) as the shops leave it in PlayerPrefs. Random is seeded per test.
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
		TestHost.PastTutorials();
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

	/// <summary>Runs frames until COND holds (at most SECONDS of play; with REVIVE a death is
	/// revived with a token); whether it held.</summary>
	static bool Until(HostConsole con, Func<bool> cond, float seconds, bool revive = false)
	{
		for (int i = 0; i < seconds * 30 && !cond(); i++) con.Run(revive && Shown("ReStartPanel") ? "click UseTokenBtn" : "frames 1");
		return cond();
	}

	static T Pet<T>() where T : Component
	{
		foreach (GameObject f in GameObject.FindGameObjectsWithTag("Friend")) if (f.GetComponent<T>() != null) return f.GetComponent<T>();
		return null;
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
		float x = player.transform.position.x;
		con.Run("drag 400 300 300 300", "frames 2");			// a swipe above the buttons steers too
		Assert.True(player.transform.position.x > x);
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
		Assert.Equal("卡牌点数 10/100", Text("RankPanel/TicketBtn/ticketExpLbl"));	// the card points a fresh start had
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
		HostConsole con = Home(TestHost.NewDataFolder(), 3, "ItemCnt11=1");
		StartRun(con);
		UntilDeath(con);
		con.Run("click MeteoBtn", "frames 2");				// the item buttons are off while the choice is open
		Assert.Equal(1, GameSceneInfo.MeteoCount);
		con.Run("click UseRMBBtn", "frames 5");			// billing answers unpaid: the choice stays
		Assert.True(Shown("ReStartPanel"));
		con.Run("click UseTokenBtn", "frames 2");			// no token: the shop notice
		Assert.True(Shown("ShopMsgPanel"));
		Assert.Equal(0, MyInfo.gItemInventory.GetItemCnt(196614));
		con.Run("click ShopMsgPanel/NoBtn", "frames 2");
		Assert.False(Shown("ShopMsgPanel"));
		Assert.True(Shown("ReStartPanel"));				// back to the choice: declining still ends the run
		con.Run("click DontUseBtn", "frames 2", "click PresentPanel/NoBtn", "wait 4");
		Assert.Equal("HomeScene", Application.loadedLevelName);
	}

	// ------------------------------------------------------------------ pets, bosses, bonus, items, obstacles
	[Fact]
	public void EquippedPetsRushShootGuardAndGather()
	{
		// the farmer (rush) and the hammer (shot), as the pet shop leaves them equipped in slots 1 and 2
		HostConsole con = Home(TestHost.NewDataFolder(), 7, "PetLevel0=1", "PetLevel3=1", "EquipedFriendType01=65537", "EquipedFriendType02=65540");
		StartRun(con);
		FriendRush rush = Pet<FriendRush>();
		FriendShot shot = Pet<FriendShot>();
		Assert.Equal(new Vector3(5.5f, 0, 2), rush.transform.position);
		Assert.Equal(new Vector3(-5.5f, 0, 2), shot.transform.position);
		Assert.Equal(12f, rush.coolTime);					// friendLevelInfo 10001 level 1
		Assert.True(Until(con, () => rush.rushType == eRushType.Attack, 20));
		Assert.True(Until(con, () => rush.isBack, 40));				// a charge ran into an enemy
		Assert.Equal(0, rush.rushCount);
		Assert.True(Until(con, () => rush.rushType == eRushType.Wait, 5));
		Assert.True(Until(con, () => GameObject.FindWithTag("FriendBullet") != null, 20));
		Assert.Equal(20f, GameObject.FindWithTag("FriendBullet").GetComponent<FriendBullet>().shotDamage);
		con.Run("quit");

		// the guard: in front of the player for its action time (6 s at level 1), then back
		con = Home(TestHost.NewDataFolder(), 7, "FirstGame=0", "PlayerLevel0=25", "PetLevel6=1", "EquipedFriendType01=65543");
		StartRun(con);
		FriendDef guard = Pet<FriendDef>();
		GameObject player = GameObject.FindWithTag("Player");
		Assert.True(Until(con, () => guard.defType == eDefType.Def, 5));
		con.Run("frames 10");
		Assert.InRange(guard.transform.position.z, -2f, -1f);			// just in front of the player
		Assert.InRange(guard.transform.position.x - player.transform.position.x, -1f, 1f);
		Assert.Equal(6f, guard.actionTime);
		con.Run("wait 5");
		Assert.Equal(eDefType.Def, guard.defType);
		Assert.True(Until(con, () => guard.defType == eDefType.Return, 1));
		con.Run("quit");

		// the gatherer (its first call comes once the first boss is down: enemies that brush it
		// start its 15 s over, and during the boss it waits)
		con = Home(TestHost.NewDataFolder(), 7, "FirstGame=0", "PlayerLevel0=25", "PetLevel11=1", "EquipedFriendType02=65554");
		StartRun(con);
		FriendSub toto = Pet<FriendSub>();
		RecordManager rm = GameObject.Find("RecordManager").GetComponent<RecordManager>();
		ItemCoin coin = null;
		Assert.True(Until(con, () => (coin = Array.Find(Array.ConvertAll(GameObject.FindGameObjectsWithTag("Coin"), c => c.GetComponent<ItemCoin>()), c => c.coinState == eItemCoinState.ToFriend)) != null, 90));
		Assert.Same(toto.gameObject, coin.reachObject);				// called to the gatherer
		float money = rm.moneyCoin;
		Assert.True(Until(con, () => coin == null, 5));
		Assert.True(rm.moneyCoin > money);
	}

	static GameResultInfo Recent { get { return MyInfo.gRecentGameResultInfo; } }

	[Fact]
	public void KilledBossesEndTheirEventsInSuccessEachUnderItsOwnRecord()
	{
		// a strong weapon (level 25), a shield for the king's charge, tokens
		string data = TestHost.NewDataFolder();
		HostConsole con = Home(data, 1, "FirstGame=0", "PlayerLevel0=25", "ItemCnt15=1", "ItemCnt16=5");
		StartRun(con);
		Assert.Equal(30, GameSceneInfo.EventCountMax);				// bossInfo row 0: the queen after 30
		EventManager ev = GameObject.Find("EventManager").GetComponent<EventManager>();
		Assert.True(Until(con, () => GameObject.Find("BossQueen(Clone)") != null, 60, true));
		Assert.Equal(2, ev.eventType);
		Assert.Equal(1500, GameObject.Find("BossQueen(Clone)").GetComponent<BossQueen>().HP);	// bossLevelInfo queen 1
		float score = GameObject.Find("RecordManager").GetComponent<RecordManager>().pointEnemy;
		Assert.True(Until(con, () => Shown("MsgPanel/SuccessMsg"), 30, true));
		Assert.Equal(1, Recent.mBossQueenSuccess);
		Assert.True(GameObject.Find("RecordManager").GetComponent<RecordManager>().pointEnemy >= score + 1000);	// the queen's points
		Assert.True(Until(con, () => GameSceneInfo.BossNowIndex == 1, 30, true));	// the event over: the rabbit is next
		Assert.True(Until(con, () => Recent.mBossRabbitSuccess == 1, 90, true));
		Assert.True(Until(con, () => Recent.mBossKingSuccess == 1, 90, true));
		Assert.Equal(1, Recent.mBossQueenSuccess);
		con.Run("wait 3", "click PauseBtn", "click QuitBtn", "frames 10");
		CloseOkPopups(con);
		Assert.Equal(1, PlayerPrefs.GetInt("mBossQueenSuccess"));
		Assert.Equal(1, PlayerPrefs.GetInt("mBossRabbitSuccess"));
		Assert.Equal(1, PlayerPrefs.GetInt("mBossKingSuccess"));
	}

	[Fact]
	public void BossThatOutlivesItsEventIsAFailure()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 1, "ItemCnt15=1");
		StartRun(con);
		Assert.True(Until(con, () => GameObject.Find("BossQueen(Clone)") != null, 60));
		BossQueen queen = GameObject.Find("BossQueen(Clone)").GetComponent<BossQueen>();
		Assert.True(Until(con, () => Shown("MsgPanel/FailMsg"), 60));
		Assert.True(queen.HP > 0);
		Assert.Equal(1, Recent.mBossQueenFailure);
		Assert.Equal(0, Recent.mBossQueenSuccess);
		Assert.True(Until(con, () => GameSceneInfo.BossNowIndex == 1, 10));
		Assert.Equal(GameSceneInfo.BossInfoTable[1].killCount, GameSceneInfo.EventCountMax);
		Assert.Equal(0, GameObject.Find("GameManager").GetComponent<GameManager>().eventCount);	// the gauge starts over
	}

	[Fact]
	public void EachBossRecordsItsOwnFailure()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 1);
		StartRun(con);
		EventManager ev = GameObject.Find("EventManager").GetComponent<EventManager>();
		string[] bosses = { "BossRabbit", "BossKing", "BossWorm" };
		for (int i = 0; i < 3; i++)
		{
			// the event of boss type i+1 as SelectEvent starts it, then its end before the boss is down
			ev.SendMessage("InitEventInfo", 3 + i);
			Assert.True(Until(con, () => GameObject.Find(bosses[i] + "(Clone)") != null, 30));
			ev.SendMessage("PreFinishEvent");
			Assert.True(Until(con, () => GameObject.Find(bosses[i] + "(Clone)") == null, 10));
		}
		Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { Recent.mBossQueenFailure, Recent.mBossRabbitFailure, Recent.mBossKingFailure, Recent.mBossBugFailure });
	}

	/// <summary>One frame of play steering toward the nearest box with TAG ahead (a lane tap when it is
	/// more than a lane away), and reviving with a token on a death.</summary>
	static void Chase(HostConsole con, string tag = "BonusBox")
	{
		if (Shown("ReStartPanel")) { con.Run("click UseTokenBtn"); return; }
		GameObject me = GameObject.FindWithTag("Player");
		GameObject box = null;
		foreach (GameObject b in GameObject.FindGameObjectsWithTag(tag))
			if (b.transform.position.z > -30 && b.transform.position.z < -1 && (box == null || b.transform.position.z > box.transform.position.z)) box = b;
		float dx = me != null && box != null ? box.transform.position.x - me.transform.position.x : 0;
		Player p = me != null ? me.GetComponent<Player>() : null;
		if (p != null && !p.isLeftMove && !p.isRightMove && Math.Abs(dx) > 1) con.Run(dx > 0 ? "touch 100 100" : "touch 600 100");
		else con.Run("frames 1");
	}

	[Fact]
	public void BonusLettersStartTheBonusEventThatRunsToItsEnd()
	{
		// pets whose bonus ability (12: more bonus boxes, value 10 = 20% a wave) drops the letters often
		HostConsole con = Home(TestHost.NewDataFolder(), 3, "FirstGame=0", "PlayerLevel0=25", "ItemCnt15=1", "ItemCnt16=5",
			"PetLevel6=1", "PetLevel3=1", "EquipedFriendType01=65543", "EquipedFriendType02=65540",
			"PetAbilityType6=12", "PetAbilityValue6=10", "PetAbilityType3=12", "PetAbilityValue3=10");
		StartRun(con);
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		for (int i = 0; i < 200 * 30 && !gm.isBonusEvent; i++) Chase(con);
		Assert.True(gm.isBonusEvent, "no bonus event in 200 s");
		foreach (string l in new[] { "B", "O", "N", "U", "S" }) Assert.True(Shown("Bonus/" + l + "Front"));	// all five letters
		Assert.Equal(new bool[5], GameObject.FindWithTag("Player").GetComponent<Player>().bonusCheck);	// taken for the event
		EventManager ev = GameObject.Find("EventManager").GetComponent<EventManager>();
		Assert.Equal(0, ev.eventType);							// the first bonus event is the coin rush
		Assert.Equal(1, Recent.mEventCoinSeekerCnt);
		Assert.Null(GameObject.FindWithTag("BonusBox"));
		int boss = GameSceneInfo.BossNowIndex, kills = gm.eventCount;
		RecordManager rm = GameObject.Find("RecordManager").GetComponent<RecordManager>();
		float money = rm.moneyCoin;
		Assert.True(Until(con, () => GameObject.FindWithTag("Coin") != null, 10));	// the rows of coins
		Assert.True(Until(con, () => !gm.CheckState(GameSceneInfo.GST_EVENT), 60));
		Assert.True(rm.moneyCoin > money);
		Assert.False(gm.isBonusEvent);
		Assert.False(Shown("Bonus/BFront"));						// the letters start over
		Assert.Equal(boss, GameSceneInfo.BossNowIndex);				// no boss taken off the list
		Assert.Equal(kills, gm.eventCount);
	}

	[Fact]
	public void ItemsAreSpentInTheRunAndAct()
	{
		// two meteors, two attack boosts (the slow button), one start dash
		HostConsole con = Home(TestHost.NewDataFolder(), 2, "ItemCnt11=2", "ItemCnt12=2", "ItemCnt13=1");
		StartRun(con);
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		Player player = GameObject.FindWithTag("Player").GetComponent<Player>();
		Assert.Equal(0, MyInfo.gItemInventory.GetItemCnt(196611));		// the start dash is spent
		Assert.True(Until(con, () => gm.CheckState(GameSceneInfo.GST_RUSH), 3));
		Assert.True(player.isRush);
		Assert.True(Until(con, () => !gm.CheckState(GameSceneInfo.GST_RUSH), 30));

		Assert.Equal("2", Text("MeteoBtn/CountLbl"));
		Assert.True(Until(con, () => GameObject.FindGameObjectsWithTag("Enemy").Length >= 3, 20));
		GameObject[] enemies = Array.FindAll(GameObject.FindGameObjectsWithTag("Enemy"), e => e.transform.position.z > -60);
		con.Run("click MeteoBtn", "frames 2");
		Assert.Equal("1", Text("MeteoBtn/CountLbl"));
		Assert.Equal(1, MyInfo.gItemInventory.GetItemCnt(196609));
		Assert.NotNull(GameObject.Find("Meteo(Clone)"));
		con.Run("frames 20");									// its blast grows over the track
		Assert.All(enemies, e => Assert.True(e == null || e.GetComponent<Enemy>() == null || e.GetComponent<Enemy>().isOut));	// blown away

		Assert.Equal("2", Text("SlowBtn/CountLbl"));
		con.Run("click SlowBtn", "frames 2");
		Assert.Equal("1", Text("SlowBtn/CountLbl"));
		Assert.Equal(1, MyInfo.gItemInventory.GetItemCnt(196610));
		Assert.True(player.isMaxShot);
		Assert.Equal(player.maxShotDamage, GameSceneInfo.BulletDamage);

		con.Run("click PauseBtn", "click QuitBtn", "frames 10");
		CloseOkPopups(con);
		Assert.Equal(new[] { 1, 1, 0 }, new[] { PlayerPrefs.GetInt("ItemCnt11"), PlayerPrefs.GetInt("ItemCnt12"), PlayerPrefs.GetInt("ItemCnt13") });
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("mItemMeteo"), PlayerPrefs.GetInt("mItemSlow"), PlayerPrefs.GetInt("mItemRunsh") });
	}

	[Fact]
	public void AStartDashWhileTheGiftOfferIsOpenEndsAtTheRunsSpeed()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 2, "ItemCnt13=1");
		con.Run("click StartBtn", "frames 5", "click StartBtn", "wait 4.5", "wait 3");	// the dash starts behind the offer
		con.Run("click PresentPanelWhileBoos/NoBtn");
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		Assert.True(gm.CheckState(GameSceneInfo.GST_RUSH));
		Assert.True(Until(con, () => !gm.CheckState(GameSceneInfo.GST_RUSH), 30));
		Assert.InRange(JTool.DecryptFloat(GameSceneInfo.PlaySpeed), 20f, 24f);			// the speed it had (24), not 0
	}

	[Fact]
	public void ItemBoxesGiveRushPanelOrMagnetInTurn()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 2);
		StartRun(con);
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		ItemManager im = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		Player player = GameObject.FindWithTag("Player").GetComponent<Player>();
		CoinGather gather = player.coinGather.GetComponent<CoinGather>();
		// boxes dropped where the player runs, as an enemy's drop would land
		bool rush = false;
		for (int i = 0; i < 10 && !gather.isMagnet; i++)
		{
			int next = player.itemType;
			im.SpawnItemBox(player.transform.position + new Vector3(0, 0, -1));
			con.Run("frames 3");
			Assert.NotEqual(next, player.itemType);					// a box never gives the same twice
			rush |= next == 0 && gm.CheckState(GameSceneInfo.GST_RUSH);
			Until(con, () => !gm.CheckState(GameSceneInfo.GST_RUSH), 20);
		}
		Assert.True(rush);
		Assert.True(gather.isMagnet);
		Assert.Equal(GameSceneInfo.MagnetSize, gather.gatherSphere.radius);
	}

	[Fact]
	public void ReviveForCashBuysTheTokenItUses()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 3, "ItemCnt16=1", "mCash=100");
		StartRun(con);
		UntilDeath(con);
		int cash = MyInfo.gUserInfo.GetCash();
		con.Run("click UseCashBtn", "wait 8");
		Assert.Equal(cash - 20, MyInfo.gUserInfo.GetCash());
		Assert.Equal(1, MyInfo.gItemInventory.GetItemCnt(196614));	// one bought, one used
		Assert.Equal(ePlayerActionType.Game, GameObject.FindWithTag("Player").GetComponent<Player>().playerActionType);
	}

	/// <summary>Lane taps until the player is in the lane of X.</summary>
	static void IntoLane(HostConsole con, Func<float> x)
	{
		GameObject player = GameObject.FindWithTag("Player");
		for (int i = 0; i < 5 && Math.Abs(x() - player.transform.position.x) > 1; i++)
			con.Run(x() > player.transform.position.x ? "touch 100 100" : "touch 600 100", "frames 10");
	}

	[Fact]
	public void ObstacleIsWarnedThenRollsIntoThePlayer()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 1);
		StartRun(con);
		ObstacleIndicator warn = null;
		Assert.True(Until(con, () => (warn = (ObstacleIndicator)GameObject.FindObjectOfType(typeof(ObstacleIndicator))) != null, 30));
		Assert.True(Until(con, () => Shown("MsgPanel/WarningMsg"), 1));
		IntoLane(con, () => warn.indicatorNormal.transform.position.x);
		Obstacle rolling = null;
		Assert.True(Until(con, () => (rolling = (Obstacle)GameObject.FindObjectOfType(typeof(Obstacle))) != null, 10));	// after the warning
		Assert.InRange(rolling.transform.position.z, -80f, -60f);
		Assert.Equal(GameObject.FindWithTag("Player").transform.position.x, rolling.transform.position.x, 0);
		Assert.True(Until(con, () => Shown("ReStartPanel"), 20));
		Assert.InRange(rolling.transform.position.z, -2f, 2f);					// it reached the player
	}

	[Fact]
	public void FixedObstacleComesDownTheTrackToThePlayer()
	{
		HostConsole con = Home(TestHost.NewDataFolder(), 4);
		StartRun(con);
		ObstacleFixed standing = null;
		Assert.True(Until(con, () => (standing = (ObstacleFixed)GameObject.FindObjectOfType(typeof(ObstacleFixed))) != null, 40));
		Assert.InRange(standing.transform.position.z, -80f, -70f);				// at the lanes' far end
		IntoLane(con, () => standing.transform.position.x);
		Assert.True(Until(con, () => Shown("ReStartPanel"), 20));
		Assert.InRange(standing.transform.position.z, -2f, 2f);
		Assert.Equal(GameObject.FindWithTag("Player").transform.position.x, standing.transform.position.x, 0);
	}

	[Fact]
	public void WizardsMagicCarriesTheTablesChance()
	{
		// the wizard's change magic: its bullet's damage is the chance (friendLevelInfo 10010: 20) that
		// the enemy it turns leaves a coin or a jewel
		HostConsole con = Home(TestHost.NewDataFolder(), 7, "PetLevel9=1", "EquipedFriendType01=65552");
		StartRun(con);
		Assert.True(Until(con, () => GameObject.FindWithTag("FriendBullet") != null, 30));
		FriendBullet magic = GameObject.FindWithTag("FriendBullet").GetComponent<FriendBullet>();
		Assert.Equal(eFriendBulletType.Change, magic.friendBulletType);
		Assert.Equal(20f, magic.shotDamage);
		Assert.DoesNotContain(EngineHost.Errors, e => e.Contains("SetDamage"));
	}
}
