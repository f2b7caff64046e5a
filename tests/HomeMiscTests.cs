// Missions, the daily gift, the card draw, records, options, notices and the coin refill,
// driven with the start's commands on the HomeScene the host builds. The game reads DateTime.Now:
// a day or a refill interval passing is made by moving the saved timestamps back, as time leaves them.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test writes the saved state it needs into PlayerPrefs before TestHost.Start, drives the
/// game with HostConsole commands ("click", "frames", "wait", "show", "quit"), then checks labels
/// found by scene path, or values on MyInfo, UIControl and PlayerPrefs.
/// </summary>
public class HomeMiscTests
{
	/// <summary>
	/// The first row that the mission list clones into its grid; clicking its DetailBtn opens that
	/// mission's detail popup.
	/// </summary>
	const string Bar = "MissionPanel/List/Grid/MissionBar(Clone)";

	/// <summary>
	/// A wrong path fails here with a null reference rather than an assertion, because
	/// GameObject.Find returns null when nothing matches.
	/// </summary>
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	/// <summary>
	/// The gold label uses thousands separators, so 2500 reads "2,500".
	/// </summary>
	static string Money() { return Text("MenuButtonPanel/MoneyLbl"); }

	/// <summary>A data folder whose player has already logged in today (no daily gift pending).</summary>
	static string Today()
	{
		// After SetDataFolder, the PlayerPrefs set below belong to this folder, which the
		// following Start reads.
		string data = TestHost.NewDataFolder();
		EngineHost.SetDataFolder(data);
		// LastTime holds midnight of a day; the other tests move it back by whole days to make a
		// new day.
		PlayerPrefs.SetString("LastTime", DateTime.Now.Date.ToString());
		PlayerPrefs.SetInt("ContinuousLogin", 1);
		PlayerPrefs.SetInt("FirstLogin", 1);
		return data;
	}

