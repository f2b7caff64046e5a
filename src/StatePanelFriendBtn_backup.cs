/*
 * Runs one pet slot of the state panel, chosen by equipIndex. It shows the equipped pet as a 3D
 * clone, keeps the level label and parts matched to the inventory, and handles equipping,
 * unequipping and buying in the friend shop. Update polls MyInfo.gFriendInventory about every 0.1
 * s and reacts when the equipped type or its count changes. Equip packets are not sent at once:
 * RequestEquipItem sets a send time, and Update sends the current type when that time passes. So
 * several changes within the delay produce one packet.
 */
using UnityEngine;

[System.Serializable]
public class StatePanelFriendBtn_backup : MonoBehaviour
{
	public GameObject	openPanelObj;
	/// <summary>
	/// Indexes mEquipedFriendType. Update sends the main-pet packet for 0 and the sub-pet packet
	/// for 1.
	/// </summary>
	public int			equipIndex;

	
	public UISprite changeIcon;
	[HideInInspector]
	public FriendDef tempFriendDef;
	[HideInInspector]
	public FriendRush tempFriendRush;
	[HideInInspector]
	public FriendShot tempFriendShot;
	[HideInInspector]
	public FriendSub tempFriendSub;
	
	/// <summary>
	/// The last type shown, starting at 0 (empty). The first Update that finds a pet equipped
	/// therefore calls Show3DObject.
	/// </summary>
	public int localItemType = 0;
	/// <summary>
	/// The last level shown. It is reset to 0 on equip changes so the next Update rewrites the
	/// label and readjusts parts.
	/// </summary>
	public int localLevel;
	[HideInInspector]
	public int tempFriendType;
	[HideInInspector]
	public int tempLevel;

	public UILabel	levelLbl	= null;

	/// <summary>
	/// Holds prefabs in the Inspector. Awake replaces each entry with its own clone, so afterwards
	/// the array holds scene instances.
	/// </summary>
	public GameObject[] friendObjList;
	/// <summary>
	/// The clone currently shown, taken from friendObjList.
	/// </summary>
	public GameObject	equipedfriendObj	= null;
	public GameObject 	arrowIconObj 		= null;
	
	public FriendShopInforPanel friendShopInforPanel;
	public FriendShopBuyBtn friendShopBuyBtn;
	public FriendShopPanel friendShopPanel;
	
	public GameObject	levelUpEffectObj;
	
	[HideInInspector]
	public float equipPacketSendTime = 0;
	
	[HideInInspector]
	public LocalTime localUpdateTime;
	[HideInInspector]
	public PacketProcess packetProcess;

	public virtual void  Awake (  )  {
		packetProcess = (PacketProcess)FindObjectOfType(typeof(PacketProcess));
		
		// Hidden at start; Update and Show3DObject show it for an empty slot.
		arrowIconObj.SetActive(false);
		for(int i = 0; i < friendObjList.Length; ++i)
		{
			// Each clone is hidden, parented under this button and set to local position (0, 0,
			// -10) and scale (54, 54, 1), one axis at a time.
			friendObjList[i] = (GameObject)Instantiate(friendObjList[i]);
			
			friendObjList[i].SetActive(false);
			friendObjList[i].transform.parent = gameObject.transform;
			
			Vector3 pos = friendObjList[i].transform.localPosition;
			pos.x = 0;
			friendObjList[i].transform.localPosition = pos;
			
			pos = friendObjList[i].transform.localPosition;
			pos.y = 0;
			friendObjList[i].transform.localPosition = pos;
			
			pos = friendObjList[i].transform.localPosition;
			pos.z = -10;
			friendObjList[i].transform.localPosition = pos;
			
			Vector3 scale = friendObjList[i].transform.localScale;
			scale.x = 54;
			friendObjList[i].transform.localScale = scale;
			
			scale = friendObjList[i].transform.localScale;
			scale.y = 54;
			friendObjList[i].transform.localScale = scale;
			
			scale = friendObjList[i].transform.localScale;
			scale.z = 1;
			friendObjList[i].transform.localScale = scale;
			
			Quaternion rot = friendObjList[i].transform.localRotation;
			rot.y = 180;
			friendObjList[i].transform.localRotation = rot;
		}
		
		
	}

	public virtual void  Start (  )  {
		levelLbl.enabled = false;
	}
	
	/// <summary>
	/// Tries the four pet components in order, FriendDef, FriendRush, FriendShot, FriendSub, and
	/// returns the first one's FriendType. A clone with none of them yields 0, the empty type.
	/// Found components are left in the temp fields.
	/// </summary>
	int GetFriendType(int index)
	{
		int FriendType = 0;
		
		tempFriendDef = (FriendDef)friendObjList[index].GetComponent(typeof(FriendDef));
		if (null != tempFriendDef)
			FriendType = (int)tempFriendDef.FriendType;
		else
		{
			tempFriendRush = (FriendRush)friendObjList[index].GetComponent(typeof(FriendRush));
			if (null != tempFriendRush)
				FriendType = (int)tempFriendRush.FriendType;
			else
			{
				tempFriendShot = (FriendShot)friendObjList[index].GetComponent(typeof(FriendShot));
				if (null != tempFriendShot)
					FriendType = (int)tempFriendShot.FriendType;
				else
				{
					tempFriendSub= (FriendSub)friendObjList[index].GetComponent(typeof(FriendSub));
					if (null != tempFriendSub)
						FriendType = (int)tempFriendSub.FriendType;
				}
			}
		}
		
		
		return FriendType;
	}
	
