/*
 * Builds the invite list as prefab items under gridObj. It pages through MyInfo.gKakaoFriendList
 * when MyInfo.gUseKakao is set and adds fixed placeholder entries otherwise. OnFadeIn decides when
 * to rebuild, and the BottomToTop handlers drive a pull-up message label and load the next page
 * after lastDisplayIndex. Update hides loaded items that have scrolled far out of view. Inviting
 * disables an item's button and adds one coin, and a failed send re-enables the button with the
 * matching platform user ID.
 */
using UnityEngine;

[System.Serializable]
public class InviteFriendPanel : MonoBehaviour {
	
	public GameObject gridObj;
	public GameObject friendItemPfbObj;
	
	public UILabel listMsgLbl;
	
	public GameObject friendListObj;
	
	[HideInInspector]
	public LocalTime localTime;
	
	[HideInInspector]
	public PacketProcess packetProcess;
	
	[HideInInspector]
	public System.Collections.Generic.List<GameObject> frinedItemList;
	/// <summary>
	/// Index in MyInfo.gKakaoFriendList of the last friend shown; the next page starts one past it.
	/// </summary>
	[HideInInspector]
	public int lastDisplayIndex;
	
	
	//---------------------
	// MonoBehaviour 함수
	//---------------------
	public InviteFriendPanel()
	{
		frinedItemList = new System.Collections.Generic.List<GameObject>();
	}
	
	public virtual void Awake ()
	{
		packetProcess = (PacketProcess)FindObjectOfType(typeof(PacketProcess));
		listMsgLbl.enabled = false;
	}//Awake ()
	
	
	public virtual void OnFadeIn ()
	{
		// A zero value means no request has been made yet, so the first fade-in records the time
		// and always loads. Later fade-ins reload only when Define.IsUpdateTime, given the refresh
		// interval and localTime, returns true.
		if( 0 == localTime.value )
		{
			localTime.value = Time.time;
			RequestInfo();
		}
		//새로 고침.
		else if( Define.IsUpdateTime(Define.INVITE_FRIEND_REFRESH_TIME_SECOND, localTime) )
		{
			RequestInfo();
		}
	}//OnFadeIn()
	
	
	public virtual void Update ()
	{
		if( !HomeSceneMain.DoUpdate ()) { return; }
		
		//스킵이면.
		if( UIControl.DoSkip(4) )
		{
			return;
		}
		
		//친구 목록
		for( int i=0; i<frinedItemList.Count; ++i )
		{
			//700정도 내려가면 꺼준다.
			if( !(friendListObj.transform.localPosition.y + frinedItemList[i].transform.localPosition.y >= -700) )
			{
				if( frinedItemList[i].GetComponent<InviteFriendPanelFriendItem>().isCompleted )
					frinedItemList[i].SetActive(false);
			}
			//200정도 올라가면 꺼준다.
			else if( !(friendListObj.transform.localPosition.y + frinedItemList[i].transform.localPosition.y <= 200) )
			{
				if( frinedItemList[i].GetComponent<InviteFriendPanelFriendItem>().isCompleted )
					frinedItemList[i].SetActive(false);
			}
			//아니면 골라준다.
			else
				frinedItemList[i].SetActive(true);
		}
	}//Update()
	
	
	public virtual void InitFrinedItemList ()
	{
		for( int i=0; i<frinedItemList.Count; ++i )
		{
			// Detaching first removes the item from the grid at once, because Destroy only takes
			// effect at the end of the frame and a Reposition in the same frame would still lay it
			// out.
			frinedItemList[i].transform.parent = null;
			Destroy(frinedItemList[i]);
		}
		frinedItemList.Clear();
	}//InitFrinedItemList()
	
	
	public virtual void RequestInfo ()
	{
		//카카오 목록.
		if( MyInfo.gUseKakao )
		{
			InitFrinedItemList();
			// Clears the list and loads the first page from index 0, then scrolls the list back to
			// its start.
			AddFriendInfo(0);
			
			friendListObj.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
		}
		//테스트 목록.
		else
		{
			// Existing items are reactivated but not removed, so each call in this branch grows
			// the list by thirty placeholder items (ten rounds of three).
			for( int i=0; i<frinedItemList.Count; ++i )
			{
				frinedItemList[i].SetActive(true);
			}
			
			GameObject frinedItemObj = null;
			InviteFriendPanelFriendItem frinedItem = null;
			for( int i=0; i<10; ++i )
			{
				//0
				frinedItemObj = (GameObject)Instantiate(friendItemPfbObj);
				frinedItem = (InviteFriendPanelFriendItem)frinedItemObj.GetComponent(typeof(InviteFriendPanelFriendItem));
				frinedItem.SetInfo(0, "http://profiles.example/user1.png", "测试0", false, 0);
				AddItem(frinedItemObj);
				
				//1
				frinedItemObj = (GameObject)Instantiate(friendItemPfbObj);
				frinedItem = (InviteFriendPanelFriendItem)frinedItemObj.GetComponent(typeof(InviteFriendPanelFriendItem));
				frinedItem.SetInfo(1, "http://profiles.example/user2.png", "测试1", false, 0);
				AddItem(frinedItemObj);
				
				//2
				frinedItemObj = (GameObject)Instantiate(friendItemPfbObj);
				frinedItem = (InviteFriendPanelFriendItem)frinedItemObj.GetComponent(typeof(InviteFriendPanelFriendItem));
				frinedItem.SetInfo(2, "http://profiles.example/user3.png", "测试2", false, 0);
				AddItem(frinedItemObj);
			}
			
			gridObj.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
		}
	}//RequestInfo()
	
	
	public virtual void AddItem ( GameObject itemObj  )
	{
		itemObj.transform.parent = gridObj.transform;
		itemObj.transform.LookAt(gridObj.transform);
		
		itemObj.transform.localPosition = new Vector3(0,0,0);
		itemObj.transform.localScale = new Vector3(1,1,1);
		itemObj.transform.localRotation = new Quaternion(0,0,0,itemObj.transform.localRotation.w);
		
		frinedItemList.Add(itemObj);
	}//AddItem()
	
	
	public virtual void AddFriendInfo ( int startIndex  )
	{
		GameObject frinedItemObj = null;
		InviteFriendPanelFriendItem frinedItem = null;
		int displayCnt = 0;
		long[] displayPlatformUserIDs = new long[10];
		
		for( int i=startIndex; i<MyInfo.gKakaoFriendList.Count; ++i )
		{
			frinedItemObj = (GameObject)Instantiate(friendItemPfbObj);
			frinedItem = (InviteFriendPanelFriendItem)frinedItemObj.GetComponent(typeof(InviteFriendPanelFriendItem));
			frinedItem.SetInfo(i, MyInfo.gKakaoFriendList[i].profile_image_url, MyInfo.gKakaoFriendList[i].nickname, false, MyInfo.gKakaoFriendList[i].user_id);
			AddItem(frinedItemObj);
			
			displayPlatformUserIDs[displayCnt] = MyInfo.gKakaoFriendList[i].user_id;
			
			++displayCnt;
			
			//10명이면 탈출.
			if( Define.INVITE_FRIEND_DISPLAY_CNT <= displayCnt )
			{
				break;
			}
		}
		
		//하나라도 있으면.
		if( 0 < displayCnt )
		{
			//마지막 인덱스 갱신.
			lastDisplayIndex = startIndex + displayCnt - 1;
			
			//BlindImage 초기화.
			for( int i=0; i<frinedItemList.Count; ++i ) frinedItemList[i].SetActive(true);
			
			gridObj.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
		}
	}//AddFriendInfo()


