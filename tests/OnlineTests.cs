// Online mode against the game server stand-in (stubs/Server): each test starts it as a process of its own
// on a free port of 127.0.0.1 (stopped at the test's end, or with the test run), points the client at it
// with the client's setting (GAME_SERVER=127.0.0.1:PORT, read by MyInfo), logs in through the host's
// console (network button, title tap) and drives the client's PacketProcess; the stand-in's state is
// read from its state file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The stand-in as a child process: its standard output kept line by line, its state file readable.</summary>
sealed class StandIn : IDisposable
{
	public readonly int Port;
	public readonly string StateFile;
	readonly Process mProc;
	readonly List<string> mLines = new List<string>();

	public StandIn(string stateFile = null, int port = 0, string more = "")
	{
		Port = port != 0 ? port : FreePort();
		StateFile = stateFile ?? Path.Combine(TestHost.NewDataFolder(), "server.json");
		ProcessStartInfo si = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
			"\"" + Path.Combine(AppContext.BaseDirectory, "Server.dll") + "\" " + Port + " --state \"" + StateFile + "\" --parent "
			+ Environment.ProcessId + " " + more);
		si.RedirectStandardOutput = si.RedirectStandardInput = si.RedirectStandardError = true;
		si.UseShellExecute = false;
		mProc = Process.Start(si);
		mProc.OutputDataReceived += (s, e) => { if (e.Data != null) lock (mLines) mLines.Add(e.Data); };
		mProc.ErrorDataReceived += (s, e) => { };
		mProc.BeginOutputReadLine();
		mProc.BeginErrorReadLine();
		Stopwatch sw = Stopwatch.StartNew();
		while (!Lines.Exists(l => l.StartsWith("game server stand-in on")) && sw.Elapsed.TotalSeconds < 20) Thread.Sleep(10);
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>One line per request: "PACKET -> result | player ...".</summary>
	public List<string> Lines { get { lock (mLines) return new List<string>(mLines); } }
	public int Count(string packet) { return Lines.Count(l => l.StartsWith(packet + " ->")); }

	/// <summary>The saved player (GameServer's Player as JSON) with this platform user id.</summary>
	public JsonElement Player(long platformId = 0)
	{
		using (JsonDocument d = JsonDocument.Parse(File.ReadAllText(StateFile)))
			foreach (JsonElement p in d.RootElement.GetProperty("Players").EnumerateArray())
				if (p.GetProperty("PlatformId").GetInt64() == platformId) return p.Clone();
		throw new Exception("no player " + platformId + " in " + StateFile);
	}
	public int Int(string field) { return Player().GetProperty(field).GetInt32(); }
	public int ItemCnt(int type)
	{
		JsonElement it;
		return Player().GetProperty("Items").TryGetProperty(type.ToString(), out it) ? it.GetProperty("Cnt").GetInt32() : 0;
	}

	/// <summary>Stopped as by a crash: no goodbye to the clients.</summary>
	public void Dispose()
	{
		if (mDone) return;
		mDone = true;
		if (!mProc.HasExited) { mProc.Kill(); mProc.WaitForExit(); }
		mProc.Dispose();
	}
	bool mDone;
}

public class OnlineTests : IDisposable
{
	StandIn mServer;
	HostConsole mCon;
	PacketProcess mPP;

	public void Dispose()
	{
		if (mCon != null) TestHost.Stop(mCon);
		if (mServer != null) mServer.Dispose();
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
	}

