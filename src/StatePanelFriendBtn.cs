/*
 * Runs one equipped-friend slot, selected by equipIndex, on the state panel. Awake clones each
 * friend prefab under this button. Update, throttled by Define.IsUpdateTime and UIControl.DoSkip,
 * shows the model for the type equipped in that slot and refreshes its level label and parts. It
 * also moves the arrow icon to the slot picked in the friend shop and sends a delayed equip
 * packet. The click and purchase paths change MyInfo.gFriendInventory and call RequestEquipItem,
 * which schedules that packet.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class StatePanelFriendBtn : MonoBehaviour  
{
	public GameObject openPanelObj;
	
	/// <summary>
	/// Index into MyInfo.gFriendInventory.mEquipedFriendType for this slot; Update sends a packet
	/// only for 0 or 1.
	/// </summary>
	public int		equipIndex;
	public UISprite		changeIcon;
	public int		localItemType;
	public UILabel	        levelLbl;
	public GameObject[]	friendObjList;
	public GameObject       equipedfriendObj;
	public GameObject	arrowIconObj;	
	
	[HideInInspector]
	public FriendDef 	 tempFriendDef;
	[HideInInspector]
	public FriendRush  	 tempFriendRush;
	[HideInInspector]
	public FriendShot  	 tempFriendShot;
	[HideInInspector]
	public FriendSub   	 tempFriendSub;
	
	public int		tempFriendType;
	public int		localLevel;
	[HideInInspector]
	public int		tempLevel;
	
	/// <summary>
	/// Time.time at which the pending equip packet is due; 0 means none is pending.
	/// </summary>
	[HideInInspector]
	public float	  	 equipPacketSendTime;
	
	[HideInInspector]
	public LocalTime 	 localUpdateTime;
	
	[HideInInspector]
	public PacketProcess	 packetProcess;
	
	public FriendShopInforPanel	friendShopInforPanel;
	public FriendShopBuyBtn		friendShopBuyBtn;
	
	public FriendShopPanel	friendShopPanel;
		
	[System.NonSerialized]
	public static int		selectedSlotIndex;
	
	public new void Awake() 
	{  
		packetProcess	= (PacketProcess)FindObjectOfType(typeof(PacketProcess));
		
		arrowIconObj.SetActive(false);
		
		// Replaces each prefab entry with a clone parented to this button, at local position (0,
		// 0, -10) and scale 54, so later lookups work on the clones.
		for( int i=0; i < friendObjList.Length; i++)
		{
			friendObjList[i]	= (GameObject)Instantiate( friendObjList[i]);
			friendObjList[i].transform.parent	= this.gameObject.transform;
			
			friendObjList[i].transform.localPosition = new Vector3( 0, 0, -10);
			friendObjList[i].transform.localScale = new Vector3( 54, 54, 1);
			Quaternion localRotation = friendObjList[i].transform.localRotation;
			localRotation.y = 180;
			friendObjList[i].transform.localRotation = localRotation;
		}				
	}
	
	public new void Start() 
	{		
		levelLbl.enabled	= false;
		
		for( int i=0; i < friendObjList.Length; i++) friendObjList[i].SetActive(false);
	}
	
	/// <summary>
	/// Checks FriendDef, FriendRush, FriendShot and FriendSub in that order and returns the first
	/// one's type, or None if the object has none of them; each check also overwrites the matching
	/// temp field.
	/// </summary>
	int GetFriendType( int index)
	{
		tempFriendDef = (FriendDef) friendObjList[index].GetComponent(typeof(FriendDef));
		if( null != tempFriendDef)
			return (int)tempFriendDef.FriendType;

		tempFriendRush = (FriendRush) friendObjList[index].GetComponent(typeof(FriendRush));
		if( null != tempFriendRush)
			return (int)tempFriendRush.FriendType;

		tempFriendShot = (FriendShot) friendObjList[index].GetComponent(typeof(FriendShot));
		if( null != tempFriendShot)
			return (int)tempFriendShot.FriendType;

		tempFriendSub = (FriendSub) friendObjList[index].GetComponent(typeof(FriendSub));
		if( null != tempFriendSub)
			return (int)tempFriendSub.FriendType;		
		
		return (int)eFriendType.None;		
	}

	/// <summary>
	/// Passes localLevel to the first friend component found on the equipped object, using the same
	/// order as GetFriendType.
	/// </summary>
	void AdjustParts()
	{
		tempFriendDef = (FriendDef) equipedfriendObj.GetComponent(typeof(FriendDef));
		if( null != tempFriendDef)
		{
			tempFriendDef.AdjustParts( localLevel);
			return;
		}

		tempFriendRush = (FriendRush) equipedfriendObj.GetComponent(typeof(FriendRush));
		if( null != tempFriendRush) 
		{
			tempFriendRush.AdjustParts( localLevel);
			return;
		}

		tempFriendShot = (FriendShot) equipedfriendObj.GetComponent(typeof(FriendShot));
		if( null != tempFriendShot)
		{
			tempFriendShot.AdjustParts( localLevel);
			return;
		}

		tempFriendSub = (FriendSub) equipedfriendObj.GetComponent(typeof(FriendSub));
		if( null != tempFriendSub) 
		{
			tempFriendSub.AdjustParts( localLevel);
			return;
		}
	}
	
	public void Show3DObject( int itemType)
	{
		Debug.Log(itemType);
		// For a real type, hides the current model and shows the first clone whose type matches;
		// if no clone matches, the old model stays hidden and the icon and label are left
		// unchanged.
		if( itemType != (int)eFriendType.None)
		{
			if( null != equipedfriendObj)
				equipedfriendObj.SetActive(false);
			
			for( int i=0; i < friendObjList.Length; i++)
			{
				tempFriendType	= GetFriendType( i);
				
				if( itemType == tempFriendType)
				{
					changeIcon.enabled	= false;
            Debug.Log(i);
					levelLbl.enabled        = true;
					
					equipedfriendObj = friendObjList[i];
					equipedfriendObj.SetActive(true);
					
					break;
				}
			}
		}
		else
		{
			// Type None shows the empty-slot sprite in place of a model and hides the level label.
			changeIcon.enabled	= true;
			changeIcon.spriteName	= "EmptyFriendIcon";
			
			changeIcon.MakePixelPerfect();
			levelLbl.enabled	= false;
		
			equipedfriendObj.SetActive(false);
		}
	}

	public void Show2DImage( int itemType)
	{
		if( itemType	!= (int)eFriendType.None)
		{
			// The level label is enabled only if the type is found in ShopInfo.shopFriendList.
			for( int i=0; i < ShopInfo.shopFriendList.Length; i++)
			{
				if( itemType == ShopInfo.shopFriendList[i].mType)
				{	
					changeIcon.MakePixelPerfect();

					levelLbl.enabled	= true;
					break;
				}
			}
		}
		else
		{
			changeIcon.spriteName	= "EmptyFriendIcon";
			
			changeIcon.MakePixelPerfect();
			levelLbl.enabled	= false;
		}
	}
	
	public new void Update()
	{
		StatePanelFriendBtn thisInstance = this;

		// Nothing below runs on calls that Define.IsUpdateTime rejects for the 0.1 interval, or on
		// frames UIControl.DoSkip(10) reports.
		if( !Define.IsUpdateTime( 0.1f, localUpdateTime))
			return;
		
		if( UIControl.DoSkip( 10)) return;
		
		/// show ArrowIcon
		if( EUIState.eUIS_FriendShop == UIControl.GetUIState())
		{
			if( selectedSlotIndex == equipIndex)
			{
				if( !arrowIconObj.activeSelf)
					arrowIconObj.SetActive( true);
			}
			else
			{
				if( arrowIconObj.activeSelf)
		 			arrowIconObj.SetActive( false);
			}
		}
		else
		{
			if( arrowIconObj.activeSelf)
	 			arrowIconObj.SetActive( false);
		}
		
				
		/// re-input
		if( localItemType != MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex])
		{
			localItemType	= MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex];	
		
			Show3DObject( localItemType);
		}
		
		/// update Level
		if( MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex] != (int)eFriendType.None)
		{				
			// The item count of the equipped type is used as its level; when it changes, the label
			// text and the model parts are updated together.
			tempLevel = MyInfo.gFriendInventory.GetItemCnt( MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex]);			
					
			if( localLevel != tempLevel)
			{
				localLevel		= tempLevel;   
				levelLbl.text		= "Lv. " + localLevel.ToString( "#");
				
				thisInstance.AdjustParts();
			}		
		}
		
		/// send
		if( 0 != equipPacketSendTime)
		{
			if( equipPacketSendTime <= Time.time)
			{
				if( equipIndex == 0)
					packetProcess.send_CS_R_EQUIP_ITEM(	MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex], (int)eEquipSlotIndex.eESI_Friend01);  
				else if( 1 == equipIndex)
					packetProcess.send_CS_R_EQUIP_ITEM( MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex], (int)eEquipSlotIndex.eESI_Friend02);  
				
				equipPacketSendTime	= 0;
			}	
		}
	}
	
	/// <summary>
	/// In the friend shop, a filled slot is emptied; an empty slot is either bought into through
	/// OnYes when none are owned, or equipped from the inventory. Outside the shop, the click opens
	/// the shop panel at this slot's friend, or at index 0 if that friend is not listed.
	/// </summary>
	public void OnClick_disabled()
	{
		StatePanelFriendBtn thisInstance = this;

		int friendShopIndex;
		
		if( EUIState.eUIS_FriendShop == UIControl.GetUIState())	
		{
			friendShopIndex = friendShopInforPanel.selectedShopItemIndex;
			
			ScriptFriendInfo	scriptFriendInfo = new ScriptFriendInfo();			
			ShopInfo.GetScriptFriendInfo( 
				ShopInfo.shopFriendList[ friendShopIndex].mType,
				scriptFriendInfo);
			
			if( MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex] != (int)eFriendType.None)			
			{
				MyInfo.gFriendInventory.UnequipItem( MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex]);
				thisInstance.RequestEquipItem();
				
				// Resetting the cached level makes the next Update rewrite the label and parts.
				localLevel	= 0;
			}
			else
			{			
				if( 0 == MyInfo.gFriendInventory.GetItemCnt( ShopInfo.shopFriendList[ friendShopIndex].mType))
				{					
					if( scriptFriendInfo.mType != (int)eFriendType.None)
						thisInstance.OnYes();
				}
				else if( MyInfo.gFriendInventory.EquipItem( equipIndex, ShopInfo.shopFriendList[ friendShopIndex].mType))
				{
		        		if( scriptFriendInfo.mType != (int)eFriendType.None)
						SystemLog.AddLog( scriptFriendInfo.mMsg);
					else
						SystemLog.AddLog( "脚本错误.");			
						
					thisInstance.RequestEquipItem();
					localLevel	= 0;
				}		
			}
		}
		else
		{
			friendShopIndex	= ShopInfo.GetFriendShopIndex( MyInfo.gFriendInventory.mEquipedFriendType[ equipIndex]);
			if( friendShopIndex < 0)
				friendShopIndex	= 0;

			openPanelObj.SendMessage( "OpenPanelParam", friendShopIndex, SendMessageOptions.DontRequireReceiver);	
		}		
	}

	/// <summary>
	/// Buys the friend selected in the shop for this slot. With networking on, EquipFriend is
	/// assigned to the shop panel's purchase-after-equip callback.
	/// </summary>
	public void OnYes()
	{
		int	friendShopIndex	= friendShopInforPanel.selectedShopItemIndex;
				
		friendShopBuyBtn.BuyFriend( friendShopIndex, true, equipIndex);		

		if( MyInfo.gUseNetwork)
			friendShopPanel.fpPurchaseAfterEquip	= EquipFriend;		
	}
		
	/// <summary>
	/// Each call moves the send time to now plus Define.EQUIP_UPDATE_TIME_SECOND, so rapid changes
	/// lead to one packet after the last one; nothing is scheduled offline.
	/// </summary>
	public void RequestEquipItem()
	{
		if( MyInfo.gUseNetwork) 
			equipPacketSendTime = Time.time + Define.EQUIP_UPDATE_TIME_SECOND;
	}		
	
	/// <summary>
	/// Equips friendType into this slot and logs its script message, or a fixed error text if no
	/// script info is found; a packet is scheduled only if the equip succeeds.
	/// </summary>
	public void EquipFriend( int friendType)
	{
		ScriptFriendInfo	scriptFriendInfo = new ScriptFriendInfo();	
		ShopInfo.GetScriptFriendInfo( friendType, scriptFriendInfo);		
			
		if( MyInfo.gFriendInventory.EquipItem( equipIndex, friendType))		
		{
			if( scriptFriendInfo.mType != (int)eFriendType.None)
				SystemLog.AddLog( scriptFriendInfo.mMsg);
			else
				SystemLog.AddLog( "脚本错误.");			
				
			RequestEquipItem();
		}
	}
}
