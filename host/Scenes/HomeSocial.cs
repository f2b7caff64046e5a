// HomeScene: friends and social. The rank list's rows (RankPanel's RankBar prefab: invite
// and its cool-down, block, versus) and its paging scroll bar, the KTPlay button (OpenKTPlay), the
// mailbox window (MsgDepoPanel: the gift tab SubMsgDepoPanel and the invite tab InviteFriendPanel with
// InviteEventPanel), the boast buttons of the rank-up and best-record popups (HomeRun.cs builds those),
// the versus result popup (VersusPanel), the versus start button and the week result popup. Rows come
// from prefabs; widgets not wired here are Blank's.
using UnityEngine;

public static partial class Scenes
{
	static void HomeSocial(UIState ui)
	{
		RankRows(ui.RankPanelGameObj);
		ui.MsgDepoPanelGameObj = MailPanel(ui.RankPanelGameObj);
		ui.versusPanelObj = VersusResultPanel();
		ui.weekResultPanelObj = WeekPanel();
		string bar = Normal + "/MenuButtonPanel";
		Button(bar + "/MsgBtn", typeof(MsgBtn));
		Obj(bar + "/VersusStartBtn", typeof(MenuButtonPaneVersusStartBtn));
		// KTPlay's button: its Start asks KTControl for the board (before the rank list first opens).
		OpenKTPlay kt = Button(Normal + "/KTPlayBtn", typeof(OpenKTPlay)).GetComponent<OpenKTPlay>();
		kt.pointSprite = Obj(Normal + "/KTPlayBtn/PointSprite", typeof(UISprite));
		kt.pointSprite.SetActive(false);
		if (ui.rankUpPanelGameObj != null)
		{
			RankUpPanel ru = ui.rankUpPanelGameObj.GetComponent<RankUpPanel>();
			Button(Popup + "/RankUpPanel/BoastBtn", typeof(RankUpPanelBoastBtn)).GetComponent<RankUpPanelBoastBtn>().friendRankBar = ru.friendRankBar;
			if (ui.bestRecordPanelGameObj != null)
				Button(Popup + "/BestRecordPanel/BoastBtn", typeof(BestRecordPanelBoastBtn)).GetComponent<BestRecordPanelBoastBtn>().friendRankBar = ru.friendRankBar;
		}
	}

	/// <summary>The rank bar's buttons, the scroll bar that pages the list, the invite and event buttons.</summary>
	static void RankRows(GameObject rank)
	{
		string p = Menu + "/RankPanel";
		RankPanel rp = rank.GetComponent<RankPanel>();
		GameObject bar = rp.rankItemPfbObj;
		RankPanelRankBar rb = bar.GetComponent<RankPanelRankBar>();
		rb.rankLbl = Child(bar, "RankLbl", typeof(UILabel)).GetComponent<UILabel>();
		rb.nameLbl = Child(bar, "NameLbl", typeof(UILabel)).GetComponent<UILabel>();
		rb.levelLbl = Child(bar, "LevelLbl", typeof(UILabel)).GetComponent<UILabel>();
		rb.bestRecordLbl = Child(bar, "BestRecordLbl", typeof(UILabel)).GetComponent<UILabel>();
		rb.winImgSpr = Child(bar, "WinImg", typeof(UISprite)).GetComponent<UISprite>();
		rb.winImgSpr.gameObject.SetActive(false);
		GameObject invite = Child(bar, "InviteBtn", typeof(BoxCollider), typeof(UIImageButton), typeof(RankPanelRankListInivteBtn));
		GameObject wait = Child(bar, "MsgTimeBtn", typeof(BoxCollider), typeof(RankPanelMsgTimeBtn));
		rb.inviteBtn = invite.GetComponent<UIImageButton>();
		RankPanelRankListInivteBtn ib = invite.GetComponent<RankPanelRankListInivteBtn>();
		ib.rankPanelRankBar = rb;
		ib.msgTimeBtn = wait.GetComponent<RankPanelMsgTimeBtn>();
		ib.msgTimeBtn.rankPanelRankBar = rb;
		ib.msgTimeBtn.inviteBtn = ib;
		ib.msgTimeBtn.timeLblObj = Child(wait, "TimeLbl", typeof(UILabel));
		ib.msgTimeBtn.timeLblObj.SetActive(false);
		wait.SetActive(false);
		RankPanelBlockBtn block = rb.blockBtn;
		block.onBtn = Child(block.gameObject, "OnBtn", typeof(UICheckbox)).GetComponent<UICheckbox>();
		block.offBtn = Child(block.gameObject, "OffBtn", typeof(UICheckbox)).GetComponent<UICheckbox>();
		block.offBtn.startsChecked = false;
		GameObject vs = Child(bar, "VersusBtn", typeof(BoxCollider), typeof(UIImageButton), typeof(RankPanelVersusBtn));
		rb.versusBtn = vs.GetComponent<UIImageButton>();
		vs.GetComponent<RankPanelVersusBtn>().friendRankBar = rb;

		// Dragging past the list's end by more than 80 and letting go adds the next page.
		RankListScrollBar sb = Get<RankListScrollBar>(p + "/ScrollBar");
		sb.uiScrollBar = Get<UIScrollBar>(p + "/ScrollBar");
		sb.targetObj = rank;
		sb.listObj = rp.rankListObj;

		RankPanelInviteFriendBtn inv = Button(p + "/InviteFriendBtn", typeof(RankPanelInviteFriendBtn)).GetComponent<RankPanelInviteFriendBtn>();
		inv.openPanelObj = Obj(Menu + "/MsgDepoPanel");
		inv.clickObj = Obj(Menu + "/MsgDepoPanel/InviteFriendPanel/InviteEventBtn");
		Button(p + "/TicketBtn", typeof(RankPanelEventBtn), typeof(OpenPopupBtn)).GetComponent<OpenPopupBtn>().panelID = EUIPanel.eUIP_EventPanel;
	}

