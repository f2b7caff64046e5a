// Friends and social: one test a job (the rank list from the leaderboard stand-in and from the
// game server stand-in, its paging, a gift received, an invite, the block, a boast, a versus run),
// driven with the start's commands (HostConsole), then rule tests. Online tests start the server
// stand-in as OnlineTests does (StandIn); the other players there log in over the protocol (Other).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Another player on the server stand-in: a connection that logs in with a platform user id
/// and sends requests as PacketProcess builds them.</summary>
sealed class Other : IDisposable
{
	readonly TcpClient mClient;
	readonly NetworkStream mStream;

	public Other(int port, long platformId)
	{
		mClient = new TcpClient("127.0.0.1", port);
		mStream = mClient.GetStream();
		byte[] body = new byte[58];
		BitConverter.GetBytes(platformId).CopyTo(body, 0);
		Assert.Equal(0, Result(Request(PROTOCOL_ID.CS_R_LOGIN, body)));
	}

	/// <summary>A run that ends with RECORD (END_GAME: cash, money, coin, level, exp, record, distance).</summary>
	public void Run(int record)
	{
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m);
		w.Write(0); w.Write(100); w.Write(0); w.Write((short)1); w.Write(10); w.Write(record); w.Write(record * 10);
		Assert.Equal(0, Result(Request(PROTOCOL_ID.CS_R_END_GAME, m.ToArray())));
	}

	/// <summary>A boot for the player with this platform id (its user id from GET_FRIENDSCORELIST), as
	/// the rank list's invite button sends it (SEND_MESSAGE type 2).</summary>
	public void SendBoot(long platformId)
	{
		byte[] ask = new byte[82];
		ask[0] = 1; ask[1] = 1;
		BitConverter.GetBytes(platformId).CopyTo(ask, 2);
		long userId = BitConverter.ToInt64(Request(PROTOCOL_ID.CS_R_GET_FRIENDSCORELIST, ask), 14);
		byte[] body = new byte[9];
		BitConverter.GetBytes(userId).CopyTo(body, 0);
		body[8] = (byte)eKakaoSendMessageType.eKSMT_AppFriend;
		Assert.Equal(0, Result(Request(PROTOCOL_ID.CS_R_SEND_MESSAGE, body)));
	}

	static int Result(byte[] reply) { return BitConverter.ToInt32(reply, 0); }

	byte[] Request(PROTOCOL_ID id, byte[] body)
	{
		byte[] head = new byte[16];
		BitConverter.GetBytes((ushort)body.Length).CopyTo(head, 0);
		BitConverter.GetBytes((ushort)id).CopyTo(head, 2);
		mStream.Write(head, 0, 16);
		mStream.Write(body, 0, body.Length);
		Read(head);
		byte[] reply = new byte[BitConverter.ToUInt16(head, 0)];
		Read(reply);
		return reply;
	}

	void Read(byte[] b)
	{
		for (int got = 0, n; got < b.Length; got += n)
			if ((n = mStream.Read(b, got, b.Length - got)) <= 0) throw new IOException("closed");
	}

	public void Dispose() { mClient.Close(); }
}

public class SocialTests : IDisposable
{
	/// <summary>The one friend that the login gives without the platform SDK (HomeSceneMain).</summary>
	const long Friend = 88276803580074304;

	StandIn mServer;
	HostConsole mCon;

	public void Dispose()
	{
		if (mCon != null) TestHost.Stop(mCon);
		if (mServer != null) mServer.Dispose();
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
	}

	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	/// <summary>A data folder of a player past the tutorials (as they leave their flags).</summary>
	static string Data()
	{
		string data = TestHost.NewDataFolder();
		EngineHost.SetDataFolder(data);
		TestHost.PastTutorials();
		return data;
	}

