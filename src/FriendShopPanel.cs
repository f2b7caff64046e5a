/*
 * Drives the friend shop screen. It opens the scene and pre-selects a shop index, and on fade-in
 * and on purchase or level-up events it refreshes every FriendShopPanelItemBtn under it. It also
 * runs a pending post-purchase callback once.
 */
using UnityEngine;
using System;
using Boo.Lang;
 
[System.Serializable]
public class FriendShopPanel : MonoBehaviour
{
	public FriendShopInforPanel inforPanel;
	public AudioClip audioClip;
	[HideInInspector]
	public Action<int> fpPurchaseAfterEquip;
	
	public virtual void OnFadeIn() { UpdateInfo(); }
	
	public virtual void OpenPanelParam(int index)
	{
		UIControl.OpenUIScene(EUIState.eUIS_FriendShop);
		// Only the first button whose shopItemIndex matches receives Select; with no match, the
		// scene opens without a selection change.
		FriendShopItemBtn[] btns = gameObject.GetComponentsInChildren<FriendShopItemBtn>() as FriendShopItemBtn[];	
		
		for(int i=0; i<btns.Length; i++)
		{
			if(index == btns[i].shopItemIndex)
			{
				btns[i].gameObject.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
	}
	
	// 구매를 통해 이벤트가 활성화
	public virtual void OnFriendLevelUp(int type)
	{
		SystemLog.AddLog("宠物等级升高.");
		UpdateInfo();
		BonusManager.UpdateBonusInfo();
		
		NGUITools.PlaySound(audioClip, 1f, 1f);
	}
	
	public virtual void OnAddFriend(int type)
	{
		SystemLog.AddLog("宠物增加.");
		
		// The callback runs with the new friend's type and is then cleared, so it fires for a
		// single purchase only.
		if(null != fpPurchaseAfterEquip)
		{
			fpPurchaseAfterEquip.Call(new object[] { type });
			fpPurchaseAfterEquip = null;
		}
		UpdateInfo();
		BonusManager.UpdateBonusInfo();
		
		NGUITools.PlaySound(audioClip, 1f, 1f);
	}
		
	public virtual void UpdateInfo()
	{
		FriendShopPanelItemBtn[] btns = 
			gameObject.GetComponentsInChildren<FriendShopPanelItemBtn>();
		
		for(int i=0; i<btns.Length; i++) btns[i].SetItemInfo();
	}
}
