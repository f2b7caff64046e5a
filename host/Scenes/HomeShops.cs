// HomeScene's shops and currency popups: the character shop (CharShopPanel, its card prefab and the
// CharLevelUpPanel popup), the pet shop (FriendShopPanel, its card prefab and the FriendLevelUpPanel
// popup), the item shop (ItemShopPanel with its ItemBtns, InforPanel, BuyBtns and the GiftBoxPanel),
// the cash, money and coin popups, and the purchase history (TransactionInfoPanel, behind a menu tab).
// Widgets left unwired here are Blank's (a blank child named after the field).
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The home tutorial guide, which the shops' buttons tell of their steps and toasts.</summary>
	static GameObject Guide { get { return Obj(Popup + "/ToturialPanel"); } }

	static void Shops(UIState ui)
	{
		ui.CharLevelUpPanelObj = CharLevelUpPanel();
		ui.CharShopPanelGameObj = CharShopPanel();
		ui.FriendLevelUpPanelObj = FriendLevelUpPanel();
		ui.FriendShopPanelGameObj = FriendShopPanel();
		ui.ItemShopPanelGameObj = ItemShopPanel();
		ui.CashPurchasePanelGameObj = CashPurchasePanel();
		ui.MoneyPurchasePanelGameObj = MoneyPurchasePanel();
		ui.CoinPurchasePanelGameObj = CoinPurchasePanel();
		ui.TranDepoPanelGameObject = TransactionInfoPanel();
		Tab(Normal + "/MenuButtonPanel/TranBtn", EUIState.eUIS_tranDepoPanel, Obj(Normal + "/MenuButtonPanel"));
		GameObject[] pets = LobbyPets();
		for (int i = 0; i < 2; i++)
		{
			Get<StatePanelFriendBtn>(MyStatePanelPath + "/FriendBtn" + i).friendObjList = (GameObject[])pets.Clone();
			Get<StatePanelSelectBtn>(MyStatePanelPath + "/FriendBtn" + i + "/SelectBtn").tutorial = Guide;
		}
		Get<StatePanelCharSelectBtn>(MyStatePanelPath + "/CharBtn/SelectBtn").tutorial = Guide;
		Get<AddCash>(Normal + "/MenuButtonPanel/CashBtn").tutorial = Guide;
	}

	// ------------------------------------------------------------------ characters
	/// <summary>The character cards, one per character, built by CharShopPanelItemList after login.</summary>
	static GameObject CharShopPanel()
	{
		string p = UIState.CharShopPanelName;
		GameObject go = Window(Menu, "CharShopPanel", typeof(CharShopPanel));
		CharShopPanelItemList list = Get<CharShopPanelItemList>(p + "/ItemList");
		list.uiGrid = Get<UIGrid>(p + "/ItemList/Grid");
		list.statePanelCharBtn = Get<StatePanelCharBtn>(MyStatePanelPath + "/CharBtn");
		list.charShopPanel = go.GetComponent<CharShopPanel>();
		list.itemPfbObj = CharItemPrefab();
		return go;
	}

	const string MyStatePanelPath = Normal + "/MyStatePanel";

	/// <summary>A card: tapped, it opens the level-up popup; before purchase its buy button, after it the
	/// upgrade, select (equip) and favourite buttons.</summary>
	static GameObject CharItemPrefab()
	{
		GameObject card = Prefab("CharItem", typeof(BoxCollider), typeof(CharItemBtn));
		CharItemBtn cb = card.GetComponent<CharItemBtn>();
		cb.beforePurchaseStateObj = Child(card, "BeforePurchase");
		GameObject buy = Child(cb.beforePurchaseStateObj, "BuyBtn", typeof(BoxCollider), typeof(CharBuyBtn));
		buy.GetComponent<CharBuyBtn>().charItemBtn = cb;
		cb.buyBtnNameLbl = Child(buy, "NameLbl", typeof(UILabel)).GetComponent<UILabel>();
		cb.beforeAbilityGage = Cage<CharShopPanelAbilityCage>(cb.beforePurchaseStateObj);
		cb.purchaseStateObj = Child(card, "Purchased");
		cb.abilityGage = Cage<CharShopPanelAbilityCage>(cb.purchaseStateObj);
		Child(cb.purchaseStateObj, "UpgradeBtn", typeof(BoxCollider), typeof(CharShopPanelUpgradeBtn)).GetComponent<CharShopPanelUpgradeBtn>().charItemBtn = cb;
		cb.selectBtnObj = Child(cb.purchaseStateObj, "SelectBtn", typeof(BoxCollider), typeof(CharShopPanelSelectBtn));
		cb.selectBtnObj.GetComponent<CharShopPanelSelectBtn>().targetObj = card;
		cb.selectedBtnObj = Child(cb.purchaseStateObj, "SelectedBtn", typeof(UISprite));
		cb.selectedBtnObj.GetComponent<UISprite>().spriteName = "SelectedBtn";
		// the checkbox starts first (checked, it tells OnCheckBtn), then the button marks every character
		GameObject pref = Child(cb.purchaseStateObj, "PreferenceBtn", typeof(BoxCollider), typeof(UICheckbox), typeof(CharShopPreferenceBtn));
		pref.GetComponent<UICheckbox>().functionName = "OnCheckBtn";
		pref.GetComponent<CharShopPreferenceBtn>().charItemBtn = cb;
		return card;
	}

	/// <summary>One character's popup: buy it (cash or money), raise its weapon level, reroll or raise
	/// its bonus ability.</summary>
	static GameObject CharLevelUpPanel()
	{
		string p = Popup + "/CharLevelUpPanel";
		GameObject go = PopupPanel("CharLevelUpPanel", typeof(CharLevelUpPanel));
		CharLevelUpPanel cp = go.GetComponent<CharLevelUpPanel>();
		cp.curAbilityGage = Cage<CharShopPanelAbilityCage>(go, "CurAbilityGage");
		cp.purchaseState = Obj(p + "/PurchaseState");
		cp.cashBuyBtnObj = CharBuyButton(p + "/PurchaseState/CashBuyBtn", ECharLevelUpBuyBtnType.eCLUB_Cash, cp);
		cp.moneyBuyBtnObj = CharBuyButton(p + "/PurchaseState/MoneyBuyBtn", ECharLevelUpBuyBtnType.eCLUB_Money, cp);
		cp.cashBuyPriceLbl = Label(p + "/PurchaseState/CashBuyBtn/PriceLbl");
		cp.moneyBuyPriceLbl = Label(p + "/PurchaseState/MoneyBuyBtn/PriceLbl");
		cp.afterState = Obj(p + "/AfterState");
		cp.afterAbilityGage = Cage<CharShopPanelAbilityCage>(cp.afterState, "AfterAbilityGage");
		GameObject up = Button(p + "/AfterState/LevelUpBtn", typeof(UIImageButton), typeof(CharLevelUpPanelLevelUpBtn));
		cp.levelUpBtn = up.GetComponent<UIImageButton>();
		up.GetComponent<CharLevelUpPanelLevelUpBtn>().charLevelUpPanel = cp;
		up.GetComponent<CharLevelUpPanelLevelUpBtn>().toturial = Guide;
		cp.priceLbl = Label(p + "/AfterState/LevelUpBtn/PriceLbl");
		Button(p + "/AfterState/MoneyBtn", typeof(CharLevelUpPanelMoneyBtn)).GetComponent<CharLevelUpPanelMoneyBtn>().charLevelUpPanel = cp;
		Button(p + "/AfterState/CashBtn", typeof(CharLevelUpPanelCashBtn)).GetComponent<CharLevelUpPanelCashBtn>().charLevelUpPanel = cp;
		cp.levelUpEffectObj = Obj(p + "/LevelUpEffect");
		ShopCloseButton(p + "/CloseBtn", EUIPanel.eUIP_CharLevelUpPanel);
		return go;
	}

	static void ShopCloseButton(string path, EUIPanel panel)
	{
		ClosePopupBtn b = Button(path, typeof(ClosePopupBtn)).GetComponent<ClosePopupBtn>();
		b.panelID = panel;
		b.tutorial = Guide;
	}

	static GameObject CharBuyButton(string path, ECharLevelUpBuyBtnType type, CharLevelUpPanel panel)
	{
		CharLevelUpBuyBtn b = Button(path, typeof(CharLevelUpBuyBtn)).GetComponent<CharLevelUpBuyBtn>();
		b.btnType = type;
		b.charLevelUpPanel = panel;
		return b.gameObject;
	}

	// ------------------------------------------------------------------ pets
	/// <summary>The pet cards, one per pet, built by FriendShopPanelItemList after login.</summary>
	static GameObject FriendShopPanel()
	{
		string p = UIState.FriendShopPanelName;
		GameObject go = Window(Menu, "FriendShopPanel", typeof(FriendShopPanel));
		FriendShopPanelItemList list = Get<FriendShopPanelItemList>(p + "/ItemList");
		list.uiGrid = Get<UIGrid>(p + "/ItemList/Grid");
		list.itemPfbObj = FriendItemPrefab();
		return go;
	}

	/// <summary>A pet card: tapped, it opens the level-up popup; before purchase its buy button, after it
	/// the upgrade button and the select button that equips it into the chosen slot (or takes it out).</summary>
	static GameObject FriendItemPrefab()
	{
		GameObject card = Prefab("FriendItem", typeof(BoxCollider), typeof(FriendShopPanelItemBtn));
		FriendShopPanelItemBtn fb = card.GetComponent<FriendShopPanelItemBtn>();
		fb.beforePurchaseStateObj = Child(card, "BeforePurchase");
		GameObject buy = Child(fb.beforePurchaseStateObj, "BuyBtn", typeof(BoxCollider), typeof(FriendShopBuyBtn));
		buy.GetComponent<FriendShopBuyBtn>().friendShopPanelItemBtn = fb;
		fb.buyBtnNameLbl = Child(buy, "NameLbl", typeof(UILabel)).GetComponent<UILabel>();
		fb.beforeAbilityGage = Cage<FriendShopPanelAbilityCage>(fb.beforePurchaseStateObj);
		fb.purchaseStateObj = Child(card, "Purchased");
		fb.abilityGage = Cage<FriendShopPanelAbilityCage>(fb.purchaseStateObj);
		Child(fb.purchaseStateObj, "UpgradeBtn", typeof(BoxCollider), typeof(FriendShopPanelUpgradeBtn)).GetComponent<FriendShopPanelUpgradeBtn>().friendShopPanelItemBtn = fb;
		GameObject sel = Child(fb.purchaseStateObj, "SelectBtn", typeof(BoxCollider), typeof(UILabel), typeof(FriendShopPanelSelectBtn));
		sel.GetComponent<FriendShopPanelSelectBtn>().friendShopPanelItemBtn = fb;
		fb.selectBtnLbl = sel.GetComponent<UILabel>();
		fb.selectBtnObj = Child(sel, "Select", typeof(UISprite));
		fb.selectBtnObj.GetComponent<UISprite>().spriteName = "SelectBtn";
		fb.selectedBtnObj = Child(sel, "Selected", typeof(UISprite));
		fb.selectedBtnObj.GetComponent<UISprite>().spriteName = "SelectedBtn";
		return card;
	}

	/// <summary>One pet's popup: buy it (cash or money), raise its level, reroll its bonus ability (money)
	/// or raise it (cash).</summary>
	static GameObject FriendLevelUpPanel()
	{
		string p = Popup + "/FriendLevelUpPanel";
		GameObject go = PopupPanel("FriendLevelUpPanel", typeof(FriendLevelUpPanel));
		FriendLevelUpPanel fp = go.GetComponent<FriendLevelUpPanel>();
		fp.curAbilityGage = Cage<FriendShopPanelAbilityCage>(go, "CurAbilityGage");
		fp.purchaseState = Obj(p + "/PurchaseState");
		fp.cashBuyBtnObj = FriendBuyButton(p + "/PurchaseState/CashBuyBtn", EFriendLevelUpBuyBtnType.eFLUB_Cash, fp);
		fp.moneyBuyBtnObj = FriendBuyButton(p + "/PurchaseState/MoneyBuyBtn", EFriendLevelUpBuyBtnType.eFLUB_Money, fp);
		fp.cashBuyPriceLbl = Label(p + "/PurchaseState/CashBuyBtn/PriceLbl");
		fp.moneyBuyPriceLbl = Label(p + "/PurchaseState/MoneyBuyBtn/PriceLbl");
		fp.afterState = Obj(p + "/AfterState");
		fp.afterAbilityGage = Cage<FriendShopPanelAbilityCage>(fp.afterState, "AfterAbilityGage");
		GameObject up = Button(p + "/AfterState/LevelUpBtn", typeof(UIImageButton), typeof(FriendLevelUpPanelLevelUpBtn));
		fp.levelUpBtn = up.GetComponent<UIImageButton>();
		up.GetComponent<FriendLevelUpPanelLevelUpBtn>().friendLevelUpPanel = fp;
		fp.priceLbl = Label(p + "/AfterState/LevelUpBtn/PriceLbl");
		GameObject money = Button(p + "/AfterState/MoneyBtn", typeof(UIImageButton), typeof(FriendLevelUpPanelMoneyBtn));
		fp.moneyBtn = money.GetComponent<UIImageButton>();
		money.GetComponent<FriendLevelUpPanelMoneyBtn>().friendLevelUpPanel = fp;
		money.GetComponent<FriendLevelUpPanelMoneyBtn>().tutorial = Guide;
		fp.moneyBtnPriceLbl = Label(p + "/AfterState/MoneyBtn/PriceLbl");
		GameObject cash = Button(p + "/AfterState/CashBtn", typeof(UIImageButton), typeof(FriendLevelUpPanelCashBtn));
		fp.cashBtn = cash.GetComponent<UIImageButton>();
		cash.GetComponent<FriendLevelUpPanelCashBtn>().friendLevelUpPanel = fp;
		fp.cashBtnPriceLbl = Label(p + "/AfterState/CashBtn/PriceLbl");
		fp.bonusAbilityDescLbl = Label(p + "/AfterState/BonusAbilityDescLbl");
		// the pet cards, told UpdateBonusAbility when the ability changes
		fp.grid = Obj(UIState.FriendShopPanelName + "/ItemList/Grid");
		fp.levelUpEffectObj = Obj(p + "/LevelUpEffect");
		ShopCloseButton(p + "/CloseBtn", EUIPanel.eUIP_FriendLevelUpPanel);
		return go;
	}

	/// <summary>The pet models that the state panel's two slots show (lobby mode: idle only), in the shop's
	/// order; a level's parts go on the Dummy_* bones.</summary>
	static GameObject[] LobbyPets()
	{
		Type[] kinds = { typeof(FriendRush), typeof(FriendShot), typeof(FriendDef), typeof(FriendSub) };
		int[] types = { 0x10001, 0x10002, 0x10003, 0x10004, 0x10005, 0x10006, 0x10007, 0x10008, 0x10009, 0x10010, 0x10011, 0x10012 };
		GameObject[] pets = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			Type kind = kinds[i / 3];
			GameObject go = Prefab("LobbyPet" + types[i].ToString("X"), kind);
			Component c = go.GetComponent(kind);
			GameObject model = Child(go, "Model", typeof(Animation));
			model.GetComponent<Animation>().AddClip(new AnimationClip { name = "idle", length = 1 }, "idle");
			foreach (string bone in new[] { "Dummy_head", "Dummy_hand_L", "Dummy_hand_R", "Dummy_clavicle_L", "Dummy_clavicle_R" }) Child(model, bone);
			kind.GetField("FriendType").SetValue(c, (eFriendType)types[i]);
			kind.GetField("isLobby").SetValue(c, true);
			kind.GetField("model").SetValue(c, model.transform);
			kind.GetField("gaugePanel").SetValue(c, Child(go, "Gauge"));
			if (kind.GetField("spawnPoint") != null) kind.GetField("spawnPoint").SetValue(c, Child(go, "SpawnPoint").transform);
			pets[i] = go;
		}
		return pets;
	}

	static GameObject FriendBuyButton(string path, EFriendLevelUpBuyBtnType type, FriendLevelUpPanel panel)
	{
		FriendLevelUpPanelBuyBtn b = Button(path, typeof(FriendLevelUpPanelBuyBtn)).GetComponent<FriendLevelUpPanelBuyBtn>();
		b.btnType = type;
		b.friendLevelUpPanel = panel;
		b.tutorial = Guide;
		return b.gameObject;
	}

	/// <summary>An ability gauge box (AbilityGage under PARENT, or NAME): two UIGageBars, each with its
	/// title label and its value label.</summary>
	static T Cage<T>(GameObject parent, string name = "AbilityGage") where T : Component
	{
		GameObject cage = Child(parent, name, typeof(T));
		for (int i = 0; i < 2; i++)
		{
			GameObject bar = Child(cage, "Gage" + i, typeof(UILabel), typeof(UIGageBar));
			bar.GetComponent<UIGageBar>().valueLbl = Child(bar, "ValueLbl", typeof(UILabel)).GetComponent<UILabel>();
		}
		return cage.GetComponent<T>();
	}

	// ------------------------------------------------------------------ items
	/// <summary>The item shop: the weapon button (the equipped character's weapon), the items 11..18
	/// (18 the gift box), the cash/money/coin buttons; InforPanel with the buy button and the box's two
	/// open buttons.</summary>
	static GameObject ItemShopPanel()
	{
		string p = UIState.ItemShopPanelName;
		GameObject go = Panel(Menu, "ItemShopPanel", EUIPanel.eUIP_ItemShop, typeof(ItemShopPanel));
		ItemShopPanel sp = go.GetComponent<ItemShopPanel>();
		sp.audioClip = new[] { new AudioClip(), new AudioClip() };	// [0] level up, [1] item
		sp.effectLevelUpObj = Obj(p + "/EffectLevelUp");
		InforPanel info = Get<InforPanel>(p + "/InforPanel");
		sp.inforPanel = info;
		GiftBoxPanel gift = GiftBoxPanel();
		info.buyBtnObj = ItemBuyButton(p + "/InforPanel/BuyBtn", info, gift);
		info.GiftBtnObj = Obj(p + "/InforPanel/GiftBtns");
		ItemBuyButton(p + "/InforPanel/GiftBtns/GoldOpen", info, gift);
		ItemBuyButton(p + "/InforPanel/GiftBtns/DiaOpen", info, gift);
		GameObject items = Obj(p + "/Items");
		ItemButton(p + "/Items/WeaponBtn", 0, EItemShopBtnType.eISB_Weapon, items);
		for (int i = 11; i <= 18; i++) ItemButton(p + "/Items/ItemBtn" + i, i, EItemShopBtnType.eISB_Item, items);
		ItemButton(p + "/Items/CashBtn", 19, EItemShopBtnType.eISB_OpenPopup, items).openPanelID = EUIPanel.eUIP_CashPurchase;
		ItemButton(p + "/Items/MoneyBtn", 20, EItemShopBtnType.eISB_OpenPopup, items).openPanelID = EUIPanel.eUIP_MoneyPurchase;
		ItemButton(p + "/Items/CoinBtn", 21, EItemShopBtnType.eISB_OpenPopup, items).openPanelID = EUIPanel.eUIP_CoinPurchase;
		return go;
	}

	static GameObject ItemBuyButton(string path, InforPanel info, GiftBoxPanel gift)
	{
		BuyBtn b = Button(path, typeof(BuyBtn)).GetComponent<BuyBtn>();
		b.inforPanel = info;
		b.inforPanelObj = info.gameObject;
		b.GiftPanel = gift;
		b.toturial = Guide;
		return b.gameObject;
	}

	/// <summary>An ItemBtn: a radio checkbox of the shop's buttons (Select ticks it).</summary>
	static ItemBtn ItemButton(string path, int index, EItemShopBtnType type, GameObject group)
	{
		GameObject go = Button(path, typeof(UICheckbox), typeof(ItemBtn));
		UICheckbox cb = go.GetComponent<UICheckbox>();
		cb.radioButtonRoot = group.transform;
		cb.startsChecked = false;
		ItemBtn b = go.GetComponent<ItemBtn>();
		b.shopItemIndex = index;
		b.itemShopBtnType = type;
		b.toturial = Guide;
		return b;
	}

	/// <summary>The box's prize window: three prizes; waits out of view until BuyBtn plays it in, and its
	/// close button puts it back there.</summary>
	static GiftBoxPanel GiftBoxPanel()
	{
		string p = Popup + "/GiftBoxPanel";
		GiftBoxPanel gp = Get<GiftBoxPanel>(p);
		gp.GiftSprite = new UISprite[3];
		gp.GiftLabel = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			gp.GiftSprite[i] = Get<UISprite>(p + "/Gift" + i);
			gp.GiftLabel[i] = Label(p + "/Gift" + i + "/CountLbl");
		}
		gp.spriteNameArray = new[] { "ItemIcon02", "ItemIcon03", "ItemIcon04", "ItemIcon05", "ItemIcon06", "ItemIcon07", "ItemIcon08" };
		gp.GiftPos = gp.gameObject.AddComponent<TweenPosition>();
		gp.GiftPos.from = new Vector3(-2000, 5000, -120);	// where ClosePanel puts it
		gp.GiftPos.to = new Vector3(0, 0, -120);
		gp.GiftPos.enabled = false;
		gp.transform.localPosition = gp.GiftPos.from;
		gp.GiftScale = gp.gameObject.AddComponent<TweenScale>();
		gp.GiftScale.from = new Vector3(0.1f, 0.1f, 1);
		gp.GiftScale.enabled = false;
		UIButtonMessage close = Button(p + "/CloseBtn", typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
		close.target = gp.gameObject;
		close.functionName = "ClosePanel";
		return gp;
	}

	// ------------------------------------------------------------------ currency
	/// <summary>Cash for real money: each button asks the billing glue ("Talkingdata").</summary>
	static GameObject CashPurchasePanel()
	{
		GameObject go = PopupPanel("CashPurchasePanel", typeof(CashPurchasePanel));
		for (int i = 0; i < 4; i++)
		{
			CashPurchasePanelBuyBtn b = Button(UIState.CashPurchasePanelName + "/BuyBtn" + i, typeof(CashPurchasePanelBuyBtn)).GetComponent<CashPurchasePanelBuyBtn>();
			b.priceIndex = i;
			b.tutorial = Guide;
		}
		Button(UIState.CashPurchasePanelName + "/CloseBtn", typeof(CashPurchasePanelCloseBtn));
		return go;
	}

	/// <summary>Money for cash.</summary>
	static GameObject MoneyPurchasePanel()
	{
		GameObject go = PopupPanel("MoneyPurchasePanel", typeof(MoneyPurchasePanel));
		for (int i = 0; i < 5; i++)
			Button(UIState.MoneyPurchasePanelName + "/BuyBtn" + i, typeof(MoneyPurchasePanelBuyBtn)).GetComponent<MoneyPurchasePanelBuyBtn>().priceIndex = i;
		Button(UIState.MoneyPurchasePanelName + "/CloseBtn", typeof(MoneyPurchasePanelCloseBtn));
		return go;
	}

	/// <summary>Coins for cash.</summary>
	static GameObject CoinPurchasePanel()
	{
		GameObject go = PopupPanel("CoinPurchasePanel", typeof(CoinPurchasePanel));
		for (int i = 0; i < 5; i++)
			Button(UIState.CoinPurchasePanelName + "/BuyBtn" + i, typeof(CoinPurchasePanelBuyBtn)).GetComponent<CoinPurchasePanelBuyBtn>().priceIndex = i;
		Button(UIState.CoinPurchasePanelName + "/CloseBtn", typeof(CoinPurchasePanelCloseBtn));
		return go;
	}

	// ------------------------------------------------------------------ purchase history
	/// <summary>The purchase history (offline, the log TransactionInfo keeps in PlayerPrefs), one row a
	/// purchase from a prefab.</summary>
	static GameObject TransactionInfoPanel()
	{
		string p = Menu + "/TransactionInfoPanel";
		GameObject go = Panel(Menu, "TransactionInfoPanel", EUIPanel.eUIP_TranDepoPanel, typeof(TransactionInfoPanel));
		TransactionInfoPanel tp = go.GetComponent<TransactionInfoPanel>();
		tp.msgBtnObj = Obj(p + "/MsgBtn");
		tp.inviteFriendBtnObj = Obj(p + "/InviteFriendBtn");
		SubTransactionInfoPanel sub = Get<SubTransactionInfoPanel>(p + "/TranList");
		tp.childPanel = new[] { sub.gameObject };
		sub.msgListObj = Obj(p + "/TranList/List");
		UIGrid grid = Get<UIGrid>(p + "/TranList/List/Grid");
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 80;
		sub.gridObj = grid.gameObject;
		sub.msgItemPfb = Prefab("TranItem", typeof(TransactionInfoPanelMsgItem));
		return go;
	}
}
