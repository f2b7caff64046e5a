// HomeScene: the mission detail and award popups, the daily gift and the roll book, the prize
// draw (event, card and award panels), the records window, options, notices, the terms panel, and
// the menu buttons that open them (the level-up popup is HomeRun.cs's; the event panel opens from
// RankPanel/TicketBtn, HomeSocial.cs's). The popups stay active (the code messages them before they
// open and finds MissionDetailPanel by name) and wait out of view, as PopupPanel makes them; widgets
// not wired here are Blank's.
using UnityEngine;

public static partial class Scenes
{
	static void Misc(UIState ui)
	{
		ui.missionDetailPanelObj = MissionDetailPanel();
		ui.missionAwardPanelObj = AwardPopup("MissionAwardPanel", typeof(MissionAwardPanel), EUIPanel.eUIP_MissionAwardPanel);
		ui.rollPanelObj = RollBookPanel();
		DailyGift();
		ui.eventPanelObj = EventPanel();
		ui.cardPanelObj = CardPanel();
		ui.awardPanelObj = AwardPopup("AwardPanel", typeof(AwardPanel), EUIPanel.eUIP_AwardPanel);
		ui.RecordPanelGameObj = RecordPanel(ui.missionPanelObj);
		ui.OptionPanelObj = OptionPanel();
		ui.NoticePanelObj = NoticePanel();
		ui.StipulationPanelObj = StipulationPanel();
		// UIControl.ProgressOn (the logout) needs its ProgressPanel; hidden until then.
		ui.progressPanelGameObj = Obj(Popup + "/ProgressPanel", typeof(ProgressPanel));
		ui.progressPanelGameObj.SetActive(false);
		string m = Normal + "/MenuButtonPanel";
		Button(m + "/RecordBtn", typeof(RecordBtnEvent));
		MiscOpenButton(m + "/OptionBtn", EUIPanel.eUIP_OptionPanel);
		MiscOpenButton(m + "/NoticeBtn", EUIPanel.eUIP_NoticePanel);
	}

	static void MiscOpenButton(string path, EUIPanel id)
	{
		Button(path, typeof(OpenPopupBtn)).GetComponent<OpenPopupBtn>().panelID = id;
	}

	static void MiscCloseButton(string path, EUIPanel id)
	{
		Button(path, typeof(ClosePopupBtn)).GetComponent<ClosePopupBtn>().panelID = id;
	}

	static UISprite MiscSprite(string path, string sprite)
	{
		UISprite s = Get<UISprite>(path);
		s.spriteName = sprite;
		return s;
	}

	/// <summary>A popup whose tween end is told to it as OnAnimationEnd.</summary>
	static GameObject NotifiedPopup(string name, System.Type component)
	{
		GameObject go = PopupPanel(name, component);
		UIButtonTween bt = go.GetComponent<UIButtonTween>();
		bt.eventReceiver = go;
		bt.callWhenFinished = "OnAnimationEnd";
		return go;
	}

	/// <summary>A popup that shows one award and closes on OkBtn.</summary>
	static GameObject AwardPopup(string name, System.Type component, EUIPanel id)
	{
		GameObject go = PopupPanel(name, component);
		MiscCloseButton(Popup + "/" + name + "/OkBtn", id);
		return go;
	}

	/// <summary>A mission's details; opening a finished one pays it through its MissionReceive.</summary>
	static GameObject MissionDetailPanel()
	{
		string p = Popup + "/MissionDetailPanel";
		GameObject go = PopupPanel("MissionDetailPanel", typeof(MissionDetailPanel));
		MissionDetailPanel dp = go.GetComponent<MissionDetailPanel>();
		dp.textForm = MissionForm(p + "/TextForm");
		dp.imageForm = MissionForm(p + "/ImageForm");
		dp.completedImgSpr = MiscSprite(p + "/CompletedImg", "CompletedImg");
		dp.missionReceive = Obj(p + "/Receive", typeof(MissionReceive));
		MiscCloseButton(p + "/CloseBtn", EUIPanel.eUIP_MissionDetailPanel);
		return go;
	}

	static MissionDetailPanelForm MissionForm(string path)
	{
		MissionDetailPanelForm f = Get<MissionDetailPanelForm>(path);
		f.award = new MissionPanelAward[3];
		for (int i = 0; i < 3; i++) f.award[i] = Get<MissionPanelAward>(path + "/Award" + i);
		return f;
	}

