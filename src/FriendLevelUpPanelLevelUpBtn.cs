/*
 * Raises an owned friend's level by buying one more count of it. OnClick rejects unknown or
 * max-level friends and checks whichever currency the next price uses, opening the matching shop
 * link on a shortfall. Otherwise OnYes calls UpgradeFriend, which repeats the checks and either
 * sends a level-type buy request or, offline, charges both prices, adds one count and raises
 * OnFriendLevelUp.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FriendLevelUpPanelLevelUpBtn : MonoBehaviour {
	public FriendLevelUpPanel friendLevelUpPanel;

	public virtual void OnClick () {
		int shopItemIndex = friendLevelUpPanel.shopItemIndex;
		
		// 펫을 보유하고 있었다면
		if(0 < MyInfo.gFriendInventory.GetItemCnt(ShopInfo.shopFriendList[shopItemIndex].mType)) {
			int itemPriceIndex=0;
			InvenItemInfo tmpFriendInvenItemInfo = new InvenItemInfo();
			// An mType of 0 after the lookup means no inventory entry was found.
			MyInfo.gFriendInventory.GetInfo(ShopInfo.shopFriendList[shopItemIndex].mType, tmpFriendInvenItemInfo);
			// 펫 정보가 없음.
			if(tmpFriendInvenItemInfo.mType == 0)
				SystemLog.AddLog("没有宠物.");						// 펫 정보가 없음.
			// 최대 레벨이면 패스
			else if(Define.MAX_FRIEND_LEVEL <= tmpFriendInvenItemInfo.mCnt)
				SystemLog.AddLog("宠物达到最高等级.");				// 최대 레벨펫.
			else {
				// The price index equals the current count, so a level 2 friend pays
				// mWeaponPrice[2] to reach level 3.
				itemPriceIndex = tmpFriendInvenItemInfo.mCnt;
					
				// Money is checked first. If money falls short, the money link opens and cash is
				// not checked.
				if(ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemPriceIndex].mPriceMoney != 0 && MyInfo.gUserInfo.GetMoney() < ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemPriceIndex].mPriceMoney)
					UIControl.OnLinkMoney();
				else if(ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemPriceIndex].mPriceCash != 0 && MyInfo.gUserInfo.GetCash() < ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemPriceIndex].mPriceCash)
					UIControl.OnLinkCash();
				else {
					OnYes();
				}
			}
		}
	}
	
	public virtual void OnYes () {
		int shopItemIndex = friendLevelUpPanel.shopItemIndex;
		
		UpgradeFriend(shopItemIndex);
	}
	
	public virtual void UpgradeFriend (int index) {
		int itemPriceIndex = 0;
		InvenItemInfo tmpFriendInvenItemInfo = new InvenItemInfo();
		MyInfo.gFriendInventory.GetInfo(ShopInfo.shopFriendList[index].mType, tmpFriendInvenItemInfo);
		// 펫 정보가 없음.
		if(tmpFriendInvenItemInfo.mType == 0)
			SystemLog.AddLog("没有所选人物.");						// 펫 정보가 없음.
		// 최대 레벨이면 패스
		else if(Define.MAX_FRIEND_LEVEL <= tmpFriendInvenItemInfo.mCnt)
			SystemLog.AddLog("所选人物达到最高等级.");				// 최대 레벨펫.
		else {
			itemPriceIndex = tmpFriendInvenItemInfo.mCnt;
	
			if (MyInfo.gUseNetwork)
			{
				// Both prices are sent, since an entry may charge money, cash or both.
				MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(ShopInfo.shopFriendList[index].mType, (byte)(EItemValueType.eIVT_Level), 1
														, ShopInfo.shopFriendList[index].mWeaponPrice[itemPriceIndex].mPriceCash
														, ShopInfo.shopFriendList[index].mWeaponPrice[itemPriceIndex].mPriceMoney, 0, 0);
			}
			else
			{
				// Offline, both prices are deducted, and usually one of them is 0.
				MyInfo.gUserInfo.SubtractMoney(ShopInfo.shopFriendList[index].mWeaponPrice[itemPriceIndex].mPriceMoney);
				MyInfo.gUserInfo.SubtractCash(ShopInfo.shopFriendList[index].mWeaponPrice[itemPriceIndex].mPriceCash);
				
				GameObject missionDetailPanelObj = GameObject.Find("MissionDetailPanel");
				missionDetailPanelObj.SendMessage("InitPopupPanel", 15);
				missionDetailPanelObj.SendMessage("InitPopupPanel", 14);
				
				// Adding one count is what raises the level. The bonus arguments are 0.
				MyInfo.gFriendInventory.AddItem(ShopInfo.shopFriendList[index].mType, 1, 0, 0);

				//레벨업 바이버튼 1회 카운팅.
				int missionValue = PlayerPrefs.GetInt("PetLevel" + (index));
				missionValue++;
				PlayerPrefs.SetInt("PetLevel" + (index), missionValue);

				// The event name matches the panel handler that redraws and replays the level-up
				// effect.
				UIControl.OnPacketEvent("OnFriendLevelUp", ShopInfo.shopFriendList[index].mType);
			}
		}
	}

}
