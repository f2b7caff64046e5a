/*
 * Drives one friend cell in the friend shop grid. It fills labels, gauges and price from shop and
 * script data for its shopItemIndex, and keeps its equip and selection badges in sync with the
 * friend inventory. One static selectedShopItemIndex is shared by all cells, so Click on any cell
 * deselects the others on their next Update. Update, once past its network and timing gates,
 * compares the inventory's equip flag with a local copy and, when a friend becomes equipped, asks
 * the owning FriendShopPanelItemList to move equipped cells to the front. Awake creates the two
 * InvenItemInfo buffers that Update writes into.
 */
using UnityEngine;

[System.Serializable]
public class FriendShopPanelItemBtn : MonoBehaviour
{
	public int shopItemIndex;
	public UISprite	friendImg;
	public bool selected;
	public UISprite equipedImg;
	public UISprite selectedImg;
	public UILabel levelLbl;
	public UIFilledSprite levelGageUIFilledSprite;
	public UISprite lockImg;
	public UILabel nameLbl;
	public UILabel bonusAbilityLbl;
	public UISprite moneyImg;
	public UILabel priceLbl;
	public FriendShopPanelAbilityCage abilityGage;
	public FriendShopPanelAbilityCage beforeAbilityGage;
	public GameObject beforePurchaseStateObj;
	public GameObject purchaseStateObj;
	public UISprite backImg;
	public UISprite tendencyImg;
	public UILabel selectBtnLbl;
	
	public UISprite classImg;
	
	public UILabel buyBtnNameLbl;
	public UILabel missionDescLbl;
	
	/// <summary>
	/// Static, so the last-clicked cell's index is shared by every cell instead of stored per cell.
	/// </summary>
	[System.NonSerialized]
	public static int		selectedShopItemIndex;
	
	/// <summary>
	/// Last equip state seen by this cell; Update only restyles the buttons when curItemInfo
	/// differs from it, not on every pass.
	/// </summary>
	[HideInInspector]
	public	InvenItemInfo localItemInfo;
	[HideInInspector]
	public	InvenItemInfo curItemInfo;
	[HideInInspector]
	public	bool		curEquipItem;
	[HideInInspector]
	public	bool		bEquipPacket;
	[HideInInspector]
	public	LocalTime	localUpdateTime;
	/// <summary>
	/// -1 means no slot badge has been applied yet; 0 or 1 records which slot's sprite equipedImg
	/// currently shows.
	/// </summary>
	[HideInInspector]
	public	int			equipedSlotIndex = -1;
	
	public GameObject	selectedBtnObj;
	public GameObject	selectBtnObj;
	
	public FriendShopPanelItemList friendList;
	
	public	void Awake()
	{
		localItemInfo = new InvenItemInfo();
		curItemInfo = new InvenItemInfo();
		equipedSlotIndex = -1;
	}
	
	/// <summary>
	/// Cells start locked, unequipped and unselected, with the select button showing, until Update
	/// applies inventory data. Because Click writes the shared index, the last cell whose Start
	/// runs becomes the selected one.
	/// </summary>
	public	void Start()
	{
		lockImg.enabled = true;
		equipedImg.enabled = false;
		selectedImg.enabled = false;

		selectedBtnObj.SetActive(false);
		selectBtnObj.SetActive(true);
		
		/* 강제로 클릭 상태를 만들어줌 */ Click();
	}
	
	/// <summary>
	/// When GetInfo finds no entry, the label is built from the defaults of the new InvenItemInfo.
	/// </summary>
	public	void UpdateBonusAbility()
	{
		ScriptFriendInfo		scriptFriendInfo = new ScriptFriendInfo();
		int						itemType = ShopInfo.shopFriendList[shopItemIndex].mType;
		InvenItemInfo			itemInfo = new InvenItemInfo();
		
		MyInfo.gFriendInventory.GetInfo(itemType, itemInfo);
		
		bonusAbilityLbl.text = ScriptInfo.GetFriendBonusAbilityToString(itemInfo.mBonusAbilityType, itemInfo.mBonusAbilityValue);
	}

