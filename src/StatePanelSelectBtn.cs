/*
 * Selects a pet slot. Until the CanPurchase pref is 1, it only shows a toast. After that it stores
 * the slot's equipIndex in StatePanelFriendBtn.selectedSlotIndex. Outside the friend shop it also
 * opens the shop panel on the pet equipped in that slot.
 */
using UnityEngine;

[System.Serializable]
public class StatePanelSelectBtn : MonoBehaviour
{
	public StatePanelFriendBtn  statePanelFriendBtn;
	
	public GameObject	openPanelObj;
	public GameObject   tutorial;
	
	public virtual void  OnClick (  )  {
		if (PlayerPrefs.GetInt("CanPurchase", 0) != 1)
		{
			tutorial.SendMessage("ShowToast", "请先点击开始游戏，完成教程。");
			return;
		}
		
		StatePanelFriendBtn.selectedSlotIndex = statePanelFriendBtn.equipIndex;
		
		if (EUIState.eUIS_FriendShop != UIControl.GetUIState())
		{
			int index = ShopInfo.GetFriendShopIndex(MyInfo.gFriendInventory.mEquipedFriendType[statePanelFriendBtn.equipIndex]);	// 현재 착용중인 펫의 상점 인덱스를 획득
			// A negative index opens nothing. While teaching, the tutorial moves to step 2 only
			// for slot 1.
			if (index < 0)
				index = 0;
			else
			{
				openPanelObj.SendMessage("OpenPanelParam", index, SendMessageOptions.DontRequireReceiver); // 해당 상품을 탭해서 상점 팝업을 연다.
				if(tutorial != null && LogMsgPanel.IsTeaching && statePanelFriendBtn.equipIndex == 1)
				{
					tutorial.SendMessage("GotoTutorial", 2);
				}
			}
		}
	}
}