	public virtual void OnBottomToTopDrag()
	{
		if( 0 < frinedItemList.Count )
		{
			// Parents the label to the last item at a fixed offset so it moves with the bottom of
			// the list while dragging. With no items, it stays where it is.
			listMsgLbl.transform.parent = frinedItemList[frinedItemList.Count-1].transform;
			listMsgLbl.transform.localPosition = new Vector3(185,-50,0);
			listMsgLbl.transform.localRotation = new Quaternion(0,0,0,listMsgLbl.transform.localRotation.w);
		}
		
		listMsgLbl.enabled = true;
		listMsgLbl.text = "下拉并释放，目录会更新.";
		
	}//OnBottomToTopDrag()
	
	
	public virtual void OnBottomToTopUpdateReady()
	{
		listMsgLbl.enabled = true;
		listMsgLbl.text = "目录更新.";
	}
	
	
	public virtual void OnBottomToTopDrop()
	{
		listMsgLbl.transform.parent = null;
		listMsgLbl.enabled = false;
	}
	
	
	public virtual void OnBottomToTopUpdate()
	{
		listMsgLbl.transform.parent = null;
		listMsgLbl.enabled = false;
		
		//마지막 인덱스.
		AddFriendInfo(lastDisplayIndex+1);
	}//OnBottomToTopUpdate()
	
	
	public virtual void DeleteFriendItem ( GameObject gameObject  )
	{
		for( int i=0; i<frinedItemList.Count; ++i )
		{
			// Compares by reference to the passed object, whose parameter hides this component's
			// own gameObject. Only the first match is removed, and an unknown object changes
			// nothing.
			if( gameObject == frinedItemList[i] )
			{
				frinedItemList.RemoveAt(i);
				
				gameObject.transform.parent = null;
				Destroy(gameObject);
				gridObj.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
	}//DeleteFriendItem()
	
	
	public virtual void InviteFriend ( GameObject gameObject  )
	{
		InviteFriendPanelFriendItem frinedItem = gameObject.GetComponent<InviteFriendPanelFriendItem>();
		// The button's enabled flag acts as a once-only guard. The first call disables it and
		// grants one coin, and later calls return here until OnSendMessageForFriendFailed
		// re-enables it. Items created with msgBlocked true start disabled and are ignored.
		if( !frinedItem.inviteBtn.enabled ) { return; }
		frinedItem.inviteBtn.enabled = false;
		MyInfo.gUserInfo.AddCoin (1);
		SystemLog.AddLog("鞋子数量增加");
	}//InviteFriend()
	
	
	public virtual void OnSendMessageForFriendFailed ( long platformUserID  )
	{
		InviteFriendPanelFriendItem frinedItem = null;
		for( int i=0; i<frinedItemList.Count; ++i )
		{
			frinedItem = frinedItemList[i].GetComponent<InviteFriendPanelFriendItem>();
			
			if( platformUserID == frinedItem.localPlatformUserID )
			{
				frinedItem.inviteBtn.enabled = true;
				break;
			}
		}
	}//OnSendMessageForFriendFailed()
}