	public	void Update()
	{
		// Nothing is done until networking is on or offline initialisation has happened.
		if( false == MyInfo.gUseNetwork &&
		   	false == MyInfo.gbInitWithoutNetwork )
			return;

		if (UIControl.DoSkip(7)) return;
		
		if (false == Define.IsUpdateTime(0.05f, localUpdateTime))
			return;
		
		// The highlight follows the shared index; the enabled checks avoid rewriting the sprite
		// state on every pass.
		if (shopItemIndex == selectedShopItemIndex) {
			if (false == selectedImg.enabled)
				selectedImg.enabled = true;
		} else {
			if (true == selectedImg.enabled)
				selectedImg.enabled = false;
		}

		// For a friend not in the inventory, the equip and slot badge logic below is skipped, so
		// the cell keeps its Start state.
		if (false == MyInfo.gFriendInventory.GetInfo(ShopInfo.shopFriendList[shopItemIndex].mType, curItemInfo))
			return ;
			
		if (curItemInfo.mEquiped != localItemInfo.mEquiped) {
			localItemInfo.mEquiped = curItemInfo.mEquiped;
			
			/* 만약 내 로컬 친구 정보와 서버에서 받은 친구 정보가 다르다면 
			   이벤트를 발생시킨다. */
			if (true == localItemInfo.mEquiped) {
				equipedImg.enabled = true;

				selectBtnLbl.text = "取消";      // Cancel
				
				selectedBtnObj.SetActive(true);
				selectBtnObj.SetActive(false);

				// Only the change to equipped triggers a resort; unequipping leaves the order as
				// it is.
				friendList.SortOrderByEquiped();
			} else {
				equipedImg.enabled = false;
				
				selectBtnLbl.text = "选择";
				
				selectedBtnObj.SetActive(false);
				selectBtnObj.SetActive(true);
			}
		}
		
		// Slot 0 is checked first, so a type set in both slots shows the slot 0 sprite. A cell in
		// neither slot keeps its last equipedSlotIndex and sprite.
		if (curItemInfo.mType == MyInfo.gFriendInventory.mEquipedFriendType[0]) {
			if (equipedSlotIndex != 0) {
				equipedSlotIndex = 0;
				equipedImg.spriteName = "BtnImg25_Selected";
			}
		} else if (curItemInfo.mType == MyInfo.gFriendInventory.mEquipedFriendType[1]) {
			// The slot 1 badge is applied whenever the cell does not already show slot 1,
			// including from the initial -1.
			if (equipedSlotIndex != 1) {
				equipedSlotIndex = 1;
				equipedImg.spriteName = "BtnImg17_Selected";
			}
		}
	}

	/// <summary>
	/// Same as Click: selects this cell without opening the level-up popup that OnClick opens.
	/// </summary>
	public	void Select()
	{
		Click();
	}
	
	/// <summary>
	/// Selects the cell, then opens the level-up popup for this friend; UI object 21 must carry a
	/// FriendLevelUpPanel.
	/// </summary>
	public	void OnClick()
	{
		/* 강제로 클릭 상태를 만듬 */ Click();
		
		GameObject UIObj = UIControl.GetUIGameObject(21);
		FriendLevelUpPanel FriendLevelUpPanel = UIObj.GetComponent<FriendLevelUpPanel>();
		FriendLevelUpPanel.SetInfo(shopItemIndex);
		UIControl.OpenPopupPanel(EUIPanel.eUIP_FriendLevelUpPanel);	
	}
		
	public	void Click()
	{
		selectedShopItemIndex = shopItemIndex;
	}
	
