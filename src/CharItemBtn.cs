/*
 * Drives one entry of the character shop list. Update polls the inventory about every 0.05 s to
 * keep the selection highlight and the equipped state in step with the shared static
 * selectedShopItemIndex. It also reorders the list when this entry becomes equipped. SetItemInfo
 * redraws the entry from script data, the owned count (used as level) and mission state, and sets
 * lockImg, which CharBuyBtn reads to choose cash or money. OnClick opens the level-up popup for
 * this entry, while Select and Click equip it and store its type in PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class CharItemBtn : MonoBehaviour
{
    /// <summary>
    /// Index into ShopInfo.shopCharList, set by CharShopPanelItemList.InitInfo in creation order.
    /// </summary>
    public int shopItemIndex;
    public UISprite charImg;
    public bool selected;

    public UISprite equipedImg;
    public UISprite selectedImg;

    public UILabel buyBtnNameLbl;

    public UILabel levelLbl;
    public UIFilledSprite levelGageUIFilledSprite;

    // LOCK
    public UISprite lockImg;

    public StatePanelCharBtn statePanelCharBtn;
    public CharShopPanel charShopPanel;
    public UILabel nameLbl;
    public UILabel bonusAbilityLbl;

    public UISprite moneyImg;
    public UILabel priceLbl;

    public CharShopPanelAbilityCage abilityGage;
    public CharShopPanelAbilityCage beforeAbilityGage;

    public GameObject beforePurchaseStateObj;
    public GameObject purchaseStateObj;

    public UISprite backImg;

    public UILabel missionDescLbl;

    /// <summary>
    /// Equip state seen at the last poll; Update acts only when curEquipItem differs from it.
    /// </summary>
    [HideInInspector] public bool localEquipItem;
    [HideInInspector] public bool curEquipItem;
    [HideInInspector] public LocalTime localUpdateTime;
    [HideInInspector] public PacketProcess packetProcess;


    public CharShopPanelItemList charList;
    public GameObject selectedBtnObj;
    public GameObject selectBtnObj;
    /// <summary>
    /// Shared by every entry; the entry whose index matches draws selectedImg.
    /// </summary>
    [System.NonSerialized] public static int selectedShopItemIndex = 0;

    public void Awake()
    {
        // Looks up the scene's PacketProcess once, for sending the equip packet.
        packetProcess = (PacketProcess)FindObjectOfType(typeof(PacketProcess));
    }

    public void Start()
    {
        localEquipItem = false;
        // Every entry starts locked and unequipped until SetItemInfo or Update changes that.
        lockImg.enabled = true;
        equipedImg.enabled = false;
        selectedImg.enabled = false;
        selectedBtnObj.SetActive(false);
        selectBtnObj.SetActive(true);
    }

    public void Update()
    {
        // Update does nothing until the game runs online or has been initialised offline. It also
        // skips while the char shop panel is skipped, and when called more often than every 0.05 s
        // as measured by localUpdateTime.
        if (false == MyInfo.gUseNetwork &&
        false == MyInfo.gbInitWithoutNetwork)
            return;

        if (UIControl.DoSkip((int)EUIPanel.eUIP_CharShop))
            return;

        if (false == Define.IsUpdateTime(0.05f, localUpdateTime))
			return;

        if (shopItemIndex == selectedShopItemIndex)
        {
            if (false == selectedImg.enabled)
                selectedImg.enabled = true;
        }
        else
        {
            if (selectedImg.enabled)
                selectedImg.enabled = false;
        }

        // Unowned entries stop after the highlight update, so only owned characters track the
        // equip state.
        if (MyInfo.gCharInventory.GetItemCnt(ShopInfo.shopCharList[shopItemIndex].mType) == 0)
            return;

        curEquipItem = MyInfo.gCharInventory.GetEquipItem(ShopInfo.shopCharList[shopItemIndex].mType);

        if (curEquipItem != localEquipItem)
        {
            localEquipItem = curEquipItem;

            // When this entry becomes equipped, it takes the shared selection and moves to the
            // front through SortOrderByEquiped. This happens once per change, not on every poll.
            if (localEquipItem)
            {
                equipedImg.enabled = true;
                selectedShopItemIndex = shopItemIndex;
                selectedBtnObj.SetActive(true);
                selectBtnObj.SetActive(false);
                charList.SortOrderByEquiped();
            }
            else
            {
                equipedImg.enabled = false;
                selectedBtnObj.SetActive(false);
                selectBtnObj.SetActive(true);
            }
        }
    }

	public void Select()
	{
		Click();
	}

	/// <summary>
	/// Selects this entry and opens the level-up popup for it; it does not equip.
	/// </summary>
	public void OnClick()
	{
		selectedShopItemIndex = shopItemIndex;
		
		GameObject obj = UIControl.GetUIGameObject((int)EUIPanel.eUIP_CharLevelUpPanel);
		CharLevelUpPanel panel = obj.GetComponent<CharLevelUpPanel>();
		panel.SetInfo(shopItemIndex);
		UIControl.OpenPopupPanel(EUIPanel.eUIP_CharLevelUpPanel);
	}

    /// <summary>
    /// The type is saved under EquipedCharType even when EquipChar returns early because the
    /// character is already equipped.
    /// </summary>
    public void Click()
    {
        selectedShopItemIndex = shopItemIndex;
        EquipChar(ShopInfo.shopCharList[shopItemIndex].mType);
        PlayerPrefs.SetInt("EquipedCharType", ShopInfo.shopCharList[shopItemIndex].mType);
    }

    /// <summary>
    /// Returns early if the type is already equipped. After a successful EquipItem, it logs the
    /// script message (or the script-error text) and, online, sends the equip packet.
    /// </summary>
    public void EquipChar(int type)
    {
        if (MyInfo.gCharInventory.GetEquipItem(type))
            return;

        if (MyInfo.gCharInventory.EquipItem(type))
        {
            selectedShopItemIndex = shopItemIndex;

            ScriptCharInfo charInfo = new ScriptCharInfo();
            if (ShopInfo.GetScriptCharInfo(type, charInfo))
                SystemLog.AddLog(charInfo.mMsg);
            else
                SystemLog.AddLog("脚本错误.");

            if (MyInfo.gUseNetwork)
                packetProcess.send_CS_R_EQUIP_ITEM(type, 1);
        }
    }

    public void SetItemInfo()
    {
        ScriptCharInfo scriptCharInfo = new ScriptCharInfo();
        int type = ShopInfo.shopCharList[shopItemIndex].mType;

        if (false == ShopInfo.GetScriptCharInfo(type, scriptCharInfo))
            return;
		
        int itemlevel = MyInfo.gCharInventory.GetItemCnt(type);
		
        charImg.spriteName = scriptCharInfo.mIconSpriteName;

        // In the custom format, #0 prints at least one digit, so level 0 still shows 0 after the
        // label text.
        levelLbl.text = itemlevel.ToString("等级 #0");
        // The fill is level divided by the cap; e.g. level 2 with a cap of 5 would give 0.4.
        levelGageUIFilledSprite.fillAmount = (float)(itemlevel) / (float)(Define.MAX_WEAPON_LEVEL);

        nameLbl.text = scriptCharInfo.mName;
		
        InvenItemInfo itemInfo = new InvenItemInfo();
        // havingItem is whether the inventory holds a record for the type. The bonus text uses the
        // owned count, or 1 when not owned.
        bool havingItem = MyInfo.gCharInventory.GetInfo(type, itemInfo);
        if (havingItem)
            bonusAbilityLbl.text = ScriptInfo.GetCharBonusAbilityToShortString(itemInfo.mType, itemInfo.mCnt);
        else
            bonusAbilityLbl.text = ScriptInfo.GetCharBonusAbilityToShortString(type, 1);

        bool openMissionState = false;

        // Mission state is checked only for characters not yet owned.
        if (havingItem == false)
            openMissionState = ScriptInfo.gMissionMgr.CheckOpenMission(type);

        // An unowned entry whose mission is met is unlocked and priced in money. An unowned entry
        // without it stays locked and is priced in cash. Owned entries are also unlocked.
        if (openMissionState == true && havingItem == false)
        {
            buyBtnNameLbl.text = "购买";
            missionDescLbl.text = "达成目标";
            lockImg.enabled = false;
        }
        else
        {
            buyBtnNameLbl.text = "挑战结束，立即购买";
            missionDescLbl.text = ScriptInfo.GetMissionStringForChar(type);
            if (havingItem == true)
                lockImg.enabled = false;
            else
                lockImg.enabled = true;
        }

        moneyImg.enabled = true;
        // The price row is mWeaponPrice[itemlevel]. An unlocked, unowned entry always shows money;
        // otherwise cash is shown when non-zero, then money. If every price is zero, the icon
        // stays on and the label keeps its old text.
        if (Define.MAX_WEAPON_LEVEL <= itemlevel)
        {
            moneyImg.enabled = false;
            priceLbl.text = string.Empty;
        }
        else if (openMissionState == true && havingItem == false)
        {
            moneyImg.spriteName = "MoneyImg";
            priceLbl.color = new Color(1f, 250f / 255f, 55f / 255f, 1f);
            priceLbl.text = ShopInfo.shopCharList[shopItemIndex].mWeaponPrice[itemlevel].mPriceMoney.ToString("#0");
        }
        else if (ShopInfo.shopCharList[shopItemIndex].mWeaponPrice[itemlevel].mPriceCash != 0)
        {
            moneyImg.spriteName = "CashImg";
            priceLbl.color = new Color(215f / 255f, 155f / 255f, 1f, 1f);
            priceLbl.text = ShopInfo.shopCharList[shopItemIndex].mWeaponPrice[itemlevel].mPriceCash.ToString("#0");
        }
        else if (ShopInfo.shopCharList[shopItemIndex].mWeaponPrice[itemlevel].mPriceMoney != 0)
        {
            moneyImg.spriteName = "MoneyImg";
            priceLbl.color = new Color(1f, 250f / 255f, 55f / 255f, 1f);
            priceLbl.text = ShopInfo.shopCharList[shopItemIndex].mWeaponPrice[itemlevel].mPriceMoney.ToString("#0");
        }

        if (true == havingItem)
        {
            beforePurchaseStateObj.SetActive(false);
            purchaseStateObj.SetActive(true);
            backImg.spriteName = "BackImg26";
        }
        else
        {
            beforePurchaseStateObj.SetActive(true);
            purchaseStateObj.SetActive(false);
            backImg.spriteName = "BackImg25";
        }

        // 能力値ゲージ描画
		if(!havingItem)
	        beforeAbilityGage.SetInfo(scriptCharInfo.mWeaponLevel[itemlevel].mAttackPower, scriptCharInfo.mWeaponLevel[itemlevel].mAttackSpeed, scriptCharInfo.mWeaponLevel[itemlevel].mBulletCnt);
		else if(itemlevel <= Define.MAX_WEAPON_LEVEL)
        	abilityGage.SetInfo(scriptCharInfo.mWeaponLevel[itemlevel - 1].mAttackPower, scriptCharInfo.mWeaponLevel[itemlevel - 1].mAttackSpeed, scriptCharInfo.mWeaponLevel[itemlevel - 1].mBulletCnt);
			
    }
}