	/// <summary>The roll book (attendance of the server login): seven days; the end of its slide-in
	/// sends the attendance.</summary>
	static GameObject RollBookPanel()
	{
		string p = Popup + "/RollBookPanel";
		GameObject go = NotifiedPopup("RollBookPanel", typeof(RollBookPanel));
		RollBookPanel rp = go.GetComponent<RollBookPanel>();
		rp.dayObj = new RollBookPanelDay[7];
		for (int i = 0; i < 7; i++)
		{
			rp.dayObj[i] = Get<RollBookPanelDay>(p + "/Day" + (i + 1));
			rp.dayObj[i].checkImgSpr = MiscSprite(p + "/Day" + (i + 1) + "/CheckImg", "CheckImg");
		}
		MiscCloseButton(p + "/CloseBtn", EUIPanel.eUIP_RollBookPanel);
		return go;
	}

	/// <summary>The daily gift: DailyGift (on its own object) judges the day at the start and shows
	/// DailyGiftPanel (HomeScene.cs) with the seven day cards; AcceptBtn closes it.</summary>
	static void DailyGift()
	{
		string p = Popup + "/DailyGiftPanel";
		DailyGift dg = Get<DailyGift>("DailyGift");
		dg.DailyGiftPanelScr = Get<DailyGiftPanel>(p);
		dg.DailyCard = new DailyGiftCard[7];
		for (int i = 0; i < 7; i++)
		{
			string d = p + "/Day" + (i + 1);
			dg.DailyCard[i] = Obj(d, typeof(UIPanelAlpha), typeof(DailyGiftCard)).GetComponent<DailyGiftCard>();
			dg.DailyCard[i].CardAplah = dg.DailyCard[i].GetComponent<UIPanelAlpha>();
			dg.DailyCard[i].Tick = MiscSprite(d + "/Tick", "Tick").gameObject;
		}
		dg.QianDao = MiscSprite(p + "/QianDao", "QianDao").gameObject;
		UIButtonMessage accept = Button(p + "/AcceptBtn", typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
		accept.target = dg.DailyGiftPanelScr.gameObject;
		accept.functionName = "GiftAccept";
	}

	/// <summary>The event tickets; AwardBtn opens the card draw once the tutorial is done.</summary>
	static GameObject EventPanel()
	{
		string p = Popup + "/EventPanel";
		GameObject go = NotifiedPopup("EventPanel", typeof(EventPanel));
		go.GetComponent<EventPanel>().descPanelObj = Obj(p + "/DescPanel");
		EventPanelAwardBtn ab = Button(p + "/AwardBtn", typeof(EventPanelAwardBtn)).GetComponent<EventPanelAwardBtn>();
		ab.panelID = EUIPanel.eUIP_CardPanel;
		ab.tutorial = Obj(Popup + "/ToturialPanel");
		MiscCloseButton(p + "/CloseBtn", EUIPanel.eUIP_EventPanel);
		return go;
	}

	/// <summary>The card draw: five cards, each flipping (tween group 0, there and back) and reset
	/// (group 1) by its own UIButtonTween, kept off so a tap does not play it too.</summary>
	static GameObject CardPanel()
	{
		string p = Popup + "/CardPanel";
		GameObject go = PopupPanel("CardPanel", typeof(CardPanel));
		CardPanel cp = go.GetComponent<CardPanel>();
		cp.coinLbl = Label(p + "/CoinLbl");
		cp.initBtn = new CardPanelCardBtn[5];
		for (int i = 0; i < 5; i++)
		{
			string c = p + "/Card" + (i + 1);
			GameObject card = Button(c, typeof(UIImageButton), typeof(CardPanelCardBtn));
			for (int g = 0; g < 2; g++)
			{
				TweenScale ts = card.AddComponent<TweenScale>();
				ts.tweenGroup = g;
				ts.to = g == 0 ? new Vector3(0, 1, 1) : Vector3.one;
				ts.duration = 0.25f;
				ts.enabled = false;
			}
			UIButtonTween bt = card.AddComponent<UIButtonTween>();
			bt.eventReceiver = card;
			bt.callWhenFinished = "OnAnimationEnd";
			bt.enabled = false;
			CardPanelCardBtn cb = card.GetComponent<CardPanelCardBtn>();
			cb.awardPanel = cp;
			cb.boxCollider = card.GetComponent<BoxCollider>();
			cb.awardImg = Get<UISprite>(c + "/AwardImg").gameObject;
			cb.awardDescLbl = Label(c + "/AwardDescLbl");
			cp.initBtn[i] = cb;
		}
		MiscCloseButton(p + "/CloseBtn", EUIPanel.eUIP_CardPanel);
		return go;
	}

	/// <summary>The records window (UI state eUIS_Record): ten summary labels, the 21 rows of the list
	/// (ScrollPanel, from a prefab) and the button that slides in the mission board.</summary>
	static GameObject RecordPanel(GameObject missionPanel)
	{
		string p = Menu + "/RecordPanel";
		GameObject go = Window(Menu, "RecordPanel", typeof(RecordPanel));
		RecordPanel rp = go.GetComponent<RecordPanel>();
		rp.labelLblList = new UILabel[10];
		for (int i = 0; i < 10; i++) rp.labelLblList[i] = Label(p + "/Summary/Lbl" + i);
		ScrollPanel sp = Get<ScrollPanel>(p + "/List");
		sp.uiGrid = Get<UIGrid>(p + "/List/Grid");
		sp.itemPfbObj = Prefab("RecordRow", typeof(RecordPanelRecord));
		rp.notifyObj = new[] { sp.gameObject };
		Button(p + "/MissionBtn", typeof(RecordPanelMissionBtn)).GetComponent<RecordPanelMissionBtn>().missionPanelObj = missionPanel;
		return go;
	}

	/// <summary>Options: the three checks, HUD layout and sensitivity arrows, inquiry, withdraw, logout.</summary>
	static GameObject OptionPanel()
	{
		string p = Popup + "/OptionPanel";
		GameObject go = PopupPanel("OptionPanel", typeof(OptionPanel));
		OptionCheck(p + "/MusicBtn", EGameOption.eGO_BackMusic);
		OptionCheck(p + "/EffectBtn", EGameOption.eGO_EffectSound);
		OptionCheck(p + "/DirectionKeyBtn", EGameOption.eGO_DirectionKey);
		UISprite hud = Get<UISprite>(p + "/HUDImg");
		UILabel sens = Label(p + "/SensitivityLbl");
		for (int i = 0; i < 2; i++)
		{
			string side = i == 0 ? "Left" : "Right";
			OptionPanelHUDControlBtn hb = Button(p + "/HUD" + side + "Btn", typeof(UIImageButton), typeof(OptionPanelHUDControlBtn)).GetComponent<OptionPanelHUDControlBtn>();
			hb.btnType = i == 0 ? EHUDOptionPanelBtnType.eHOBT_LeftScroll : EHUDOptionPanelBtnType.eHOBT_RightScroll;
			hb.targetImg = hud;
			OptionPanelSensitivityBtn sb = Button(p + "/Sensitivity" + side + "Btn", typeof(UIImageButton), typeof(OptionPanelSensitivityBtn)).GetComponent<OptionPanelSensitivityBtn>();
			sb.btnType = i == 0 ? EOptionPanelSensitivityBtnType.eOSBT_LeftScroll : EOptionPanelSensitivityBtnType.eOSBT_RightScroll;
			sb.targetLbl = sens;
		}
		Button(p + "/InquiryBtn", typeof(OptionPanelInquiryBtn));
		Button(p + "/WithdrawBtn", typeof(OptionPanelWithdrawGameBtn));
		Button(p + "/LogoutBtn", typeof(OptionLogoutBtn));
		MiscCloseButton(p + "/CloseBtn", EUIPanel.eUIP_OptionPanel);
		return go;
	}

	static void OptionCheck(string path, EGameOption option)
	{
		OptionCheckBtn cb = Button(path, typeof(OptionCheckBtn)).GetComponent<OptionCheckBtn>();
		cb.optionName = option;
		cb.checkedImgObj = MiscSprite(path + "/CheckImg", "CheckImg").gameObject;
	}

	/// <summary>Notices: a web view over the panel (the WebViewObject stand-in), destroyed on close.</summary>
	static GameObject NoticePanel()
	{
		string p = Popup + "/NoticePanel";
		GameObject go = PopupPanel("NoticePanel", typeof(NoticePanel));
		NoticePanelWebView wv = Get<NoticePanelWebView>(p + "/WebView");
		go.GetComponent<NoticePanel>().notifyObj = new[] { wv.gameObject };
		NoticePanelCloseBtn cb = Button(p + "/CloseBtn", typeof(NoticePanelCloseBtn)).GetComponent<NoticePanelCloseBtn>();
		cb.panelID = EUIPanel.eUIP_NoticePanel;
		cb.webView = wv;
		return go;
	}

	/// <summary>The terms (platform login): two documents in web views, each with its check; both
	/// checked close it.</summary>
	static GameObject StipulationPanel()
	{
		string p = Popup + "/StipulationPanel";
		GameObject go = PopupPanel("StipulationPanel", typeof(StipulationPanel));
		StipulationPanel sp = go.GetComponent<StipulationPanel>();
		sp.notifyObj = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			string side = i == 0 ? "Left" : "Right";
			StipulationPanelWebView wv = Get<StipulationPanelWebView>(p + "/" + side + "View");
			wv.stipulationPos = i == 0 ? EStipulationPosition.eSP_Left : EStipulationPosition.eSP_Right;
			sp.notifyObj[i] = wv.gameObject;
			GameObject cb = Button(p + "/" + side + "CheckBtn", typeof(UICheckbox), typeof(StipulationPanelCheckBtn));
			cb.GetComponent<UICheckbox>().startsChecked = false;
			cb.GetComponent<StipulationPanelCheckBtn>().stipulationPanel = sp;
		}
		return go;
	}
}