	/// <summary>
	/// Fills the whole cell from script data, and returns before changing anything when
	/// GetScriptFriendInfo fails for the type.
	/// </summary>
	public	void SetItemInfo()
	{
		ScriptFriendInfo		scriptFriendInfo = new ScriptFriendInfo();
		int						itemType;
		int						curItemLevel;

		itemType = ShopInfo.shopFriendList[shopItemIndex].mType;
		
		if( false == ShopInfo.GetScriptFriendInfo(itemType, scriptFriendInfo) )
			return;
		
		// The inventory count serves as the level and drives the label, gauge, price and ability
		// rows; e.g. level 4 against a maximum of 10 fills the gauge to 0.4.
		curItemLevel = MyInfo.gFriendInventory.GetItemCnt(itemType);
		
		friendImg.spriteName = scriptFriendInfo.mBigIconSpriteName;
		
		float fCurItemLevel = curItemLevel;
		float fMaxLevel = Define.MAX_FRIEND_LEVEL;
		// The custom format keeps its literal prefix and puts the number at #0.
		levelLbl.text = curItemLevel.ToString("等级 #0");
		levelGageUIFilledSprite.fillAmount = fCurItemLevel / fMaxLevel;
		nameLbl.text = scriptFriendInfo.mName;
		
		
		InvenItemInfo myInvenItemInfo = new InvenItemInfo();
		bool bGetSuccess = MyInfo.gFriendInventory.GetInfo(itemType, myInvenItemInfo);
		
		if(bGetSuccess) {
			bonusAbilityLbl.text = ScriptInfo.GetFriendBonusAbilityToString(myInvenItemInfo.mBonusAbilityType, myInvenItemInfo.mBonusAbilityValue);
		} else {
			bonusAbilityLbl.text = ScriptInfo.GetFriendBonusAbilityToString(myInvenItemInfo.mBonusAbilityType, myInvenItemInfo.mBonusAbilityValue);
		}
		
		//행성 보나스 오픈 확인
		bool bClear = false;
		
		// The mission is only checked for unowned friends, so owned friends keep bClear false and
		// take the else branch, with the mission text shown and the lock hidden.
		if(false == bGetSuccess) {
			bClear = ScriptInfo.gMissionMgr.CheckOpenMission(itemType);
		}
		
		//행성미션에 따른 구매버튼, 업그레이드버튼 명, 미션 설명 텍스트변환.
		if(true == bClear) {
			buyBtnNameLbl.text = "购买";
			missionDescLbl.text = "达成目标";
			
			lockImg.enabled = false;
		} else {
			buyBtnNameLbl.text = "挑战结束\n" + "立即购买";
			missionDescLbl.text = ScriptInfo.GetMissionStringForFriend(itemType);
			
			if(true == bGetSuccess) {
				lockImg.enabled = false;
			} else {
				lockImg.enabled = true;			
			}
			
		}
		
		
		moneyImg.enabled = true;
		
		// Order of the price row: max level hides the icon and shows MAX; a cleared but unowned
		// friend shows the money price; otherwise cash is preferred over money. mWeaponPrice is
		// indexed by the current level, so an unowned friend at level 0 shows mWeaponPrice[0].
		if(Define.MAX_FRIEND_LEVEL <= curItemLevel) {
			moneyImg.enabled = false;
			priceLbl.text = "MAX";
		} else if(true == bClear && !bGetSuccess) {
			moneyImg.spriteName = "MoneyImg";
			priceLbl.color = new Color(1.0f, 250.0f/255.0f, 55.0f/255.0f, 1.0f);
			priceLbl.text = ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[curItemLevel].mPriceMoney.ToString("#0");
		} else if(ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[curItemLevel].mPriceCash != 0) {
			moneyImg.spriteName = "CashImg";
			priceLbl.color = new Color(215.0f/255.0f, 155.0f/255.0f, 1.0f, 1.0f);
			priceLbl.text = ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[curItemLevel].mPriceCash.ToString("#0");
		} else if(ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[curItemLevel].mPriceMoney != 0) {
			moneyImg.spriteName = "MoneyImg";
			priceLbl.color = new Color(1.0f, 250.0f/255.0f, 55.0f/255.0f, 1.0f);
			priceLbl.text = ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[curItemLevel].mPriceMoney.ToString("#0");
		}
		
		if(false == bGetSuccess) {
			beforePurchaseStateObj.SetActive(true);
			purchaseStateObj.SetActive(false);
			backImg.spriteName = "BackImg25";
		} else {
			beforePurchaseStateObj.SetActive(false);
			purchaseStateObj.SetActive(true);
			backImg.spriteName = "BackImg26";
		}
		
		// Unowned friends preview mLevel[curItemLevel] in the before-purchase gauge, while owned
		// friends show mLevel[curItemLevel-1], so level 1 reads mLevel[0].
		if(false == bGetSuccess) {
			beforeAbilityGage.SetInfo(scriptFriendInfo.mLevel[curItemLevel].mAttackPower, scriptFriendInfo.mLevel[curItemLevel].mCoolTime, (eFriendType)itemType);
		} else {
			if((curItemLevel)  <= Define.MAX_FRIEND_LEVEL) {
				abilityGage.SetInfo(scriptFriendInfo.mLevel[curItemLevel-1].mAttackPower, scriptFriendInfo.mLevel[curItemLevel-1].mCoolTime, (eFriendType) itemType);
			}
		}
		
		
		eFriendActionType		friendActionType = eFriendActionType.Rush;
		int						friendActionIndex1;
		
		int actionFriendIndex = 0;
		// Takes the first FriendInfoTable row with this type; when none matches, the icon stays on
		// Rush.
		for(friendActionIndex1=0; friendActionIndex1 < GameSceneInfo.FriendInfoTable.Length; friendActionIndex1++) {
			if( itemType != GameSceneInfo.FriendInfoTable[friendActionIndex1].type )
				continue;
		
			friendActionType = GameSceneInfo.FriendInfoTable[friendActionIndex1].actionType;
			
			actionFriendIndex = friendActionIndex1;
			
			break;
		}
		
		switch( friendActionType )
		{
		case	eFriendActionType.Rush:
				tendencyImg.spriteName = "ShopFriendTypeIcon01";
				break;
		case  	eFriendActionType.Shot:
				tendencyImg.spriteName = "ShopFriendTypeIcon02";
				break;
		case  	eFriendActionType.Def:
				tendencyImg.spriteName = "ShopFriendTypeIcon03";
				break;
		case  	eFriendActionType.Sub:
				tendencyImg.spriteName = "ShopFriendTypeIcon04";
				break;	
		}		
		
		EFriendClass friendClass = scriptFriendInfo.mClass;
	
		// Any class other than S and A gets the B icon.
		switch(friendClass) {
		case EFriendClass.eFC_S:
			classImg.spriteName = "Icon03";
			break;
		case EFriendClass.eFC_A:
			classImg.spriteName = "Icon04";
			break;
		case EFriendClass.eFC_B:
			classImg.spriteName = "Icon05";
			break;
		default:
			classImg.spriteName = "Icon05";
			break;			
		}
		
	}
}
