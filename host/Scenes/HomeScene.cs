// "HomeScene": the login sequence (HomeSceneMain), the UI state machine (UIControl/UIState) and its
// panels at the paths of UIState.cs (Anchor/NormalWindows, Anchor/MenuWindows, Anchor/Popup), one
// method per panel. The panels no method builds are blank placeholders (BlankPanels), so opening them
// shows nothing.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	const string Normal = "Anchor/NormalWindows", Menu = "Anchor/MenuWindows", Popup = "Anchor/Popup";

	static void HomeScene()
	{
		UIState ui = Get<UIState>("UIState");
		Get<UIControl>("UIControl").UIStateObj = ui.gameObject;
		HomeSceneMain main = Get<HomeSceneMain>("HomeSceneMain");
		Obj("HomeSceneMain", typeof(QuitApplication));

		ui.TitlePanelObj = TitlePanel(main);
		ui.MenuButtonPanelObj = MenuButtonPanel();
		ui.MyStatePanelGameObj = MyStatePanel();
		ui.RankPanelGameObj = RankPanel();
		ui.missionPanelObj = MissionPanel();
		ui.inforMsgPanelGameObj = InforMsgPanel();
		ui.popupBackPanelObj = Obj(Popup + "/PopupBackPanel", typeof(UISprite));
		ui.popupBackPanelObj.transform.localPosition = new Vector3(0, 0, 250);
		DailyGiftPanel();
		HomeRun(ui);
		Misc(ui);
		Shops(ui);
		HomeSocial(ui);
		BlankPanels(ui);
		HomeTutorial(ui);

		main.initializeMsgPanel = Get<InitializeMsgPanel>(Normal + "/InitializeMsgPanel");
		main.initializeMsgPanel.msgLabel = Label(Normal + "/InitializeMsgPanel/MsgLbl", "", true);
		main.uiBackImg = Obj(Normal + "/BackImg", typeof(UISprite));
	}

	/// <summary>The title: its UpPanel drops in and tells TitlePanel OnUpPanelAnimationEnd, which makes
	/// the login wait for a tap (TouchWait); a tap on TitleImg goes on and slides in the mission board.</summary>
	static GameObject TitlePanel(HomeSceneMain main)
	{
		GameObject go = Panel(Normal, "TitlePanel", EUIPanel.eUIP_Title, typeof(TitlePanel));
		TitlePanel tp = go.GetComponent<TitlePanel>();
		main.titlePanel = tp;
		// On the device the drop-in runs on real time and ends during the loading frames, before the
		// login reaches the game server step; this short tween keeps that order.
		GameObject up = Obj(Normal + "/TitlePanel/UpPanel");
		Tween(up, go, "OnUpPanelAnimationEnd", 0.15f);
		tp.animationObj = new[] { up };
		GameObject img = Button(Normal + "/TitlePanel/UpPanel/TitleImg", typeof(UISprite), typeof(TitlePanelTitleImg));
		img.GetComponent<UISprite>().spriteName = "TitleImg";
		TitlePanelTitleImg ti = img.GetComponent<TitlePanelTitleImg>();
		ti.missionPanel = Get<MissionPanel>(Menu + "/MissionPanel");
		ti.PrestentPanel = Obj(Popup + "/PresentPanel");
		UIButtonTween open = img.AddComponent<UIButtonTween>();
		open.tweenTarget = ti.missionPanel.gameObject;
		open.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		open.eventReceiver = open.tweenTarget;
		open.callWhenFinished = "OnAnimationEnd";
		tp.loginBtn = Button(Normal + "/TitlePanel/LoginBtn", typeof(LoginBtn)).GetComponent<LoginBtn>();
		tp.networkBtnObj = Button(Normal + "/TitlePanel/NetworkBtn", typeof(NetworkBtn));
		tp.guestLoginBtnObj = Button(Normal + "/TitlePanel/GuestLoginBtn", typeof(GuestLoginBtn));
		return go;
	}

	/// <summary>The menu bar: the screen tabs, cash/money/coin (with the refill timer) and level.</summary>
	static GameObject MenuButtonPanel()
	{
		string p = Normal + "/MenuButtonPanel";
		GameObject go = Panel(Normal, "MenuButtonPanel", EUIPanel.eUIP_MenuButton);
		Tab(p + "/RankBtn", EUIState.eUIS_Rank, go);
		Tab(p + "/ItemShopBtn", EUIState.eUIS_ItemShop, go);
		Tab(p + "/CharShopBtn", EUIState.eUIS_CharShop, go);
		Tab(p + "/FriendShopBtn", EUIState.eUIS_FriendShop, go);
		Obj(p + "/CashLbl", typeof(UILabel), typeof(UpdateCashLbl));
		Button(p + "/CashBtn", typeof(AddCash));
		Obj(p + "/MoneyLbl", typeof(UILabel), typeof(UpdateMoneyLbl));
		Button(p + "/MoneyBtn", typeof(AddMoney));
		Obj(p + "/CoinLbl", typeof(UILabel), typeof(UpdateCoinLbl));
		Get<MenuButtonPanelCoinLbl>(p + "/CoinLbl").timeLbl = Label(p + "/CoinLbl/TimeLbl");
		Button(p + "/CoinBtn", typeof(AddCoin));
		MenuButtonPanelLevelLbl lv = Get<MenuButtonPanelLevelLbl>(p + "/Level");
		lv.levelLbl = Label(p + "/Level/LevelLbl");
		lv.expLbl = Label(p + "/Level/ExpLbl");
		lv.expGageSpr = Get<UIFilledSprite>(p + "/Level/ExpGage");
		lv.expGageSpr.spriteName = "ExpGage";
		return go;
	}

	static void Tab(string path, EUIState state, GameObject group)
	{
		GameObject go = Button(path, typeof(UICheckbox), typeof(MenuRadioBtn));
		go.GetComponent<MenuRadioBtn>().state = state;
		UICheckbox cb = go.GetComponent<UICheckbox>();
		cb.radioButtonRoot = group.transform;
		cb.startsChecked = state == EUIState.eUIS_Rank;
	}

	/// <summary>My state: the character, the two companion slots and the item buttons (shown in the
	/// item shop), each with its select button and count label.</summary>
	static GameObject MyStatePanel()
	{
		string p = Normal + "/MyStatePanel";
		GameObject go = Panel(Normal, "MyStatePanel", EUIPanel.eUIP_MyState, typeof(MyStatePanel));
		StatePanelCharBtn ch = Button(p + "/CharBtn", typeof(StatePanelCharBtn)).GetComponent<StatePanelCharBtn>();
		ch.charObj = new GameObject[5];
		for (int i = 0; i < 5; i++) ch.charObj[i] = Obj(p + "/CharBtn/Char" + (i + 1));
		ch.selectBtn = Button(p + "/CharBtn/SelectBtn", typeof(StatePanelCharSelectBtn));
		ch.selectBtn.GetComponent<StatePanelCharSelectBtn>().openPanelObj = Obj(UIState.CharShopPanelName);
		GameObject[] friends = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			string f = p + "/FriendBtn" + i;
			friends[i] = Button(f, typeof(StatePanelFriendBtn));
			SlideIn(friends[i]);
			StatePanelFriendBtn fb = friends[i].GetComponent<StatePanelFriendBtn>();
			fb.equipIndex = i;
			fb.openPanelObj = Obj(UIState.FriendShopPanelName);
			fb.equipedfriendObj = Obj(f + "/Friend");
			fb.arrowIconObj = Obj(f + "/ArrowIcon", typeof(UISprite));
			StatePanelSelectBtn sb = Button(f + "/SelectBtn", typeof(StatePanelSelectBtn)).GetComponent<StatePanelSelectBtn>();
			sb.statePanelFriendBtn = fb;
			sb.openPanelObj = fb.openPanelObj;
		}
		// ItemBtn2..9 hold the shop items 11..18 (the saved ItemCnt11..18); PacketProcess finds ItemBtn9/CountLbl.
		GameObject[] items = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			string b = p + "/ItemBtn" + (i + 2);
			items[i] = Button(b, typeof(StatePanelItemBtn));
			SlideIn(items[i]);
			StatePanelItemBtn ib = items[i].GetComponent<StatePanelItemBtn>();
			ib.shopItemIndex = 11 + i;
			ib.showPanelObject = Obj(UIState.ItemShopPanelName);
			ib.exclamationImgObj = Obj(b + "/Exclamation", typeof(UISprite));
			ib.exclamationImgObj.GetComponent<UISprite>().spriteName = "Exclamation";
			ib.statePanelItemBtnCountLbl = Get<StatePanelItemBtnCountLbl>(b + "/CountLbl");
			Label(b + "/CountLbl", "", true);
		}
		MyStatePanel ms = go.GetComponent<MyStatePanel>();
		ms.friendBtnObjList = friends;
		ms.notifyMsgToChildrenObj = friends;
		ms.itemBtnObjList = items;
		return go;
	}

	/// <summary>A button that MyStatePanel slides in and out (each play turns back): out of view below
	/// at first.</summary>
	static void SlideIn(GameObject go)
	{
		Tween(go, null, null).playDirection = AnimationOrTween.Direction.Toggle;
		TweenPosition tp = go.GetComponent<TweenPosition>();
		tp.from = new Vector3(0, -400, 0);
		go.transform.localPosition = tp.from;
	}

	/// <summary>The friends' ranking (offline: the player's row only); rows come from a prefab.</summary>
	static GameObject RankPanel()
	{
		string p = Menu + "/RankPanel";
		GameObject go = Panel(Menu, "RankPanel", EUIPanel.eUIP_Rank, typeof(RankPanel), typeof(AudioSource));
		RankPanel rp = go.GetComponent<RankPanel>();
		rp.audioSource = go.GetComponent<AudioSource>();
		rp.rankListObj = Obj(p + "/RankList", typeof(UIDraggablePanel));
		rp.uiGrid = Get<UIGrid>(p + "/RankList/Grid");
		rp.listMsgLbl = Label(p + "/ListMsgLbl");
		rp.rankResetTimeLbl = Label(p + "/RankResetTimeLbl");
		GameObject bar = Prefab("RankBar", typeof(RankPanelRankBar));
		Child(bar, "BlockBtn", typeof(BoxCollider), typeof(RankPanelBlockBtn));
		bar.GetComponent<RankPanelRankBar>().blockBtn = bar.transform.Find("BlockBtn").GetComponent<RankPanelBlockBtn>();
		rp.rankItemPfbObj = bar;
		return go;
	}

	/// <summary>The mission board: hidden until the title tap (or the record panel's button) slides it in;
	/// a tap on it slides it out. Its rows come from a prefab.</summary>
	static GameObject MissionPanel()
	{
		string p = Menu + "/MissionPanel";
		GameObject go = Obj(p, typeof(MissionPanel), typeof(UIPanel), typeof(BoxCollider));
		Tween(go, go, "OnAnimationEnd");
		go.SetActive(false);
		MissionPanel mp = go.GetComponent<MissionPanel>();
		mp.uiPanel = go.GetComponent<UIPanel>();
		mp.uiSpringPanel = Get<SpringPanel>(p + "/List");
		mp.uiGrid = Get<UIGrid>(p + "/List/Grid");
		GameObject bar = Prefab("MissionBar", typeof(MissionPanelMissionBar));
		GameObject btn = Child(bar, "DetailBtn", typeof(BoxCollider), typeof(UIImageButton), typeof(MissionPanelDetailBtn));
		MissionPanelMissionBar mb = bar.GetComponent<MissionPanelMissionBar>();
		mb.detailBtn = btn.GetComponent<MissionPanelDetailBtn>();
		mb.detailBtn.missionBar = mb;
		mp.itemPfbObj = bar;
		return go;
	}

	/// <summary>The shared message popup (yes/no/ok): Yes and Ok send OnOk, No sends OnNo.</summary>
	static GameObject InforMsgPanel()
	{
		string p = Popup + "/InforMsgPanel";
		GameObject go = PopupPanel("InforMsgPanel", typeof(InforMsgPanel));
		InforMsgPanel ip = go.GetComponent<InforMsgPanel>();
		ip.inforMsgObj = Label(p + "/MsgLbl").gameObject;
		ip.yesBtnObj = MsgButton(p + "/YesBtn", EPopupDlgBtnValue.ePBV_Yes, go);
		ip.noBtnObj = MsgButton(p + "/NoBtn", EPopupDlgBtnValue.ePBV_No, go);
		ip.okBtnObj = MsgButton(p + "/OkBtn", EPopupDlgBtnValue.ePBV_Ok, go);
		return go;
	}

	static GameObject MsgButton(string path, EPopupDlgBtnValue value, GameObject panel)
	{
		InforMsgPanelBtn b = Button(path, typeof(InforMsgPanelBtn)).GetComponent<InforMsgPanelBtn>();
		b.btnType = value;
		b.parentGameObj = panel;
		Label(path + "/Label");
		return b.gameObject;
	}

	/// <summary>The panels no method builds: a blank object for each UIState panel field still unset, at
	/// UIState's path for it where it names one (e.g. CharShopPanelName), else under Anchor/Popup.</summary>
	static void BlankPanels(UIState ui)
	{
		foreach (FieldInfo f in typeof(UIState).GetFields())
		{
			if (f.FieldType != typeof(GameObject) || f.GetValue(ui) != null || f.Name == "toturial") continue;
			string name = f.Name;
			foreach (string end in new[] { "GameObject", "GameObj", "Obj" })
				if (name.EndsWith(end)) { name = name.Substring(0, name.Length - end.Length); break; }
			name = char.ToUpperInvariant(name[0]) + name.Substring(1);
			FieldInfo known = typeof(UIState).GetField(name + "Name");
			f.SetValue(ui, Obj(known != null ? (string)known.GetValue(null) : Popup + "/" + name));
		}
	}

	/// <summary>The daily gift window, found by name by HomeSceneMain; hidden until a gift is shown.</summary>
	static void DailyGiftPanel()
	{
		GameObject go = Obj(Popup + "/DailyGiftPanel", typeof(DailyGiftPanel));
		DailyGiftPanel dp = go.GetComponent<DailyGiftPanel>();
		dp.js = go;
		dp.WordLabel = Label(Popup + "/DailyGiftPanel/WordLbl");
		go.SetActive(false);
	}
}