	/// <summary>The mailbox: two tabs over two lists that slide in and out (SubMsgDepoPanel shown
	/// first), and the invite event board; MsgDepoPanel passes the packet events on to all three.</summary>
	static GameObject MailPanel(GameObject rank)
	{
		string p = Menu + "/MsgDepoPanel";
		GameObject go = Panel(Menu, "MsgDepoPanel", EUIPanel.eUIP_MsgDepo, typeof(MsgDepoPanel));
		MsgDepoPanel md = go.GetComponent<MsgDepoPanel>();

		GameObject gifts = TabList(p + "/SubMsgDepoPanel", typeof(SubMsgDepoPanel), true);
		SubMsgDepoPanel sp = gifts.GetComponent<SubMsgDepoPanel>();
		sp.msgListObj = Obj(p + "/SubMsgDepoPanel/List", typeof(UIDraggablePanel));
		sp.gridObj = Obj(p + "/SubMsgDepoPanel/List/Grid", typeof(UIGrid));
		GameObject item = Prefab("MsgItem", typeof(SubMsgDepoPanelMsgItem));
		SubMsgDepoPanelMsgItem mi = item.GetComponent<SubMsgDepoPanelMsgItem>();
		mi.msgLbl = Child(item, "MsgLbl", typeof(UILabel)).GetComponent<UILabel>();
		GameObject recv = Child(item, "RecvBtn", typeof(BoxCollider), typeof(UIImageButton), typeof(SubMsgDepoPanelRecvBtn));
		mi.recvBtn = recv.GetComponent<UIImageButton>();
		recv.GetComponent<SubMsgDepoPanelRecvBtn>().subMsgDepoPanelMsgItem = mi;
		sp.msgItemPfb = item;
		Button(p + "/SubMsgDepoPanel/RecvAllBtn", typeof(SubMsgDepoPanelRecvAllBtn)).GetComponent<SubMsgDepoPanelRecvAllBtn>().subMsgDepoPanel = sp;

		string i = p + "/InviteFriendPanel";
		GameObject invites = TabList(i, typeof(InviteFriendPanel), false);
		InviteFriendPanel ip = invites.GetComponent<InviteFriendPanel>();
		ip.friendListObj = Obj(i + "/List", typeof(UIDraggablePanel));
		ip.friendListObj.transform.localPosition = Vector3.zero;	// made once its tab waits out of view
		ip.gridObj = Obj(i + "/List/Grid", typeof(UIGrid));
		ip.listMsgLbl = Label(i + "/ListMsgLbl");
		GameObject friend = Prefab("FriendItem", typeof(InviteFriendPanelFriendItem));
		InviteFriendPanelFriendItem fi = friend.GetComponent<InviteFriendPanelFriendItem>();
		fi.nameLbl = Child(friend, "NameLbl", typeof(UILabel)).GetComponent<UILabel>();
		GameObject send = Child(friend, "InviteBtn", typeof(BoxCollider), typeof(UIImageButton), typeof(MsgDepoPanelRecvBtn));
		fi.inviteBtn = send.GetComponent<UIImageButton>();
		send.GetComponent<MsgDepoPanelRecvBtn>().inviteFriendPanelFriendItem = fi;
		ip.friendItemPfbObj = friend;
		// the board of who invited friends lately (its sample lines)
		InviteFriendPanelFriendList news = Get<InviteFriendPanelFriendList>(i + "/News");
		news.gridObj = Obj(i + "/News/Grid", typeof(UIGrid));
		GameObject line = Prefab("NewsItem");
		Child(line, "MsgLbl", typeof(UILabel));
		Child(line, "UserImg", typeof(UISprite));
		news.msgItemPfbObj = line;

		// The event board: the invite count and its five rewards (1, 5, 10, 20, 30 friends); InviteEventBtn
		// slides it in, CloseBtn out (it then hides until InviteEventBtn again).
		string e = p + "/InviteEventPanel";
		GameObject board = Obj(e, typeof(InviteEventPanel));
		UIButtonTween open = Tween(board, board, "OnAnimationEnd");
		board.GetComponent<TweenPosition>().from = new Vector3(0, -800, 0);
		board.transform.localPosition = new Vector3(0, -800, 0);
		InviteEventPanel ep = board.GetComponent<InviteEventPanel>();
		ep.cntLbl = Label(e + "/CntLbl");
		ep.checkObj = new GameObject[5];
		for (int n = 0; n < 5; n++) ep.checkObj[n] = Obj(e + "/Check" + (n + 1), typeof(UISprite));
		UIButtonTween close = Button(e + "/CloseBtn", typeof(UIButtonTween)).GetComponent<UIButtonTween>();
		close.tweenTarget = board;
		close.playDirection = AnimationOrTween.Direction.Reverse;
		close.eventReceiver = board;
		close.callWhenFinished = open.callWhenFinished;
		Button(i + "/InviteEventBtn", typeof(InviteFriendPanelEventBtn)).GetComponent<InviteFriendPanelEventBtn>().openPanelObj = board;

		MsgDepoPanelTab(p + "/MsgTabBtn", typeof(InviteFriendPanelMsgBtn), invites, gifts, go);
		MsgDepoPanelTab(p + "/InviteTabBtn", typeof(MsgDepoPanelInviteFriendBtn), gifts, invites, go);
		md.msgBtnObj = Obj(p + "/MsgTabBtn");
		md.inviteFriendBtnObj = Obj(p + "/InviteTabBtn");
		md.childPanel = new[] { gifts, invites, board };
		return go;
	}

