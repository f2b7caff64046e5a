/*
 * Equips or unequips a cell's friend in the slot chosen by StatePanelFriendBtn.selectedSlotIndex,
 * changing the friend inventory at once and deferring the server update. RequestEquipItem only
 * sets the shared static equipPacketSendTime to a future time when networking is on; Update sends
 * the equip packets once that time has passed, then resets it to 0.
 */
using UnityEngine;

[System.Serializable]
public class FriendShopPanelSelectBtn : MonoBehaviour
{
	public FriendShopPanelItemBtn friendShopPanelItemBtn;
	public GameObject tutorial;
	[HideInInspector]
	public LocalTime localUpdateTime;
	[System.NonSerialized]
	public static	float equipPacketSendTime;
	
	public	void OnClick()
	{
		int selectedSlotIndex = StatePanelFriendBtn.selectedSlotIndex;
		
		int shopItemIndex = friendShopPanelItemBtn.shopItemIndex;
		
		// Clicking the friend already in the selected slot unequips it; any other friend is
		// equipped into that slot, and the timer starts only when EquipItem succeeds.
		if (ShopInfo.shopFriendList[shopItemIndex].mType == MyInfo.gFriendInventory.mEquipedFriendType[selectedSlotIndex]) {
			/* 서버에다 보내지 않고 메모리에서 강제로 해제 */
			MyInfo.gFriendInventory.UnequipItem( MyInfo.gFriendInventory.mEquipedFriendType[selectedSlotIndex] );

			/* Packet 통신 시작 */ RequestEquipItem();
		} else {
			if (MyInfo.gFriendInventory.EquipItem(selectedSlotIndex, ShopInfo.shopFriendList[shopItemIndex].mType) == true)
			{
				/* Packet 통신 시작 */ RequestEquipItem();
			}
		}
		
		//tutor 
		if(shopItemIndex == 0)
			 tutorial = GameObject.Find("ToturialPanel");
		

		// The tutorial panel is found by name only for cell 0; other cells use the inspector
		// field.
		if (tutorial != null && true == LogMsgPanel.IsTeaching)
		{
			tutorial.SendMessage("GotoTutorial",12);
		}
		
	}

	public	void RequestEquipItem()
	{
		if (true == MyInfo.gUseNetwork)
		{
			// Each change pushes the send time forward, so quick repeated changes end in one pair
			// of packets.
			equipPacketSendTime = Time.time + Define.EQUIP_UPDATE_TIME_SECOND;
		}
	}

	public	void Update()
	{
		if (false == Define.IsUpdateTime(0.1f, localUpdateTime))
			return;

		// 0 means no send is pending.
		if (equipPacketSendTime != 0 && false == (equipPacketSendTime > Time.time))
	    {
			// Both slots are sent, as a change to the other slot may still be waiting.
			MyInfo.gPacketProcess.send_CS_R_EQUIP_ITEM(MyInfo.gFriendInventory.mEquipedFriendType[0], (byte)eEquipSlotIndex.eESI_Friend01);
			MyInfo.gPacketProcess.send_CS_R_EQUIP_ITEM(MyInfo.gFriendInventory.mEquipedFriendType[1], (byte)eEquipSlotIndex.eESI_Friend02);
			
			equipPacketSendTime = 0;
	    }
	}
}