	/// <summary>
	/// Passes localLevel to whichever of the four pet components the shown clone has, checked in
	/// the same order as GetFriendType.
	/// </summary>
	void AdjustParts()
	{
		tempFriendDef = (FriendDef)equipedfriendObj.GetComponent(typeof(FriendDef));
		if (null != tempFriendDef)
			tempFriendDef.AdjustParts(localLevel);
		else
		{
			tempFriendRush = (FriendRush)equipedfriendObj.GetComponent(typeof(FriendRush));
			if (null != tempFriendRush)
				tempFriendRush.AdjustParts(localLevel);
			else
			{
				tempFriendShot = (FriendShot)equipedfriendObj.GetComponent(typeof(FriendShot));
				if (null != tempFriendShot)
					tempFriendShot.AdjustParts(localLevel);
				else
				{
					tempFriendSub= (FriendSub)equipedfriendObj.GetComponent(typeof(FriendSub));
					if (null != tempFriendSub)
						tempFriendSub.AdjustParts(localLevel);
				}
			}
		}
	}
		
	/// <summary>
	/// Type 0 shows the empty icon and the arrow. Any other type hides the current clone and shows
	/// the first clone whose type matches.
	/// </summary>
	public virtual void  Show3DObject ( int itemType  )
	{
		if (0 == itemType)
		{
			changeIcon.enabled = true;
			changeIcon.spriteName = "EmptyFriendIcon";
			changeIcon.MakePixelPerfect();
			levelLbl.enabled = false;
			
			equipedfriendObj.SetActive(false);
			arrowIconObj.SetActive(true);
		}
		else
		{
			if (null != equipedfriendObj)
				equipedfriendObj.SetActive(false);
			
			// If no clone matches, nothing is shown and the icon and label keep their previous
			// state.
			for(int i = 0; i < friendObjList.Length; ++i)
			{
				tempFriendType = GetFriendType(i);
				if (itemType == tempFriendType)
				{
					changeIcon.enabled = false;
					levelLbl.enabled = true;
					
					equipedfriendObj = friendObjList[i];
					equipedfriendObj.SetActive(true);
					arrowIconObj.SetActive(false);
					break;
				}
			}
		}
	}

	/// <summary>
	/// For a nonzero type this only resizes the icon and enables the label, and only when the type
	/// is in ShopInfo.shopFriendList; the sprite name is not changed.
	/// </summary>
	public virtual void  Show2DImage ( int itemType  )
	{
		if (0 == itemType)
		{
			changeIcon.spriteName = "EmptyFriendIcon";
			changeIcon.MakePixelPerfect();
			levelLbl.enabled = false;
		}
		else
		{
			for(int i = 0; i < ShopInfo.shopFriendList.Length; ++i)
			{
				if (itemType == ShopInfo.shopFriendList[i].mType)
				{
					changeIcon.MakePixelPerfect();
					levelLbl.enabled = true;
					break;
				}
			}
		}
	}

	public virtual void  Update (  )  {
		// The rest runs at most about every 0.1 s, tracked in localUpdateTime, and is skipped
		// whenever UIControl.DoSkip(10) returns true.
		if (false == Define.IsUpdateTime(0.1f, localUpdateTime))
			return;
		
		if (UIControl.DoSkip(10))
			return;
			
		// In the friend shop an empty slot shows its arrow; on any other screen the arrow is
		// hidden.
		if (EUIState.eUIS_FriendShop == UIControl.GetUIState())
		{
			if (0 == MyInfo.gFriendInventory.mEquipedFriendType[equipIndex] && false == arrowIconObj.active)
				arrowIconObj.SetActive(true);
		}
		else
		{
			if (arrowIconObj.active)
				arrowIconObj.SetActive(false);
		}
		
		// 펫 교체 여부
		if (localItemType != MyInfo.gFriendInventory.mEquipedFriendType[equipIndex])
		{
			localItemType = MyInfo.gFriendInventory.mEquipedFriendType[equipIndex];
			Show3DObject(localItemType);
		}
		
		// 펫 레벨업, 레벨다운 여부
		if (0 != MyInfo.gFriendInventory.mEquipedFriendType[equipIndex])
		{
			// The item count of the equipped type serves as its level. A count of 3 shows "Lv. 3",
			// while 0 gives "Lv. " because "#" prints nothing for zero.
			tempLevel = MyInfo.gFriendInventory.GetItemCnt(MyInfo.gFriendInventory.mEquipedFriendType[equipIndex]);
			if (localLevel != tempLevel)
			{
				localLevel = tempLevel;
				levelLbl.text = "Lv. " + localLevel.ToString("#");
				
				AdjustParts();
			}
		}
		
		// Fires once the scheduled time has passed. Indexes other than 0 and 1 send nothing but
		// still clear the schedule.
		if (0 != equipPacketSendTime && equipPacketSendTime <= Time.time)
		{
			if (0 == equipIndex)
				packetProcess.send_CS_R_EQUIP_ITEM(MyInfo.gFriendInventory.mEquipedFriendType[equipIndex], (int)ELocalItemType.eLIT_Friend);	// 주펫
			else if (1 == equipIndex)
				packetProcess.send_CS_R_EQUIP_ITEM(MyInfo.gFriendInventory.mEquipedFriendType[equipIndex], (int)ELocalItemType.eLIT_FriendSub);	// 부펫
			equipPacketSendTime = 0;
		}
		
	}

