/*
 * Buys a friend from the shop, or upgrades one the inventory already holds. OnClick checks the
 * price tier in one currency and sends a shortfall to the top-up link; otherwise it goes through
 * OnYes to BuyFriend. Online, both paths only send a buy request: upgrade passes 1 and purchase
 * passes 2. Offline, they deduct the balance, add the item and raise a named UI event
 * (OnFriendLevelUp or OnAddFriend) at once. Both paths read prices from
 * ShopInfo.shopFriendList[index].mWeaponPrice, indexed by the owned count.
 */
using UnityEngine;

[System.Serializable]
public class FriendShopBuyBtn : MonoBehaviour 
{
	public FriendShopPanelItemBtn friendShopPanelItemBtn;

	public virtual void OnClick()
	{
		int index = friendShopPanelItemBtn.shopItemIndex;
		// Any owned count routes the click to UpgradeFriend, so the purchase checks below run only
		// for friends not yet owned.
		if(0 < MyInfo.gFriendInventory.GetItemCnt(ShopInfo.shopFriendList[index].mType))
		{
	        UpgradeFriend(index);
		}
		else
		{
			// The lock image chooses the currency. When it is enabled, only cash against tier 0 is
			// checked; when it is not, only money is checked. BuyFriend makes the same choice, so
			// the checked price is the one charged.
			bool isLowerMoneyCash = friendShopPanelItemBtn.lockImg.enabled;
			if( isLowerMoneyCash )
			{
				if( MyInfo.gUserInfo.GetCash() < ShopInfo.shopFriendList[index].mWeaponPrice[0].mPriceCash)
				{
					UIControl.OnLinkCash();
					return;
				}
			}
			else if( MyInfo.gUserInfo.GetMoney() < ShopInfo.shopFriendList[index].mWeaponPrice[0].mPriceMoney)
			{
				UIControl.OnLinkMoney();
				return;
			}

			ScriptFriendInfo scriptInfo = new ScriptFriendInfo();
			ShopInfo.GetScriptFriendInfo(ShopInfo.shopFriendList[index].mType, scriptInfo);
			OnYes();
		}
	}
	
	/// <summary>
	/// Buys without equipping; the slot argument 0 is ignored because equip is false.
	/// </summary>
	public virtual void OnYes()
	{
		int index = friendShopPanelItemBtn.shopItemIndex;
		BuyFriend(index, false, 0);
	}
	
	public virtual void UpgradeFriend(int index)
	{
		int friendLevel = 0;
		
		InvenItemInfo info = new InvenItemInfo();
		// info.mType stays 0 when the inventory has no entry for the type, which is the "not
		// owned" case below.
		MyInfo.gFriendInventory.GetInfo(ShopInfo.shopFriendList[index].mType, info);
		if( info.mType == 0 ) SystemLog.AddLog("没有宠物.");
		else if( Define.MAX_FRIEND_LEVEL <= info.mCnt ) SystemLog.AddLog("宠物达到最高等级.");
		else
		{
			// The owned count doubles as the current level and indexes the next price tier. For
			// example, count 2 reads mWeaponPrice[2]; the MAX_FRIEND_LEVEL check above stops
			// before reading past the last tier.
			friendLevel = info.mCnt;
			
	        if( MyInfo.gUseNetwork )
			{
		        // Money is checked before cash, and a zero price in a currency skips its check. A
		        // tier priced only in cash never triggers the money link.
		        if(ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceMoney != 0 &&
	                  MyInfo.gUserInfo.GetMoney() < ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceMoney)
	                UIControl.OnLinkMoney();
	            else if(ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceCash != 0 &&
	                       MyInfo.gUserInfo.GetCash() < ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceCash)
			        UIControl.OnLinkCash();
		        else MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(ShopInfo.shopFriendList[index].mType, (byte)1, 1,
		                ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceCash, 
			            ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceMoney, 0, 0);
				// 패킷 요청, 아래 결과는 패킷이 도착한 후 수행
		    }
		    else
		    {
		        // Offline, both balances are checked before anything is charged, and a shortfall
		        // leads to the top-up link.
		        if(ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceMoney != 0 &&
		           MyInfo.gUserInfo.GetMoney() < ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceMoney)
		        	UIControl.OnLinkMoney();
		        else if(ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceCash != 0 &&
		                MyInfo.gUserInfo.GetCash() < ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceCash)
		        	UIControl.OnLinkCash();
		        else
		        {
		        	// Both balances have already passed the checks, so each nonzero price is
		        	// deducted without further testing.
		        	if(ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceMoney != 0)
		        		MyInfo.gUserInfo.SubtractMoney(ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceMoney);
		        	if(ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceCash != 0)
		        		MyInfo.gUserInfo.SubtractCash(ShopInfo.shopFriendList[index].mWeaponPrice[friendLevel].mPriceCash);
					// The scene's MissionDetailPanel is sent InitPopupPanel twice, with 15 and
					// then 14, before the inventory changes. RequireReceiver makes Unity log an
					// error if no component handles it.
					GameObject missionDetailPanelObj = GameObject.Find("MissionDetailPanel");
					missionDetailPanelObj.SendMessage("InitPopupPanel", 
						15, SendMessageOptions.RequireReceiver);
					missionDetailPanelObj.SendMessage("InitPopupPanel",
						14, SendMessageOptions.RequireReceiver);
		        	// One more of the type is added, which raises the count that this method reads
		        	// as the level.
		        	MyInfo.gFriendInventory.AddItem(ShopInfo.shopFriendList[index].mType, 1, 0, 0);
		        	// The event name matches FriendShopPanel's handler, which logs the level-up,
		        	// refreshes the item buttons and plays a sound.
		        	UIControl.OnPacketEvent("OnFriendLevelUp", ShopInfo.shopFriendList[index].mType);
		        }
	        }
		}
	}
	