	/// <summary>Start, the title tap, the first screen.</summary>
	static HostConsole Home(string data)
	{
		HostConsole con = TestHost.Start(data);
		// The tap on TitleImg starts the login, and the ten frames after it let the game reach the
		// rank screen that these tests start from.
		con.Run("frames 30", "click TitleImg", "frames 10");
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());
		return con;
	}

	[Fact]
	public void MissionRewardIsClaimedOnceAfterARun()
	{
		// The counters as send_CS_R_END_GAME leaves them after a 600 m run today, with the distance
		// slot rolled to mission 1 (500 m, 1500 gold).
		string data = Today();
		// Worked: 1000 gold plus the 1500 reward of mission 1 gives the 2,500 checked after the
		// claim.
		PlayerPrefs.SetInt("mMoney", 1000);
		PlayerPrefs.SetInt("MissionDistanceNumber", 1);
		PlayerPrefs.SetInt("mDistanceCount", 600);
		HostConsole con = Home(data);
		// 600 m against the 500 m goal shows as 100%, so the mission is complete before its detail
		// opens.
		Assert.Contains("titleLbl \"朝阳的冲刺\" | processLbl \"100%\"", con.Run("show"));

		// Opening a complete mission's detail pays its reward at once; the wait lets the popup
		// finish opening.
		con.Run("click " + Bar + "/DetailBtn", "wait 1.5");
		Assert.Contains("MissionDetailPanel (popup)", con.Run("show"));
		Assert.NotNull(GameObject.Find("MissionDetailPanel/CompletedImg"));
		Assert.Equal("2,500", Money());

		// Reopened, the progress reads 0% and the gold is still 2,500: the reward is paid once.
		con.Run("click MissionDetailPanel/CloseBtn", "frames 2", "click " + Bar + "/DetailBtn", "wait 1.5");
		Assert.Equal("0%", Text("MissionDetailPanel/TextForm/progressLbl"));
		Assert.Equal("2,500", Money());
	}

	[Fact]
	public void AttendanceGiftOfDayOneThenDayTwo()
	{
		// With no saved prefs, the player is new, and the first-login gift opens before any title
		// tap.
		string data = TestHost.NewDataFolder();
		HostConsole con = TestHost.Start(data);
		con.Run("frames 30");
		Assert.Equal("首次登陆，获得6000金币\n和10钻石！", Text("DailyGiftPanel/WordLbl"));
		con.Run("click AcceptBtn");
		Assert.Null(GameObject.Find("DailyGiftPanel"));
		con.Run("click TitleImg", "frames 10", "quit");

		// A LastTime one day back counts this start as the second day of a streak.
		PlayerPrefs.SetString("LastTime", DateTime.Now.Date.AddDays(-1).ToString());
		con = TestHost.Start(data);
		con.Run("frames 30");
		Assert.Equal("第2天登陆，获得礼物时间\n和冲刺道具！", Text("DailyGiftPanel/WordLbl"));
		// A Tick marks each day already given: day 2 now, not day 3.
		Assert.NotNull(GameObject.Find("DailyGiftPanel/Day2/Tick"));
		Assert.Null(GameObject.Find("DailyGiftPanel/Day3/Tick"));
		con.Run("click AcceptBtn", "click TitleImg", "frames 10", "click ItemShopBtn", "wait 1.5");
		Assert.Equal("1", Text("MyStatePanel/ItemBtn4/CountLbl"));	// items 13 and 14
		Assert.Equal("1", Text("MyStatePanel/ItemBtn5/CountLbl"));
	}

	[Fact]
	public void CardDrawnTwiceTheSecondCostsMore()
	{
		// The draw opens once the tutorial is done: its flags as it leaves them.
		string data = Today();
		// 6000 gold covers the first draw at 1000 and the second at 2000.
		PlayerPrefs.SetInt("mMoney", 6000);
		TestHost.PastTutorials();
		HostConsole con = Home(data);
		con.Run("click TicketBtn", "wait 1.5", "click EventPanel/AwardBtn", "wait 1.5");
		Assert.Equal("本次翻牌1000金币", Text("CardPanel/CoinLbl"));

		int money = 6000;
		for (int i = 1; i <= 2; i++)
		{
			con.Run("click CardPanel/Card" + i, "wait 2");
			// The award is random, so the expected gold follows the award this panel drew (its
			// awardIndex into the event award table).
			EventAwardInfo award = ScriptInfo.gScriptEventAwardInfo[GameObject.Find("CardPanel").GetComponent<CardPanel>().awardIndex];
			// Worked: draw i costs 1000 * i, so with no gold awards 6000 becomes 5000, then 3000;
			// a gold award adds its mParam01 back.
			money += -1000 * i + (award.mType == (int)EAwardType.eAT_Money ? award.mParam01 : 0);
			Assert.Equal(EUIPanelState.eUIPS_Popup, UIControl.GetPanelState((int)EUIPanel.eUIP_AwardPanel));
			Assert.Equal(Text("CardPanel/Card" + i + "/AwardDescLbl"), Text("AwardPanel/awardDescLbl"));
			Assert.Equal(money.ToString("#,#0"), Money());
			// After draw i, the label shows the next draw's price: 2000 after the first, 4000
			// after the second.
			Assert.Equal("本次翻牌" + 2000 * i + "金币", Text("CardPanel/CoinLbl"));
			// Closing the award popup lets the next card take the click.
			con.Run("click AwardPanel/OkBtn", "frames 2");
		}
	}

	[Fact]
	public void RecordsShowTheSavedRecords()
	{
		string data = Today();
		PlayerPrefs.SetInt("mBestRecord", 12345);
		PlayerPrefs.SetInt("mTotalPlayCnt", 7);
		PlayerPrefs.SetInt("mTicket", 2);
		HostConsole con = TestHost.Start(data);
		con.Run("frames 30");		// at the title, the offline player as it is read before the login
		Assert.Equal(12345, MyInfo.gUserInfo.GetBestRecord());
		Assert.Equal(2, MyInfo.gUserInfo.GetTicket());
		// The record window is reached from the mission panel; the wait 1 lets the home screen
		// settle first.
		con.Run("click TitleImg", "frames 10", "wait 1", "click MissionPanel", "wait 1.5", "click RecordBtn", "wait 1.5");
		Assert.Equal(EUIState.eUIS_Record, UIControl.GetUIState());
		string shown = con.Run("show");
		// "show" prints each row's labels joined by " | "; the best record has a thousands
		// separator.
		Assert.Contains("RecordRow(Clone) | nameLbl \"最高纪录\" | valueLbl \"12,345\" | unitLbl \"分\"", shown);
		Assert.Contains("nameLbl \"游戏进行回数\" | valueLbl \"7\"", shown);
		Assert.Equal("7局", Text("RecordPanel/Summary/Lbl0"));
		// The record window replaces the mission window, and RecordPanel/MissionBtn brings it
		// back.
		Assert.Null(GameObject.Find("MissionPanel"));
		con.Run("click RecordPanel/MissionBtn", "wait 1.5");
		Assert.Contains("MissionPanel * (window)", con.Run("show"));
	}

	[Fact]
	public void OptionsAreKeptAfterARestart()
	{
		string data = Today();
		HostConsole con = Home(data);
		con.Run("click OptionBtn", "wait 1.5", "click OptionPanel/MusicBtn", "click OptionPanel/SensitivityRightBtn",
			"click OptionPanel/HUDLeftBtn", "click OptionPanel/InquiryBtn", "quit");
		// Application.OpenURL only records the URL in EngineHost.OpenedURLs, so the link is
		// checked there.
		Assert.Contains("http://support.example/g.php?n=922", EngineHost.OpenedURLs);

		// A second Home on the same folder is a restart: the options must come back from what the
		// first session saved.
		con = Home(data);
		con.Run("click OptionBtn", "wait 1.5");
		Assert.False(GameObject.Find("OptionPanel/MusicBtn/CheckImg").GetComponent<UISprite>().enabled);
		Assert.True(GameObject.Find("OptionPanel/EffectBtn/CheckImg").GetComponent<UISprite>().enabled);
		Assert.Equal("6", Text("OptionPanel/SensitivityLbl"));
		Assert.Equal("OptionHUDCtrlLeftHandIcon", GameObject.Find("OptionPanel/HUDImg").GetComponent<UISprite>().spriteName);
		// Application.Quit only sets a flag; the console reports it in the command's output.
		Assert.Contains("the game called Application.Quit", con.Run("click OptionPanel/WithdrawBtn"));
	}

	[Fact]
	public void LogoutGoesBackToTheTitleForANewLogin()
	{
		HostConsole con = Home(Today());
		con.Run("click OptionBtn", "wait 1.5", "click OptionPanel/LogoutBtn", "wait 1.5");
		Assert.Contains("MsgLbl \"注销吗?\"", con.Run("show InforMsgPanel"));
		// Answering No leaves the login completed and the rank screen in place.
		con.Run("click InforMsgPanel/NoBtn", "frames 30");			// No: still logged in at home
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());
		Assert.Equal(ELoginState.eLS_Completed, HomeSceneMain.loginState);
		// Yes returns to the title in the touch-wait state, so the next title tap logs in again.
		con.Run("click OptionPanel/LogoutBtn", "wait 1.5", "click InforMsgPanel/YesBtn", "frames 30");
		Assert.Equal(EUIState.eUIS_Title, UIControl.GetUIState());
		Assert.Equal(ELoginState.eLS_TouchWait, HomeSceneMain.loginState);
		con.Run("click TitleImg", "frames 10");
		Assert.Equal(ELoginState.eLS_Completed, HomeSceneMain.loginState);
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());
	}

	[Fact]
	public void NoticeShowsItsPageInAWebViewUntilClosed()
	{
		HostConsole con = Home(Today());
		con.Run("click NoticeBtn", "wait 1.5");
		WebViewObject view = GameObject.Find("NoticePanel/WebView").GetComponent<WebViewObject>();
		Assert.Equal("http://www.baidu.com", view.url);
		Assert.True(view.visible);
		// 574 by 300 on the 800 by 480 screen: the margins leave that much.
		Assert.Equal(800 - 574 - 1, view.marginLeft + view.marginRight);
		// Worked: 800 - 574 - 1 = 225 pixels across and 480 - 300 - 1 = 179 down; only the sums
		// are checked, not how each is split between its two sides.
		Assert.Equal(480 - 300 - 1, view.marginTop + view.marginBottom);
		con.Run("click NoticePanel/CloseBtn", "frames 2");
		// After closing, the WebView path still resolves but carries no WebViewObject.
		Assert.Null(GameObject.Find("NoticePanel/WebView").GetComponent<WebViewObject>());
		Assert.Equal(EUIPanelState.eUIPS_Off, UIControl.GetPanelState((int)EUIPanel.eUIP_NoticePanel));
	}

	[Fact]
	public void SpentCoinComesBackAfterTheRefillTime()
	{
		string data = Today();
		PlayerPrefs.SetInt("mCoin", 4);
		PlayerPrefs.SetString("mCoinLastRefreshTime", DateTime.Now.AddMinutes(-14).ToString());
		HostConsole con = Home(data);
		Assert.Equal("4", Text("MenuButtonPanel/CoinLbl"));
		// The pattern allows minute 00 or 01, so the check does not depend on how many seconds
		// pass before it runs.
		Assert.Matches("^0[01]:[0-5][0-9]$", Text("MenuButtonPanel/CoinLbl/TimeLbl"));
		// a minute passes
		MyInfo.gUserInfo.mCoinLastRefreshTime = MyInfo.gUserInfo.mCoinLastRefreshTime.AddMinutes(-1);
		con.Run("frames 5");
		// One more minute completes the refill: the count reaches 5 and the timer label is
		// disabled.
		Assert.Equal("5", Text("MenuButtonPanel/CoinLbl"));
		Assert.False(GameObject.Find("MenuButtonPanel/CoinLbl/TimeLbl").GetComponent<UILabel>().enabled);
		// Thirty more minutes would cover further refills, yet the count stays at 5.
		MyInfo.gUserInfo.mCoinLastRefreshTime = MyInfo.gUserInfo.mCoinLastRefreshTime.AddMinutes(-30);
		con.Run("frames 5");
		Assert.Equal("5", Text("MenuButtonPanel/CoinLbl"));	// no more than the maximum
	}

	// ------------------------------------------------------------------ rules and faults

	[Fact]
	public void CoinSpentWhenFullWaitsAWholeRefill()
	{
		// Full since a session an hour ago; then the start of a run takes a coin (the start button
		// twice: the item screen, then the loading).
		string data = Today();
		PlayerPrefs.SetInt("mCoin", 5);
		// The refresh stamp is an hour old, but no refill was owed while the coins were full.
		PlayerPrefs.SetString("mCoinLastRefreshTime", DateTime.Now.AddHours(-1).ToString());
		TestHost.PastTutorials();
		HostConsole con = Home(data);
		// The first StartBtn click opens the item screen; the second moves to loading and spends
		// the coin.
		con.Run("click StartBtn", "frames 5", "click StartBtn", "frames 3");
		Assert.Equal(EUIState.eUIS_GameLoading, UIControl.GetUIState());
		Assert.Equal(4, MyInfo.gUserInfo.GetCoin());
		// 14 or 15 minutes are left: the wait counts from the spend, not from the hour-old stamp.
		Assert.Matches("^1[45]:[0-5][0-9]$", Text("MenuButtonPanel/CoinLbl/TimeLbl"));
	}

	[Fact]
	public void DailyMissionCanBeClaimedAgainOnANewDay()
	{
		// Yesterday mission 1 was claimed, and the 10-run achievement paid.
		string data = Today();
		PlayerPrefs.SetString("LastTime", DateTime.Now.Date.AddDays(-1).ToString());
		PlayerPrefs.SetInt("mMoney", 1000);
		PlayerPrefs.SetInt("MissionDistanceNumber", 1);
		// Receive1 and Receive10 mark the rewards already claimed yesterday.
		PlayerPrefs.SetInt("Receive1", 1);
		PlayerPrefs.SetInt("Receive10", 1);
		HostConsole con = Home(data);
		// The new day opens the gift panel, which must be closed before the mission row can be
		// clicked.
		con.Run("click AcceptBtn");
		// today's run
		PlayerPrefs.SetInt("mDistanceCount", 600);
		con.Run("click " + Bar + "/DetailBtn", "wait 1.5");
		// 1000 + 1500 = 2,500: mission 1 pays again on the new day.
		Assert.Equal("2,500", Money());
		// Receive10 is still set, so the achievement is not paid again.
		Assert.Equal(1, PlayerPrefs.GetInt("Receive10"));
	}

	[Fact]
	public void BrokenStreakStartsAgainWithTheDayOneGold()
	{
		string data = Today();
		// Three days back breaks the four-day streak.
		PlayerPrefs.SetString("LastTime", DateTime.Now.Date.AddDays(-3).ToString());
		PlayerPrefs.SetInt("ContinuousLogin", 4);
		PlayerPrefs.SetInt("mMoney", 1000);
		PlayerPrefs.SetInt("mCash", 5);
		HostConsole con = Home(data);
		Assert.Equal("第1天登陆，获得礼物6000金币\n和宝石10颗！", Text("DailyGiftPanel/WordLbl"));
		// Worked: 1000 + 6000 = 7,000 gold and 5 + 10 = 15 cash, day one's gift.
		Assert.Equal("7,000", Money());
		Assert.Equal("15", Text("MenuButtonPanel/CashLbl"));
		Assert.Equal(1, PlayerPrefs.GetInt("ContinuousLogin"));
	}

	[Fact]
	public void MonthlyCardPaysItsGoldEachDay()
	{
		string data = Today();
		PlayerPrefs.SetInt("mMoney", 1000);
		HostConsole con = Home(data);
		// Called directly, where billing would call it.
		DailyGift.Instance.GiftBoxPresent(2);	// the billing glue, after a paid monthly card
		con.Run("frames 2");
		// 1000 + 10000 = 11,000: the card pays its first day at once.
		Assert.Equal("11,000", Money());
		con.Run("quit");

		PlayerPrefs.SetString("LastTime", DateTime.Now.Date.AddDays(-1).ToString());
		con = Home(data);
		Assert.EndsWith("\n月卡10000金已到账，剩余28天", Text("DailyGiftPanel/WordLbl"));
		// The next day pays another 10000, so 11,000 becomes 21,000.
		Assert.Equal("21,000", Money());
	}

	[Fact]
	public void DrawWithoutEnoughGoldSaysSo()
	{
		string data = Today();
		// 500 gold is under the first draw's 1000.
		PlayerPrefs.SetInt("mMoney", 500);
		TestHost.PastTutorials();
		HostConsole con = Home(data);
		con.Run("click TicketBtn", "wait 1.5", "click EventPanel/AwardBtn", "wait 1.5", "click CardPanel/Card1");
		Assert.Equal("金币不足，请购买后再来！", Text("CardPanel/CoinLbl"));
		Assert.Equal(EUIPanelState.eUIPS_Popup, UIControl.GetPanelState((int)EUIPanel.eUIP_MoneyPurchase));
		con.Run("wait 1.1");
		// About a second later the label shows the price again, and the gold is untouched.
		Assert.Equal("本次翻牌1000金币", Text("CardPanel/CoinLbl"));
		Assert.Equal("500", Money());
	}

	[Fact]
	public void UnlockPopupShowsOnce()
	{
		// Level 5 reached (as runs leave it) unlocks the second character.
		string data = Today();
		PlayerPrefs.SetInt("mLevel", 5);
		HostConsole con = Home(data);
		con.Run("frames 10");
		Assert.Equal("[兔精灵爱丽丝] 角色\\n已解锁", Text("InforMsgPanel/MsgLbl"));
		con.Run("click InforMsgPanel/OkBtn", "frames 10", "quit");

		// A restart on the same folder leaves the popup off, so having shown it was saved.
		con = Home(data);
		con.Run("frames 10");
		Assert.Equal(EUIPanelState.eUIPS_Off, UIControl.GetPanelState((int)EUIPanel.eUIP_InforMsg));
	}
}