	/// <summary>A start (offline) to the first screen.</summary>
	HostConsole First(string data)
	{
		mCon = TestHost.Start(data);
		UnityEngine.Random.seed = 1;
		mCon.Run("frames 30", "click TitleImg", "frames 10");
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());
		return mCon;
	}

	/// <summary>A fresh start to the first screen, the leaderboard holding BOARD ("name;picture;score"
	/// entries, as the SDK would have fetched them).</summary>
	HostConsole Home(params string[] board)
	{
		string data = Data();
		if (board.Length > 0) PlayerPrefs.SetString("RankList", string.Join("\n", board));
		return First(data);
	}

	/// <summary>The same, online: the server stand-in started, the network button on, the login done.</summary>
	HostConsole Online()
	{
		if (mServer == null) mServer = new StandIn();
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + mServer.Port);
		mCon = TestHost.Start(Data());
		UnityEngine.Random.seed = 1;
		mCon.Run("wait 8", "click NetworkBtn", "click TitleImg");
		Assert.True(OnlineTests.Wait(HomeSceneMain.IsLoginCompleted), "login stopped at " + HomeSceneMain.loginState);
		Assert.True(OnlineTests.Wait(() => 0 == MyInfo.gPacketProcess.GetRequestCnt()));
		mCon.Run("frames 5");
		if (Shown("RollBookPanel/CloseBtn")) mCon.Run("wait 1", "click RollBookPanel/CloseBtn", "frames 2");
		return mCon;
	}

	static List<RankPanelRankBar> Rows()
	{
		List<RankPanelRankBar> r = new List<RankPanelRankBar>();
		foreach (Transform t in GameObject.Find("RankPanel/RankList/Grid").transform) r.Add(t.GetComponent<RankPanelRankBar>());
		return r;
	}

	static string Row(RankPanelRankBar b) { return b.rankLbl.text + " " + b.nameLbl.text + " " + b.bestRecordLbl.text; }

	static string[] Board(int n)
	{
		string[] b = new string[n];
		for (int i = 0; i < n; i++) b[i] = "P" + i + ";;" + (100 + i);
		return b;
	}

	[Fact]
	public void RankListShowsTheLeaderboardsScoresInOrder()
	{
		Home("Alice;;300", "Bob;;120", "Carol;;450");
		Assert.Equal(new[] { "1 Carol 450", "2 Alice 300", "3 Bob 120" }, Rows().ConvertAll(Row));
	}

	[Fact]
	public void ARunsBestGoesToTheLeaderboard()
	{
		Home("Alice;;10000", "Bob;;1");
		mCon.Run("click StartBtn", "frames 5", "click StartBtn", "wait 4.5", "frames 2", "click PresentPanelWhileBoos/NoBtn");
		mCon.Run("wait 5", "click PauseBtn", "frames 2", "click QuitBtn", "frames 10");
		if (UIControl.GetPanelState((int)EUIPanel.eUIP_AwardPanel) == EUIPanelState.eUIPS_Popup) mCon.Run("wait 1.1", "click AwardPanel/OkBtn", "frames 5");
		mCon.Run("wait 1.1", "click BestRecordPanel/OkBtn", "frames 10");
		int best = MyInfo.gUserInfo.GetBestRecord();
		Assert.True(best > 1);
		Assert.Equal(1, PlayerPrefs.GetInt("IsLoginKT"));
		Assert.Equal("Alice;;10000\nBob;;1\nPlayer;;" + best, PlayerPrefs.GetString("RankList"));
		// the board is fetched again as the rank list is left (RankPanel.OnFadeOut), and shown on return
		mCon.Run("click RankBtn", "wait 1.1", "click ItemShopBtn", "wait 1.1", "click RankBtn", "wait 1.1");
		Assert.Equal(new[] { "1 Alice 10000", "2 Player " + best, "3 Bob 1" }, Rows().ConvertAll(Row));
	}

	[Fact]
	public void RankListShowsTheFriendsScoreFromTheServer()
	{
		mServer = new StandIn();
		using (Other friend = new Other(mServer.Port, Friend)) friend.Run(5000);
		Online();
		List<RankPanelRankBar> rows = Rows();
		Assert.Equal("1 kakaotest 5000", Row(rows[0]));
		Assert.Equal(2, rows.Count);
		Assert.Equal(" 0", rows[1].rankLbl.text + " " + rows[1].bestRecordLbl.text);	// the player: no record yet, no rank
	}

	[Fact]
	public void DraggingPastTheListsEndAddsTheNextPage()
	{
		Home(Board(12));
		Assert.Equal(Define.RANK_DISPLAY_CNT, Rows().Count);
		// the list scrolled to its end, then the drag that its UIDraggablePanel would make: 100 up, let go
		Transform list = GameObject.Find("RankPanel/RankList").transform;
		list.localPosition = new Vector3(0, 500, 0);
		GameObject.Find("RankPanel/ScrollBar").GetComponent<UIScrollBar>().scrollValue = 1;
		mCon.Run("frames 4");
		for (int y = 520; y <= 600; y += 20) { list.localPosition = new Vector3(0, y, 0); mCon.Run("frames 4"); }
		Assert.Equal("目录更新.", GameObject.Find("RankPanel").GetComponent<RankPanel>().listMsgLbl.text);
		list.localPosition = new Vector3(0, 500, 0);
		mCon.Run("frames 4");
		Assert.Equal(12, Rows().Count);
		Assert.Equal("12 P0 100", Row(Rows()[11]));
	}

	[Fact]
	public void AGiftInTheMailboxIsReceivedForItsBoot()
	{
		Online();
		using (Other friend = new Other(mServer.Port, Friend)) friend.SendBoot(0);
		Assert.Equal("5", Text("MenuButtonPanel/CoinLbl"));
		mCon.Run("click MsgBtn");
		Assert.True(OnlineTests.Wait(() => Shown("SubMsgDepoPanel/List/Grid/MsgItem(Clone)")));
		mCon.Run("wait 1");
		Assert.Equal("unknown您已经送出了靴子.", Text("MsgItem(Clone)/MsgLbl"));
		mCon.Run("click MsgItem(Clone)/RecvBtn");
		Assert.True(OnlineTests.Wait(() => Text("MenuButtonPanel/CoinLbl") == "6"));
		Assert.False(Shown("MsgItem(Clone)"));
		Assert.Equal(6, mServer.Player(0).GetProperty("Coin").GetInt32());
		Assert.Equal(0, mServer.Player(0).GetProperty("Messages").GetArrayLength());
	}

	[Fact]
	public void AnInviteIsCountedAndPaysItsFirstReward()
	{
		Home();
		int meteors = MyInfo.gItemInventory.GetItemCnt(196609);
		mCon.Run("click MsgBtn", "wait 1.5", "click InviteTabBtn", "wait 1.5", "click InviteBtn#1", "wait 1.1");
		Assert.Equal("[测试0]您的邀请信件送到块吗?", Text("InforMsgPanel/MsgLbl"));
		mCon.Run("click InforMsgPanel/YesBtn", "frames 3");
		Assert.Equal(1, MyInfo.gUserInfo.mInviteFriendCnt);
		Assert.Equal("1", Text("InviteEventPanel/CntLbl"));
		Assert.True(Shown("InviteEventPanel/Check1"));
		Assert.False(Shown("InviteEventPanel/Check2"));
		Assert.Equal(EUIPanelState.eUIPS_Popup, UIControl.GetPanelState((int)EUIPanel.eUIP_AwardPanel));
		Assert.Equal("流星", Text("AwardPanel/awardDescLbl"));
		Assert.Equal(meteors + 1, MyInfo.gItemInventory.GetItemCnt(196609));
		mCon.Run("click InviteBtn#1", "wait 1.1");				// the same friend again: nothing is asked
		Assert.NotEqual(EUIPanelState.eUIPS_Popup, UIControl.GetPanelState((int)EUIPanel.eUIP_InforMsg));
	}

	[Fact]
	public void TheBlockButtonBlocksInvitesOnTheServer()
	{
		mServer = new StandIn();
		using (Other friend = new Other(mServer.Port, Friend)) friend.Run(5000);
		Online();
		RankPanelBlockBtn block = Rows()[0].blockBtn;	// the friend's row (the player's own hides it)
		Assert.True(block.onBtn.isChecked && !block.offBtn.isChecked);
		mCon.Run("click BlockBtn");
		Assert.True(OnlineTests.Wait(() => mServer.Player(0).GetProperty("MsgBlocked").GetBoolean()));
		Assert.True(!block.onBtn.isChecked && block.offBtn.isChecked);
	}

	[Fact]
	public void ABoastIsSentFromTheBestRecord()
	{
		Online();
		mCon.Run("click StartBtn", "frames 5", "click StartBtn");
		Assert.True(OnlineTests.Wait(() => Application.loadedLevelName == "PlayStage"));
		mCon.Run("frames 2", "click PresentPanelWhileBoos/NoBtn", "wait 5", "click PauseBtn", "frames 2", "click QuitBtn");
		Assert.True(OnlineTests.Wait(() => UIControl.GetPanelState((int)EUIPanel.eUIP_BestRecord) == EUIPanelState.eUIPS_Popup));
		mCon.Run("wait 1.1", "click BestRecordPanel/BoastBtn", "wait 1.1", "click InforMsgPanel/YesBtn");
		Assert.True(OnlineTests.Wait(() => mServer.Player(0).GetProperty("BoastCnt").GetInt32() == 1));
	}

	[Fact]
	public void VersusRunReachesItsResult()
	{
		Home("Rival;;30");
		RankPanelRankBar rival = Rows().Find(b => b.nameLbl.text == "Rival");
		// SetInfo hides every row's versus button (the game's choice); its tap, as when it is shown:
		rival.versusBtn.GetComponent<RankPanelVersusBtn>().OnClick();
		mCon.Run("wait 1.1", "click InforMsgPanel/YesBtn", "frames 3");
		Assert.Equal(eGameMode.eGM_Versus, MyInfo.gGameMode);
		Assert.Equal(EUIState.eUIS_ItemShop, UIControl.GetUIState());
		mCon.Run("click VersusStartBtn", "wait 4.5");
		Assert.Equal("PlayStage", Application.loadedLevelName);
		mCon.Run("frames 2", "click PresentPanelWhileBoos/NoBtn");
		// the rival's boss comes at its score (30); the run ends with it (shot down or escaped), or
		// with the player's death (no revive)
		bool boss = false;
		for (int i = 0; i < 120 && Application.loadedLevelName == "PlayStage"; i++)
		{
			mCon.Run("wait 1");
			boss |= Shown("VsBoss(Clone)");
			if (Shown("ReStartPanel")) mCon.Run("click DontUseBtn", "frames 2", "click PresentPanel/NoBtn", "wait 4");
		}
		Assert.True(boss);
		Assert.Equal("HomeScene", Application.loadedLevelName);
		mCon.Run("frames 10");
		Assert.Equal(EUIPanelState.eUIPS_Popup, UIControl.GetPanelState((int)EUIPanel.eUIP_VersusPanel));
		Assert.Equal("Rival", Text("VersusPanel/FriendNameLbl"));
		Assert.Equal(1, MyInfo.gUserInfo.mVersusFriendCnt);
	}

	// ------------------------------------------------------------------ rules

	[Fact]
	public void ReceiveAllTakesEveryGiftAndEachBoot()
	{
		Online();
		using (Other friend = new Other(mServer.Port, Friend)) { friend.SendBoot(0); friend.SendBoot(0); }
		mCon.Run("click MsgBtn");
		Assert.True(OnlineTests.Wait(() => GameObject.Find("SubMsgDepoPanel").GetComponent<SubMsgDepoPanel>().msgItemList.Count == 2));
		mCon.Run("wait 1", "click RecvAllBtn");
		Assert.True(OnlineTests.Wait(() => Text("MenuButtonPanel/CoinLbl") == "7"));
		Assert.False(Shown("MsgItem(Clone)"));
		Assert.Equal(0, mServer.Player(0).GetProperty("Messages").GetArrayLength());
	}

	[Fact]
	public void TheFifthInvitePaysItsMoneyOnce()
	{
		string data = Data();
		PlayerPrefs.SetInt("mInviteFriendCnt", 4);
		First(data);
		int money = MyInfo.gUserInfo.GetMoney();
		mCon.Run("click MsgBtn", "wait 1.5", "click InviteTabBtn", "wait 1.5", "click InviteBtn#2", "wait 1.1", "click InforMsgPanel/YesBtn", "frames 3");
		Assert.Equal("+ 3000", Text("AwardPanel/awardDescLbl"));
		Assert.Equal(money + 3000, MyInfo.gUserInfo.GetMoney());
		Assert.True(Shown("InviteEventPanel/Check2"));
	}

	[Fact]
	public void ABootToAFriendWaitsAnHourForTheNext()
	{
		mServer = new StandIn();
		using (Other friend = new Other(mServer.Port, Friend)) friend.Run(5000);
		Online();
		RankPanelRankBar row = Rows()[0];
		// SetInfo hides every row's invite button (the game's choice); the yes to its question:
		row.inviteBtn.GetComponent<RankPanelRankListInivteBtn>().OnYes();
		Assert.True(OnlineTests.Wait(() => mServer.Player(Friend).GetProperty("Messages").GetArrayLength() == 1));
		Assert.False(row.inviteBtn.gameObject.activeSelf);
		mCon.Run("click MsgTimeBtn", "frames 2");
		Assert.StartsWith("59:5", Text("MsgTimeBtn/TimeLbl"));
	}

	[Fact]
	public void TheInviteCountIsKeptAfterARestartWithoutARun()
	{
		string data = Data();
		First(data);
		mCon.Run("click MsgBtn", "wait 1.5", "click InviteTabBtn", "wait 1.5", "click InviteBtn#1", "wait 1.1", "click InforMsgPanel/YesBtn", "frames 3");
		mCon.Run("quit");
		First(data);
		Assert.Equal(1, MyInfo.gUserInfo.mInviteFriendCnt);	// the first reward is not paid again
	}
}