	/// <summary>
	/// Only one of the two prices is nonzero. For example, with the lock image enabled and a tier-0
	/// cash price of 30, priceCash is 30 and priceMoney is 0. This method checks no balance itself;
	/// OnClick does that before calling OnYes.
	/// </summary>
	public virtual void BuyFriend(int index, bool equip, int equipSlotIndex)
    {
        int priceCash = 0;
        int priceMoney = 0;
		if( friendShopPanelItemBtn.lockImg.enabled ) priceCash = ShopInfo.shopFriendList[index].mWeaponPrice[0].mPriceCash;
		else priceMoney = ShopInfo.shopFriendList[index].mWeaponPrice[0].mPriceMoney;
		
		ScriptFriendInfo scriptInfo = new ScriptFriendInfo();
		// scriptInfo supplies the bonus ability type and value stored with the new inventory item
		// offline.
		ShopInfo.GetScriptFriendInfo(ShopInfo.shopFriendList[index].mType, scriptInfo);

        if(MyInfo.gUseNetwork) MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(ShopInfo.shopFriendList[index].mType, (byte)2, 1, priceCash, priceMoney, 0, 0);
		else
		{
			// Only cash purchases notify MissionDetailPanel; a money purchase just deducts.
			if( friendShopPanelItemBtn.lockImg.enabled )
			{
				MyInfo.gUserInfo.SubtractCash(priceCash);
				GameObject missionDetailPanelObj = GameObject.Find("MissionDetailPanel");
				missionDetailPanelObj.SendMessage("InitPopupPanel", 
						15, SendMessageOptions.RequireReceiver);
				missionDetailPanelObj.SendMessage("InitPopupPanel",
						14, SendMessageOptions.RequireReceiver);
			}
			else MyInfo.gUserInfo.SubtractMoney(priceMoney);
			MyInfo.gFriendInventory.AddItem(ShopInfo.shopFriendList[index].mType, 1, scriptInfo.mBonusAbilityType,
				scriptInfo.mBonusAbilityValue);
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first purchase for an index
			// stores 1.
			PlayerPrefs.SetInt("PetLevel" + index, PlayerPrefs.GetInt("PetLevel" + index) + 1);
			
			if( equip ) MyInfo.gFriendInventory.EquipItem(equipSlotIndex, ShopInfo.shopFriendList[index].mType);

			// Notifies FriendShopPanel.OnAddFriend, which also runs and clears any pending
			// post-purchase equip callback.
			UIControl.OnPacketEvent("OnAddFriend", ShopInfo.shopFriendList[index].mType);
		}
	}
}
