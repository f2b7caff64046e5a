/*
 * Handles the buy button of a character shop entry: a click either levels up a character already
 * in the inventory or buys it for the first time, paying with cash when the entry's lock image is
 * shown and with money otherwise. The shop index comes from the linked CharItemBtn. Prices come
 * from ShopInfo.shopCharList, with the owned count serving as the current level. Online, a
 * CS_R_BUY_ITEM packet is sent and nothing is charged here. Offline, balances are charged, the
 * inventory is updated and an "OnCharLevelUp" or "OnAddChar" panel event is raised.
 */
using UnityEngine;

[System.Serializable]
public class CharBuyBtn : MonoBehaviour
{
    /// <summary>
    /// Supplies shopItemIndex and lockImg, which decide what is bought and which currency pays.
    /// </summary>
    public CharItemBtn charItemBtn;
	public GameObject effectLevelUpObj;
	
    public void OnClick()
    {

		// This is an index into ShopInfo.shopCharList, not a character type; the type is that
		// entry's mType.
		int type = charItemBtn.shopItemIndex;
			
			// A count above zero means the character is owned, so the click becomes a level-up.
			// The count is also the level that picks the price row.
			if( MyInfo.gCharInventory.GetItemCnt( ShopInfo.shopCharList[type].mType ) > 0 )
			{
				UpgradeWeapon(type);
			}else
			{
				// A first purchase checks only row 0 of mWeaponPrice, and only in the currency the
				// lock state selects. A shortfall opens the top-up link and returns before OnYes.
				if( charItemBtn.lockImg.enabled )
				{
					if( MyInfo.gUserInfo.GetCash() < ShopInfo.shopCharList[type].mWeaponPrice[0].mPriceCash )
					{
						UIControl.OnLinkCash();
						return;
					}
				}else
				{
					if( MyInfo.gUserInfo.GetMoney() < ShopInfo.shopCharList[type].mWeaponPrice[0].mPriceMoney )
					{
						UIControl.OnLinkMoney();
						return;
					}
				}
				
				ScriptCharInfo charInfo = new ScriptCharInfo();
				
				ShopInfo.GetScriptCharInfo( ShopInfo.shopCharList[type].mType , charInfo);
				OnYes();
			}
    }
	
	/// <summary>
	/// Expects the balance check in OnClick to have passed, because BuyChar does not check balances
	/// itself.
	/// </summary>
	public void OnYes()
	{
		int type = charItemBtn.shopItemIndex;
				BuyChar(type);
	}
	
    /// <summary>
    /// The owned count cnt is the current level and picks mWeaponPrice[cnt]. For example, with 2
    /// owned, row 2 is the price of the next level.
    /// </summary>
    public void UpgradeWeapon(int index)
    {
        int cnt = 0;

        InvenItemInfo itemInfo = new InvenItemInfo();

        // Returns silently if the inventory has no record for this type.
        if( !MyInfo.gCharInventory.GetInfo(ShopInfo.shopCharList[index].mType, itemInfo) )
			return;
		
        // Stops at the level cap, which also keeps cnt below MAX_WEAPON_LEVEL when it indexes
        // mWeaponPrice.
        if (Define.MAX_WEAPON_LEVEL <= itemInfo.mCnt)
        {
            SystemLog.AddLog("武器达到最高等级.");
            return;
        }

        cnt = itemInfo.mCnt;

        // Online, balances are only checked; nothing is subtracted or added to the inventory here.
        if (MyInfo.gUseNetwork)
        {
            // A zero price in a currency means that currency is not asked for, so only non-zero
            // prices are compared with the balance.
            if (ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceMoney != 0 &&
                MyInfo.gUserInfo.GetMoney() < ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceMoney)
            {
                UIControl.OnLinkMoney();
            }
            else if (ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceCash != 0 &&
                MyInfo.gUserInfo.GetCash() < ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceCash)
            {
                UIControl.OnLinkCash();
            }
            else
            {
                // The two values after the type are 1 and 1, followed by this level's cash and
                // money prices and two zeros. BuyChar passes 2 in the first of those slots
                // instead.
                MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(ShopInfo.shopCharList[index].mType,
                    1, 1,
                    ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceCash,
                    ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceMoney, 0, 0);
            }
        }
        else
        {
            // Offline, both balances are checked before anything is charged, and a shortfall
            // leads to the top-up link. The money check runs before the cash one.
            if (
                ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceMoney != 0 &&
                MyInfo.gUserInfo.GetMoney() < ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceMoney)
            {
                UIControl.OnLinkMoney();
            }
            else if (
                    ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceCash != 0 &&
                    MyInfo.gUserInfo.GetCash() < ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceCash)
            {
                UIControl.OnLinkCash();
            }
            else
            {
                // Each non-zero price is subtracted, so a row with both prices charges both.
                if (ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceMoney != 0)
                    MyInfo.gUserInfo.SubtractMoney(ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceMoney);
                if (ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceCash != 0)
                    MyInfo.gUserInfo.SubtractCash(ShopInfo.shopCharList[index].mWeaponPrice[cnt].mPriceCash);
				// Both mission panels are re-initialised through the MissionDetailPanel object.
				// RequireReceiver makes Unity log an error if no component there has
				// InitPopupPanel.
				GameObject missionDetailPanelObj = GameObject.Find("MissionDetailPanel");
				missionDetailPanelObj.SendMessage("InitPopupPanel", (int)EUIPanel.eUIP_MissionDetailPanel, SendMessageOptions.RequireReceiver);
				missionDetailPanelObj.SendMessage("InitPopupPanel", (int)EUIPanel.eUIP_MissionPanel, SendMessageOptions.RequireReceiver);
                // Adds one unit of the character to the inventory, then raises OnCharLevelUp,
                // which CharShopPanel handles by redrawing and updating bonuses.
                MyInfo.gCharInventory.AddItem(ShopInfo.shopCharList[index].mType, 1, 0, 0);
                UIControl.OnPacketEvent("OnCharLevelUp");
            }
        }
    }

