/*
 * Buys a not-yet-owned friend shown in the panel, with cash or money according to btnType. OnClick
 * acts only when the owned count is 0. It compares the balance with the level 0 price and opens
 * the matching shop link on a shortfall; otherwise it calls OnYes, which calls BuyFriend.
 * BuyFriend either sends a buy request or, offline, charges the player, adds the friend, bumps
 * mission counters and raises OnAddFriend.
 */
using System;
using UnityEngine;
using NaGUIInfo;

[System.Serializable]
public class FriendLevelUpPanelBuyBtn : MonoBehaviour {
	public FriendLevelUpPanel friendLevelUpPanel;
	public GameObject tutorial;

	public EFriendLevelUpBuyBtnType btnType = EFriendLevelUpBuyBtnType.eFLUB_Cash;

	public virtual void OnClick () {
		
		int shopItemIndex = friendLevelUpPanel.shopItemIndex;

		if(MyInfo.gFriendInventory.GetItemCnt(ShopInfo.shopFriendList[shopItemIndex].mType) == 0)
		{
			if(EFriendLevelUpBuyBtnType.eFLUB_Cash == btnType) {
				// Only the currency this button uses is checked, against price entry 0.
				if(MyInfo.gUserInfo.GetCash() < ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[0].mPriceCash) {
					UIControl.OnLinkCash();
					return;
				}
			}
			else
			{
				if(MyInfo.gUserInfo.GetMoney() < ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[0].mPriceMoney) {
					UIControl.OnLinkMoney();
					return;
				}
			}

			ScriptFriendInfo scriptInfo = new ScriptFriendInfo();
			ShopInfo.GetScriptFriendInfo(ShopInfo.shopFriendList[shopItemIndex].mType, scriptInfo);
			OnYes();
			// During teaching with shop index 0, OnYes has already sent this same tutorial step,
			// so it is sent twice on this path.
			if(shopItemIndex == 0 && tutorial != null && LogMsgPanel.IsTeaching==true)
				tutorial.SendMessage("GotoTutorial", 40);
		}
	}
	
	public virtual void OnYes () {
		int shopItemIndex = friendLevelUpPanel.shopItemIndex;
		if(shopItemIndex == 0 && tutorial != null && LogMsgPanel.IsTeaching==true)
			tutorial.SendMessage("GotoTutorial", 40);	
		BuyFriend(shopItemIndex, false, 0);
	}
	
	public virtual void BuyFriend (int index, bool equip, int equipSlotIndex) {
		int useCashValue = 0;
		int useMoneyValue = 0;
		
		// Only the currency that matches btnType is set; the other stays 0 in the request.
		if(EFriendLevelUpBuyBtnType.eFLUB_Cash == btnType)
			useCashValue = ShopInfo.shopFriendList[index].mWeaponPrice[0].mPriceCash;
		else
			useMoneyValue = ShopInfo.shopFriendList[index].mWeaponPrice[0].mPriceMoney;
		
		ScriptFriendInfo scriptInfo = new ScriptFriendInfo();
		ShopInfo.GetScriptFriendInfo(ShopInfo.shopFriendList[index].mType, scriptInfo);

		if (MyInfo.gUseNetwork)
		{
			// Requests one unit as a count-type item, paying the single currency chosen above.
			MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(ShopInfo.shopFriendList[index].mType, (byte)(EItemValueType.eIVT_Cnt), 1, useCashValue, useMoneyValue, 0, 0);
		}
		else
		{
			if(EFriendLevelUpBuyBtnType.eFLUB_Cash == btnType)
				MyInfo.gUserInfo.SubtractCash(useCashValue);
			else
				MyInfo.gUserInfo.SubtractMoney(useMoneyValue);
			
			// 미션 정보 갱신.
			GameObject missionDetailPanelObj = GameObject.Find("MissionDetailPanel");
			// Refreshes the mission panel, which is looked up by name.
			missionDetailPanelObj.SendMessage("InitPopupPanel", 15);
			missionDetailPanelObj.SendMessage("InitPopupPanel", 14);
			
			// A new friend starts with the bonus type and value from its script data.
			MyInfo.gFriendInventory.AddItem(ShopInfo.shopFriendList[index].mType, 1, (byte)scriptInfo.mBonusAbilityType, scriptInfo.mBonusAbilityValue);
			
			// Mission counters in PlayerPrefs: PetLevel is keyed by shop index and starts from 0,
			// and the mFriendNum total rises by one.
			int missionValue = PlayerPrefs.GetInt("PetLevel" + (index));
			missionValue++;
			PlayerPrefs.SetInt("PetLevel" + (index), missionValue);
	
			//3명의 펫 얻기.
			PlayerPrefs.SetInt("mFriendNum"	, PlayerPrefs.GetInt("mFriendNum", 0) + 1);
			
			missionDetailPanelObj.SendMessage("InitPopupPanel", 20);
			missionDetailPanelObj.SendMessage("InitPopupPanel", 21);
			
			// Equips only on request. OnYes always passes false.
			if(equip == true)
				MyInfo.gFriendInventory.EquipItem(equipSlotIndex, ShopInfo.shopFriendList[index].mType);
			
			UIControl.OnPacketEvent("OnAddFriend", ShopInfo.shopFriendList[index].mType);
		}
	}

}