	/// <summary>Runs frames, giving the network wall-clock time, until the condition holds.</summary>
	internal static bool Wait(Func<bool> done, double seconds = 10)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			if (sw.Elapsed.TotalSeconds > seconds) return false;
			EngineHost.Step(HostConsole.Frame);
			Thread.Sleep(2);
		}
		return true;
	}

	/// <summary>Frames until the stand-in has answered this many PACKET requests and the client has read the answer.</summary>
	void Answered(string packet, int count = 1)
	{
		Assert.True(Wait(() => mServer.Count(packet) >= count), packet + " not answered\n" + string.Join("\n", mServer.Lines));
		for (int i = 0; i < 5; i++) { Thread.Sleep(10); EngineHost.Step(HostConsole.Frame); }
	}

	/// <summary>A fresh game pointed at the stand-in: the title, the network button on, a tap on the title, the online login.</summary>
	void LogIn(string serverOptions = "")
	{
		mServer = new StandIn(more: serverOptions);
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + mServer.Port);
		mCon = TestHost.Start(TestHost.NewDataFolder());
		mCon.Run("wait 8", "click Anchor/NormalWindows/TitlePanel/NetworkBtn", "click Anchor/NormalWindows/TitlePanel/UpPanel/TitleImg");
		Assert.True(MyInfo.gUseNetwork);
		Assert.True(Wait(HomeSceneMain.IsLoginCompleted), "login stopped at " + HomeSceneMain.loginState + "\n" + string.Join("\n", mServer.Lines));
		mPP = MyInfo.gPacketProcess;
		// The first screen's own requests (today's mission, the rank list, mission syncs) answered.
		Stopwatch sw = Stopwatch.StartNew();
		Assert.True(Wait(() => sw.Elapsed.TotalSeconds > 1 && mPP.GetRequestCnt() == 0 && mServer.Count("CS_R_GET_TODAYMISSION") == 1));
	}

	static string Label(string name) { return GameObject.Find("Anchor/NormalWindows/MenuButtonPanel/" + name).GetComponent<UILabel>().text; }
	static ShopItemPriceInfo Shop(int index) { return ShopInfo.shopItemList[index]; }

	[Fact]
	public void LoginSequenceCompletes()
	{
		LogIn();
		string[] order = { "CS_R_LOGIN", "CS_R_GET_SCRIPTINFO", "CS_R_GET_SCRIPTINFO", "CS_R_USERINFO", "CS_R_ITEMLIST",
			"CS_R_GET_INVITE_MESSAGE_LOG", "CS_R_GET_MISSIONLIST", "CS_R_GET_TODAYMISSION" };
		Assert.Equal(order, mServer.Lines.Select(l => l.Split(' ')[0]).Where(p => order.Contains(p)));
		// The script tables and today's mission as the stand-in sent them (strings end at their NUL padding).
		Assert.Equal(14, ScriptInfo.gScriptEventAwardInfo.Count);
		Assert.Equal(7, ScriptInfo.gScriptAttendanceAwardInfo.Count);
		Assert.Single(ScriptInfo.gMissionMgr.mMissionList);
		MissionInfo today = ScriptInfo.gMissionMgr.mMissionList[0];
		Assert.Equal(today.mID, MyInfo.gProgressMission[0].mMissionID);
		Assert.True(today.mTitle.Length > 0 && today.mTitle.IndexOf('\0') < 0, "title [" + today.mTitle + "]");
		Assert.Equal(string.Empty, today.mDescUrl);
		// The stand-in's new player and the client's labels agree.
		mCon.Run("frames 5");
		Assert.Equal(mServer.Int("Cash").ToString("#,#0"), Label("CashLbl"));
		Assert.Equal(mServer.Int("Money").ToString("#,#0"), Label("MoneyLbl"));
		Assert.Equal(mServer.Int("Coin").ToString("#,#0"), Label("CoinLbl"));
	}

	[Fact]
	public void BuyItemTakesThePriceOnTheServer()
	{
		LogIn();
		ShopItemPriceInfo item = Shop(11);
		int money = mServer.Int("Money"), cash = mServer.Int("Cash");
		Assert.True(mPP.send_CS_R_BUY_ITEM(item.mType, (byte)EItemValueType.eIVT_Cnt, item.mCnt, item.mPriceCash, item.mPriceMoney, 0, 0));
		Answered("CS_R_BUY_ITEM");
		Assert.Equal(money - item.mPriceMoney, mServer.Int("Money"));
		Assert.Equal(cash - item.mPriceCash, mServer.Int("Cash"));
		Assert.Equal(item.mCnt, mServer.ItemCnt(item.mType));
		Assert.Equal(mServer.Int("Money"), MyInfo.gUserInfo.GetMoney());
		Assert.Equal(item.mCnt, MyInfo.gItemInventory.GetItemCnt(item.mType));
		mCon.Run("frames 5");
		Assert.Equal(mServer.Int("Money").ToString("#,#0"), Label("MoneyLbl"));
	}

	[Fact]
	public void ServerErrorReplyOpensErrorProcessPopup()
	{
		LogIn();
		int cash = mServer.Int("Cash");
		Assert.True(mPP.send_CS_R_BUY_ITEM(Shop(11).mType, (byte)EItemValueType.eIVT_Cnt, 1, cash + 1, 0, 0, 0));
		Answered("CS_R_BUY_ITEM");
		Assert.Equal(cash, mServer.Int("Cash"));
		Assert.Equal(0, mServer.ItemCnt(Shop(11).mType));
		Assert.Contains("宝石数量不足.", mCon.Run("show"));
		Assert.Equal(0, mPP.requestPurchaseCnt);
	}

	[Fact]
	public void UpgradeBonusAbilityAndEquip()
	{
		LogIn();
		int friend = ShopInfo.shopFriendList[0].mType;
		Assert.True(mPP.send_CS_R_BUY_ITEM(friend, (byte)EItemValueType.eIVT_Cnt, 1, 0, 1000, 0, 0));
		Answered("CS_R_BUY_ITEM");
		Assert.Equal(1, MyInfo.gFriendInventory.GetItemCnt(friend));
		int cash = mServer.Int("Cash");
		Assert.True(mPP.send_CS_R_UPGRADE_BONUS_ABILITY(friend, 2, 3, 2, 0));
		Answered("CS_R_UPGRADE_BONUS_ABILITY");
		JsonElement it = mServer.Player().GetProperty("Items").GetProperty(friend.ToString());
		Assert.Equal(2, it.GetProperty("AbilityType").GetInt32());
		Assert.Equal(3, it.GetProperty("AbilityValue").GetInt32());
		Assert.Equal(cash - 2, mServer.Int("Cash"));
		Assert.Equal(cash - 2, MyInfo.gUserInfo.GetCash());
		InvenItemInfo info = new InvenItemInfo();
		Assert.True(MyInfo.gFriendInventory.GetInfo(friend, info));
		Assert.Equal(3, info.mBonusAbilityValue);

		Assert.True(mPP.send_CS_R_EQUIP_ITEM(friend, (int)eEquipSlotIndex.eESI_Friend01));
		Answered("CS_R_EQUIP_ITEM");
		Assert.Equal(friend, mServer.Player().GetProperty("Equip")[(int)eEquipSlotIndex.eESI_Friend01].GetInt32());
	}

	[Fact]
	public void PetsPutInBothSlotsWithinTheSendDelayBothReachTheServer()
	{
		LogIn();
		int first = ShopInfo.shopFriendList[0].mType, second = ShopInfo.shopFriendList[3].mType;
		Assert.True(mPP.send_CS_R_BUY_ITEM(first, (byte)EItemValueType.eIVT_Cnt, 1, 0, 0, 0, 0));
		Answered("CS_R_BUY_ITEM");
		Assert.True(mPP.send_CS_R_BUY_ITEM(second, (byte)EItemValueType.eIVT_Cnt, 1, 0, 0, 0, 0));
		Answered("CS_R_BUY_ITEM", 2);
		PlayerPrefs.SetInt("CanPurchase", 1);		// past the first run's start, as StartBtnEvent leaves it
		mCon.Run("click MyStatePanel/FriendBtn0/SelectBtn", "frames 40", "click FriendItem(Clone)/Purchased/SelectBtn#1", "frames 5",
			"click MyStatePanel/FriendBtn1/SelectBtn", "frames 5", "click FriendItem(Clone)/Purchased/SelectBtn#2");	// within the 2 s send delay
		Answered("CS_R_EQUIP_ITEM", 2);
		JsonElement equip = mServer.Player().GetProperty("Equip");
		Assert.Equal(first, equip[(int)eEquipSlotIndex.eESI_Friend01].GetInt32());
		Assert.Equal(second, equip[(int)eEquipSlotIndex.eESI_Friend02].GetInt32());
	}

	[Fact]
	public void StartGameUsesItemsAndEndGameAddsTheRun()
	{
		LogIn();
		ShopItemPriceInfo item = Shop(11);
		mPP.send_CS_R_BUY_ITEM(item.mType, (byte)EItemValueType.eIVT_Cnt, item.mCnt, item.mPriceCash, item.mPriceMoney, 0, 0);
		Answered("CS_R_BUY_ITEM");
		int coin = mServer.Int("Coin");
		Assert.True(mPP.send_CS_R_START_GAME(Define.USE_COIN_BY_GAME));
		Answered("CS_R_START_GAME");
		Assert.Equal(coin - Define.USE_COIN_BY_GAME, mServer.Int("Coin"));
		Assert.Equal(mServer.Int("Coin"), MyInfo.gUserInfo.GetCoin());

		Assert.True(mPP.send_CS_R_USE_ITEM(item.mType, 1));
		Answered("CS_R_USE_ITEM");
		Assert.Equal(item.mCnt - 1, mServer.ItemCnt(item.mType));
		Assert.Equal(item.mCnt - 1, MyInfo.gItemInventory.GetItemCnt(item.mType));

		// The end of a run as GameResultManager.ProcessGameResult ends it: the run applied, then saved (sent).
		int money = mServer.Int("Money"), exp = mServer.Int("Exp");
		MyInfo.gUpdateGameResultInfo.Init();
		MyInfo.gUpdateGameResultInfo.mMoney = 321;
		MyInfo.gUpdateGameResultInfo.mExp = 45;
		MyInfo.gUpdateGameResultInfo.mLevel = (short)MyInfo.gUserInfo.GetLevel();
		MyInfo.gUpdateGameResultInfo.mRecentRecord = MyInfo.gUpdateGameResultInfo.mBestRecord = 9000;
		MyInfo.gUpdateGameResultInfo.mDistance = 700;
		if (GameObject.Find("MissionDetailPanel") == null) new GameObject("MissionDetailPanel").AddComponent<MissionDetailPanel>();
		GameResultManager.ApplyUserInfo();
		GameResultManager.SaveGameResult();
		Answered("CS_R_END_GAME");
		Assert.Equal(money + 321, mServer.Int("Money"));
		Assert.Equal(exp + 45, mServer.Int("Exp"));
		Assert.Equal(9000, mServer.Int("BestRecord"));
		Assert.Equal(mServer.Int("Money"), MyInfo.gUserInfo.GetMoney());
		Assert.Equal(mServer.Int("Cash"), MyInfo.gUserInfo.GetCash());
		Assert.Equal(mServer.Int("Coin"), MyInfo.gUserInfo.GetCoin());
		Assert.Equal(mServer.Int("Exp"), MyInfo.gUserInfo.mExp);
		Assert.Equal(mServer.Int("Level"), MyInfo.gUserInfo.GetLevel());
	}

	[Fact]
	public void EventAwardIsDrawnAndGivenOnBothSides()
	{
		LogIn();
		int money = MyInfo.gUserInfo.GetMoney(), serverMoney = mServer.Int("Money");
		Assert.True(mPP.send_CS_S_GET_EVENTAWARDINFO());
		Answered("CS_S_GET_EVENTAWARDINFO");
		EventAwardInfo a = MyInfo.gNetworkEventAwardInfo;
		Assert.Contains(ScriptInfo.gScriptEventAwardInfo, e => e.mType == a.mType && e.mParam01 == a.mParam01 && e.mRate == a.mRate);
		if (a.mType == (int)EAwardType.eAT_Money)
		{
			Assert.Equal(serverMoney + a.mParam01, mServer.Int("Money"));
			Assert.Equal(money + a.mParam01, MyInfo.gUserInfo.GetMoney());
		}
		else
			Assert.Equal(serverMoney, mServer.Int("Money"));
	}

	[Fact]
	public void RollBookOncePerDay()
	{
		LogIn();
		// The home scene's roll book panel may have sent it already: either way the day is given once.
		mPP.send_CS_R_UPDATE_ROLLBOOK(1);
		Answered("CS_R_UPDATE_ROLLBOOK");
		Assert.Equal(1, MyInfo.gUserInfo.mAttendanceCnt);
		Assert.Equal(DateTime.Now.Date, MyInfo.gUserInfo.mAttendanceDateTime.Date);
		AttendanceAwardInfo day1 = ScriptInfo.gScriptAttendanceAwardInfo.First(d => d.mSeq == 1);
		Assert.Equal(1, mServer.Int("AttendCnt"));
		Assert.Equal(1, mServer.ItemCnt(day1.mItemType));
		Assert.Single(mServer.Lines, l => l.StartsWith("CS_R_UPDATE_ROLLBOOK -> 0 "));
		// The same day again: refused (eEC_DBTASK_UPD_ROLLBOOK_ERROR), nothing given twice.
		int cash = mServer.Int("Cash"), asked = mServer.Count("CS_R_UPDATE_ROLLBOOK");
		mPP.send_CS_R_UPDATE_ROLLBOOK(1);
		Answered("CS_R_UPDATE_ROLLBOOK", asked + 1);
		Assert.StartsWith("CS_R_UPDATE_ROLLBOOK -> " + (int)EErrorCode.eEC_DBTASK_UPD_ROLLBOOK_ERROR, mServer.Lines.Last());
		Assert.Equal(cash, mServer.Int("Cash"));
		Assert.Equal(1, mServer.ItemCnt(day1.mItemType));
		Assert.Equal(1, MyInfo.gUserInfo.mAttendanceCnt);
	}

	[Fact]
	public void SyncProgressMissionKeepsProgressAndGivesTheAward()
	{
		LogIn();
		ProgressMission today = MyInfo.gProgressMission[0];
		MissionInfo def = ScriptInfo.gMissionMgr.mMissionList[0];
		int money = mServer.Int("Money"), cash = mServer.Int("Cash");
		today.mValue = def.mCondition.mValue;
		today.mState = EMissionProgressState.eMPS_Completed;
		today.mSyncState = EMissionSyncState.eMSS_Update;
		ScriptInfo.gMissionMgr.Syncronization();
		Answered("CS_R_SYNC_PROGRESSMISSION");
		JsonElement saved = mServer.Player().GetProperty("Missions").EnumerateArray().First(m => m.GetProperty("Id").GetInt32() == today.mMissionID);
		Assert.Equal(def.mCondition.mValue, saved.GetProperty("Value").GetInt32());
		Assert.Equal((int)EMissionProgressState.eMPS_Completed, saved.GetProperty("State").GetInt32());
		int award = def.mAward[0].mValue;
		if (def.mAward[0].mType == (short)EAwardType.eAT_Money) Assert.Equal(money + award, mServer.Int("Money"));
		if (def.mAward[0].mType == (short)EAwardType.eAT_Cash) Assert.Equal(cash + award, mServer.Int("Cash"));
	}

	[Fact]
	public void ChargeCoinRefillsByTime()
	{
		LogIn("--refill 2");
		mPP.send_CS_R_START_GAME(2);
		Answered("CS_R_START_GAME");
		Assert.Equal(Define.MAX_DEFAULT_COIN - 2, MyInfo.gUserInfo.GetCoin());
		Thread.Sleep(2100);
		Assert.True(mPP.send_CS_R_CHARGE_COIN());
		Answered("CS_R_CHARGE_COIN");
		Assert.Equal(Define.MAX_DEFAULT_COIN - 1, mServer.Int("Coin"));
		Assert.Equal(Define.MAX_DEFAULT_COIN - 1, MyInfo.gUserInfo.GetCoin());
		Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(mServer.Player().GetProperty("CoinTime").GetInt64()).LocalDateTime,
			MyInfo.gUserInfo.mCoinLastRefreshTime);
	}

	[Fact]
	public void EnforceLogoutWhenTheAccountLogsInElsewhere()
	{
		LogIn();
		// The same platform user logs in from another device.
		using (TcpClient other = new TcpClient("127.0.0.1", mServer.Port))
		{
			byte[] packet = new byte[16 + 58];
			packet[0] = 58;
			packet[2] = (byte)PROTOCOL_ID.CS_R_LOGIN;
			other.GetStream().Write(packet, 0, packet.Length);
			Answered("CS_R_LOGIN", 2);
		}
		Assert.Contains("账号重复登陆，游戏退出.", mCon.Run("show"));
		mCon.Run("click Anchor/Popup/InforMsgPanel/OkBtn");
		Assert.True(MyInfo.gbGameQuit);
	}

	/// <summary>Logged in with a bought item; then the stand-in stops as by a crash and the client sees the line drop.</summary>
	ShopItemPriceInfo LoggedInThenServerDown()
	{
		LogIn();
		ShopItemPriceInfo item = Shop(11);
		mPP.send_CS_R_BUY_ITEM(item.mType, (byte)EItemValueType.eIVT_Cnt, item.mCnt, item.mPriceCash, item.mPriceMoney, 0, 0);
		Answered("CS_R_BUY_ITEM");
		mCon.Run("wait 3");   // the home scene's own requests (its roll book) go out while connected
		// The reconnect shows the progress panel (until the host's home scene gives it its ProgressPanel).
		GameObject progress = UIControl.UIScript.GetPanelIDToPanelObj((int)EUIPanel.eUIP_Progress);
		if (progress != null && progress.GetComponent<ProgressPanel>() == null) progress.AddComponent<ProgressPanel>();
		mServer.Dispose();
		Assert.True(Wait(() => EngineHost.Log.Exists(l => l.Contains("connection lost"))));
		MyInfo.gNetworkProxy.m_connectTimeout = 1f;   // a connect try a second until the stand-in is back
		return item;
	}

	/// <summary>The stand-in started again on its port with its saved state.</summary>
	void ServerBack() { mServer = new StandIn(mServer.StateFile, mServer.Port); }

	[Fact]
	public void ReconnectResendsQueuedPacketsOnce()
	{
		ShopItemPriceInfo item = LoggedInThenServerDown();
		// Sent while the line is down: kept, then after the reconnect and the re-login sent once each.
		Assert.False(mPP.send_CS_R_USE_ITEM(item.mType, 1));
		Assert.False(mPP.send_CS_R_UPDATE_ROLLBOOK(1));
		Assert.Equal(2, PacketProcess.packetQueue.Count);
		ServerBack();
		Assert.True(Wait(() => HomeSceneMain.IsLoginCompleted() && PacketProcess.packetQueue.Count == 0 && mServer.Count("CS_R_UPDATE_ROLLBOOK") == 1),
			string.Join("\n", mServer.Lines));
		Answered("CS_R_USE_ITEM");
		// (a mission sync may follow: today's mission, which the stand-in picks by the day, may be of a kind
		// that the login's mission check always sends)
		Assert.Equal(new[] { "CS_R_LOGIN", "CS_R_USERINFO", "CS_R_ITEMLIST", "CS_R_USE_ITEM", "CS_R_UPDATE_ROLLBOOK" },
			mServer.Lines.Skip(1).Select(l => l.Split(' ')[0]).Where(p => p != "CS_R_SYNC_PROGRESSMISSION"));
		Assert.Equal(item.mCnt - 1, mServer.ItemCnt(item.mType));
		Assert.Equal(item.mCnt - 1, MyInfo.gItemInventory.GetItemCnt(item.mType));
	}

	[Fact]
	public void ReconnectLostAgainBeforeTheResendStillResendsOnce()
	{
		ShopItemPriceInfo item = LoggedInThenServerDown();
		Assert.False(mPP.send_CS_R_USE_ITEM(item.mType, 1));
		ServerBack();
		// The re-login has asked for the item list; the reply comes, then the line drops before the client reads it.
		Assert.True(Wait(() => HomeSceneMain.loginState == ELoginState.eLS_LoadItemInfo));
		Assert.True(SpinWait.SpinUntil(() => mServer.Count("CS_R_ITEMLIST") == 1, 5000));
		Thread.Sleep(200);
		mServer.Dispose();
		Thread.Sleep(200);
		EngineHost.Step(HostConsole.Frame);   // the reply is read: the resend fails and stays queued once, a reconnect starts
		Assert.Single(PacketProcess.packetQueue);
		ServerBack();
		Assert.True(Wait(() => HomeSceneMain.IsLoginCompleted() && PacketProcess.packetQueue.Count == 0), string.Join("\n", mServer.Lines));
		Answered("CS_R_USE_ITEM");
		Thread.Sleep(200);
		Assert.Equal(1, mServer.Count("CS_R_USE_ITEM"));
		Assert.Equal(item.mCnt - 1, mServer.ItemCnt(item.mType));
	}
}
