using System;
using UnityEngine;

[System.Serializable]
public class FriendLevelUpPanelCashBtn : MonoBehaviour {
	public FriendLevelUpPanel friendLevelUpPanel;
	
	/// <summary>
	/// Buys one bonus ability level for the panel's friend, paid in cash. The price is the unit
	/// cash price × the current bonus value. OnClick checks ownership and balance, then fills the
	/// popup info and calls OnYes. OnYes repeats the ownership and max checks and then either sends
	/// an upgrade request or applies it locally.
	/// </summary>
	public virtual void OnClick () {
		InvenItemInfo tmpInvenItemInfo = new InvenItemInfo();
		// When the unit price is 0, the lookup and balance check are skipped, so the max check
		// below reads a freshly constructed info.
		if(Define.PRICE_FRIEND_BONUSABILITY_UP_CASH != 0) {
			if(MyInfo.gFriendInventory.GetInfo(friendLevelUpPanel.friendType, tmpInvenItemInfo) == false)
				return;
			
			// A unit price of 10 at bonus value 3 requires 30 cash.
			if(MyInfo.gUserInfo.GetCash() < Define.PRICE_FRIEND_BONUSABILITY_UP_CASH*tmpInvenItemInfo.mBonusAbilityValue) {
				UIControl.OnLinkCash();
				return;
			}
		}
		
		if(Define.MAX_FRIEND_BONUSABILITY_LEVEL <= tmpInvenItemInfo.mBonusAbilityValue)
			return;

		GameObject delegatePopupMsgPanel = UIControl.GetUIGameObject(14);
		delegatePopupMsgPanel.GetComponent<InforMsgPanel>().bonusAbilityType = (byte)tmpInvenItemInfo.mBonusAbilityType;
		delegatePopupMsgPanel.GetComponent<InforMsgPanel>().curBonusAbilityValue = (byte)tmpInvenItemInfo.mBonusAbilityValue;
		OnYes();
	}
	
	public virtual void OnYes () {
		InvenItemInfo tmpInvenItemInfo = new InvenItemInfo();
		if(MyInfo.gFriendInventory.GetInfo(friendLevelUpPanel.friendType, tmpInvenItemInfo) == false)
			return;
		
		if(Define.MAX_FRIEND_BONUSABILITY_LEVEL <= tmpInvenItemInfo.mBonusAbilityValue)
			return;
		
		if (MyInfo.gUseNetwork)
		{
			// The request carries the target value (current + 1), the cash cost and 0 money.
			MyInfo.gPacketProcess.send_CS_R_UPGRADE_BONUS_ABILITY(friendLevelUpPanel.friendType, tmpInvenItemInfo.mBonusAbilityType, tmpInvenItemInfo.mBonusAbilityValue+1, Define.PRICE_FRIEND_BONUSABILITY_UP_CASH*tmpInvenItemInfo.mBonusAbilityValue, 0);
		}
		else
		{
			MyInfo.gUserInfo.SubtractCash(Define.PRICE_FRIEND_BONUSABILITY_UP_CASH*tmpInvenItemInfo.mBonusAbilityValue);
			// The offline path charges cash, adds one bonus level, records the mission counter and
			// then refreshes.
			MyInfo.gFriendInventory.AddBonusAbilityValue(friendLevelUpPanel.friendType, 1);
			
			// 펫 보옵 강화시 미션 갱신
			SavePetAbilityValue(friendLevelUpPanel.friendType);
			// 미션 정보 갱신.
			UIControl.OnPacketEvent("OnUpdateBonusAbilityLevelUp");
			GameObject missionDetailPanelObj = GameObject.Find("MissionDetailPanel");
			missionDetailPanelObj.SendMessage("InitPopupPanel", 15);
			missionDetailPanelObj.SendMessage("InitPopupPanel", 14);
		}
		
	}
	
	/// <summary>
	/// Maps each listed friend type code to its own PetAbilityValue slot, 0 through 11, and
	/// increments it. Any unlisted type increments slot 0.
	/// </summary>
	public virtual void SavePetAbilityValue(int type)
	{
		int index = 0;
		int shopItemIndex = type;
		
		switch(shopItemIndex)
		{
		case 65537:
			index = 0;
			break;
		case 65538:
			index = 1;
			break;
		case 65539:
			index = 2;
			break;
		case 65540:
			index = 3;
			break;
		case 65541:
			index = 4;
			break;
		case 65542:
			index = 5;
			break;
		case 65543:
			index = 6;
			break;
		case 65544:
			index = 7;
			break;
		case 65545:
			index = 8;
			break;
		
		case 65552:
			index = 9;
			break;
		case 65553:
			index = 10;
			break;
		case 65554:
			index = 11;
			break;
		}
		
		int missionValue = PlayerPrefs.GetInt("PetAbilityValue" + (index));
		missionValue++;
		PlayerPrefs.SetInt("PetAbilityValue" + (index), missionValue);
	}

}