    /// <summary>
    /// Row 0 of mWeaponPrice is the first-purchase price. Only the currency chosen by the lock
    /// image is filled in; the other stays 0.
    /// </summary>
    public void BuyChar(int index)
    {
        int priceCash = 0;
        int priceMoney = 0;

        if (charItemBtn.lockImg.enabled)
            priceCash = ShopInfo.shopCharList[index].mWeaponPrice[0].mPriceCash;
        else
            priceMoney = ShopInfo.shopCharList[index].mWeaponPrice[0].mPriceMoney;

        ScriptCharInfo charInfo = new ScriptCharInfo();

        // Reads the script data for its bonus ability type and value, which are stored with the
        // new inventory item offline.
        ShopInfo.GetScriptCharInfo(ShopInfo.shopCharList[index].mType, charInfo);

        // Online, the first count argument is 2, where a level-up sends 1.
        if (MyInfo.gUseNetwork)
        {
            MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(ShopInfo.shopCharList[index].mType,
                                                    2, 1,
                                                    priceCash, priceMoney, 0, 0);
        }
        else
        {
            // Offline, no balance is checked here; OnClick does that before OnYes. The mission
            // panels are refreshed only for a cash purchase.
            if (charItemBtn.lockImg.enabled)
            {
                MyInfo.gUserInfo.SubtractCash(priceCash);
				GameObject missionDetailPanelObj = GameObject.Find("MissionDetailPanel");
				missionDetailPanelObj.SendMessage("InitPopupPanel", (int)EUIPanel.eUIP_MissionDetailPanel, SendMessageOptions.RequireReceiver);
				missionDetailPanelObj.SendMessage("InitPopupPanel", (int)EUIPanel.eUIP_MissionPanel, SendMessageOptions.RequireReceiver);

            }
            else
                MyInfo.gUserInfo.SubtractMoney(priceMoney);

            MyInfo.gCharInventory.AddItem(ShopInfo.shopCharList[index].mType, 1,
                                                charInfo.mBonusAbilityType, charInfo.mBonusAbilityValue);
            // Increments a PlayerPrefs counter keyed by shop index, e.g. "PlayerLevel3" for index
            // 3. GetInt returns 0 for a missing key, so the first purchase stores 1.
            PlayerPrefs.SetInt("PlayerLevel" + index, PlayerPrefs.GetInt("PlayerLevel" + index) + 1);
            // Passes the character type to the OnAddChar event; CharShopPanel.OnAddChar equips
            // that type.
            UIControl.OnPacketEvent("OnAddChar", ShopInfo.shopCharList[index].mType);
        }
    }

    

}