	/// <summary>A list of the mailbox that its tab slides in (from below) and out: SHOWN slides in as the
	/// window first opens.</summary>
	static GameObject TabList(string path, System.Type script, bool shown)
	{
		GameObject go = Obj(path, script);
		Tween(go, null, null).playDirection = AnimationOrTween.Direction.Toggle;
		TweenPosition tp = go.GetComponent<TweenPosition>();
		tp.from = new Vector3(0, -800, 0);
		tp.enabled = shown;
		go.transform.localPosition = tp.from;
		return go;
	}

	static void MsgDepoPanelTab(string path, System.Type script, GameObject fadeOut, GameObject fadeIn, GameObject panel)
	{
		Component c = Button(path, script).GetComponent(script);
		script.GetField("fadeOutPanelObj").SetValue(c, fadeOut);
		script.GetField("fadeInPanelObj").SetValue(c, fadeIn);
		script.GetField("msgDepoPanel").SetValue(c, panel);
	}

	/// <summary>The result of a versus run: boast (when won) and OK.</summary>
	static GameObject VersusResultPanel()
	{
		string p = Popup + "/VersusPanel";
		GameObject go = PopupPanel("VersusPanel", typeof(VersusPanel));
		VersusPanel vp = go.GetComponent<VersusPanel>();
		vp.friendNameLbl = Label(p + "/FriendNameLbl");
		vp.titleSpr = Get<UISprite>(p + "/TitleImg");
		vp.winSpr = Get<UISprite>(p + "/WinImg");
		vp.winSpr.spriteName = "WinImg";
		vp.expLbl = Label(p + "/ExpLbl");
		vp.moneyLbl = Label(p + "/MoneyLbl");
		vp.bonusMoneyLbl = Label(p + "/BonusMoneyLbl");
		vp.totalMoneyLbl = Label(p + "/TotalMoneyLbl");
		vp.boastBtn = Button(p + "/BoastBtn", typeof(VersusPanelBoastBtn));
		vp.okBtn = Button(p + "/OkBtn", typeof(ClosePopupBtn));
		vp.okBtn.GetComponent<ClosePopupBtn>().panelID = EUIPanel.eUIP_VersusPanel;
		return go;
	}

	/// <summary>The week's result: the player's week record and the top players (rows from a prefab).</summary>
	static GameObject WeekPanel()
	{
		string p = Popup + "/WeekResultPanel";
		GameObject go = PopupPanel("WeekResultPanel", typeof(WeekResultPanel));
		WeekResultPanel wp = go.GetComponent<WeekResultPanel>();
		wp.uiGrid = Get<UIGrid>(p + "/List/Grid");
		wp.myWeekInfo = WeekBar(Obj(p + "/MyWeekInfo"));
		wp.itemPfbObj = WeekBar(Prefab("WeekRankBar")).gameObject;
		Button(p + "/OkBtn", typeof(ClosePopupBtn)).GetComponent<ClosePopupBtn>().panelID = EUIPanel.eUIP_WeekResultPanel;
		return go;
	}

	static WeekPanelRankBar WeekBar(GameObject go)
	{
		WeekPanelRankBar b = go.AddComponent<WeekPanelRankBar>();
		b.rankLbl = Child(go, "RankLbl", typeof(UILabel)).GetComponent<UILabel>();
		b.nameLbl = Child(go, "NameLbl", typeof(UILabel)).GetComponent<UILabel>();
		b.levelLbl = Child(go, "LevelLbl", typeof(UILabel)).GetComponent<UILabel>();
		b.bestRecordLbl = Child(go, "BestRecordLbl", typeof(UILabel)).GetComponent<UILabel>();
		return b;
	}
}