	/// <summary>
	/// In the friend shop, acts on the item selected in friendShopInforPanel. An occupied slot is
	/// emptied. For an empty slot, a pet not yet owned is bought if its script info has a type, and
	/// an owned pet is equipped. Outside the shop, the click opens the shop panel on the equipped
	/// pet's entry.
	/// </summary>
	public virtual void  OnClick (  )  {
		if (EUIState.eUIS_FriendShop == UIControl.GetUIState())
		{
			int index = friendShopInforPanel.selectedShopItemIndex;
			ScriptFriendInfo tempFriendInfo = new ScriptFriendInfo();
			ShopInfo.GetScriptFriendInfo(ShopInfo.shopFriendList[index].mType, tempFriendInfo);
			
			if (0 != MyInfo.gFriendInventory.mEquipedFriendType[equipIndex])
			{
				MyInfo.gFriendInventory.UnequipItem(MyInfo.gFriendInventory.mEquipedFriendType[equipIndex]);
				RequestEquipItem();
				
				localLevel = 0;
			}
			else
			{
				if (0 == MyInfo.gFriendInventory.GetItemCnt(ShopInfo.shopFriendList[index].mType))	// 펫 미 보유
				{
					if (0 != tempFriendInfo.mType)	// 구매 가능
						OnYes();
				}
				else	// 펫 보유
				{
					if (true == MyInfo.gFriendInventory.EquipItem(equipIndex, ShopInfo.shopFriendList[index].mType))
					{
						if (0 != tempFriendInfo.mType)
							SystemLog.AddLog(tempFriendInfo.mMsg);
						else
							SystemLog.AddLog("脚本错误.");

						RequestEquipItem();
						
						localLevel = 0;
					}
				}
			}
		}
		else
		{
			// A negative shop index opens nothing.
			int index = ShopInfo.GetFriendShopIndex(MyInfo.gFriendInventory.mEquipedFriendType[equipIndex]);	// 현재 착용중인 펫의 상점 인덱스를 획득
			if (index < 0)
				index = 0;
			else
				openPanelObj.SendMessage("OpenPanelParam", index, SendMessageOptions.DontRequireReceiver); // 해당 상품을 탭해서 상점 팝업을 연다.
		}
	}

	/// <summary>
	/// Buys the selected pet for this slot. With networking on, EquipFriend is also stored in
	/// friendShopPanel.fpPurchaseAfterEquip.
	/// </summary>
	public virtual void  OnYes (  )  {
		
		int index = friendShopInforPanel.selectedShopItemIndex;
		friendShopBuyBtn.BuyFriend(index, true, equipIndex);
		if (MyInfo.gUseNetwork)
			friendShopPanel.fpPurchaseAfterEquip = EquipFriend;
	}
	
	/// <summary>
	/// Offline no send time is set, so no equip packet goes out.
	/// </summary>
	public virtual void  RequestEquipItem (  )  {
		
		if (MyInfo.gUseNetwork)
			equipPacketSendTime = Time.time + Define.EQUIP_UPDATE_TIME_SECOND;

	}
	/// <summary>
	/// Equips friendType in this slot. On success it logs the pet's message, or the fixed error
	/// text when the script info has type 0, then schedules the equip packet.
	/// </summary>
	public virtual void  EquipFriend ( int friendType  )  {
		ScriptFriendInfo tempFriendInfo = new ScriptFriendInfo();
		ShopInfo.GetScriptFriendInfo(friendType, tempFriendInfo);
		
		if (true == MyInfo.gFriendInventory.EquipItem(equipIndex, friendType))
		{
			if (0 != tempFriendInfo.mType)
				SystemLog.AddLog(tempFriendInfo.mMsg);
			else
				SystemLog.AddLog("脚本错误.");
			
			RequestEquipItem();
		}
	}

	/// <summary>
	/// Restarts the level-up effect by turning it off and on, but only when the leveled type is the
	/// one in this slot.
	/// </summary>
	public virtual void  OnFriendLevelUp ( int type  )  {
		if (type == MyInfo.gFriendInventory.mEquipedFriendType[equipIndex])
		{
			levelUpEffectObj.SetActive(false);
			levelUpEffectObj.SetActive(true);
		}
	}
}
