/*
 * Shows the message storage list. On fade-in it requests messages at most once per refresh
 * interval, builds one row per message under the grid, and hides rows scrolled far out of view.
 * Rows live both as grid children and in msgItemList, which the delete handlers and the
 * receive-all button read, so each add or removal touches both. With networking off, three sample
 * rows are built instead of sending a request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubMsgDepoPanel : MonoBehaviour {

	public GameObject gridObj;
	public GameObject msgItemPfb;
	
	public GameObject msgListObj;
	
	[HideInInspector]
	public LocalTime localTime;
	
	[HideInInspector]
	public PacketProcess packetProcess;
	
	/// <summary>
	/// Entries are added only by AddItem and are dropped by the delete handlers and InitMsgList.
	/// </summary>
	[HideInInspector]
	public List<SubMsgDepoPanelMsgItem> msgItemList;
	
	public SubMsgDepoPanel()
	{
		msgItemList=new List<SubMsgDepoPanelMsgItem>();
	}
	
	void Awake()
	{
		packetProcess=(PacketProcess)FindObjectOfType(typeof(PacketProcess));
	}
	
	/// <summary>
	/// The first fade-in, seen as a zero time stamp, stamps the time and requests at once. Later
	/// fade-ins request only when Define.IsUpdateTime allows it for MSG_DEPO_REFRESH_TIME_SECOND.
	/// </summary>
	void OnFadeIn()
	{
		if(localTime.value==0)
		{
			localTime.value=Time.time;
			RequestInfo();
		}
		else if(Define.IsUpdateTime(Define.MSG_DEPO_REFRESH_TIME_SECOND,localTime))
		{
			RequestInfo();
		}
	}
	
	void Update()
	{
		if(HomeSceneMain.DoUpdate()==false) return;		
		if(UIControl.DoSkip((int)EUIState.eUIS_MsgDepo)==true) return;		
		
		// A row's on-screen y is the list offset plus the row's own y. Below -600 or above 100 the
		// row is hidden, but only once its image has loaded; a row still loading stays active,
		// since deactivating a GameObject stops its coroutines. Example: list at 200 and row at
		// -900 gives -700, so the row is hidden if complete.
		for(int i=0;i<msgItemList.Count;i++)
		{
			if(msgListObj.transform.localPosition.y+msgItemList[i].gameObject.transform.localPosition.y<-150*4)
			{
				if(msgItemList[i].isCompleted==true)
					msgItemList[i].gameObject.SetActive(false);
			}
			else if(msgListObj.transform.localPosition.y+msgItemList[i].gameObject.transform.localPosition.y>100)
			{
				if(msgItemList[i].isCompleted==true)
					msgItemList[i].gameObject.SetActive(false);
			}
			else
			{
				msgItemList[i].gameObject.SetActive(true);
			}
		}
	}
	
	void RequestInfo()
	{
		if(MyInfo.gUseNetwork)
		{
			MyInfo.gNetworkMsgInfoList.Clear();
			packetProcess.send_CS_R_GET_MESSAGELIST(MyInfo.gUserInfo.mUserID);
		}
		else
		{
			// Offline, three sample rows are appended to any existing rows, then the grid is
			// repositioned.
			GameObject msgItemObj=null;
			SubMsgDepoPanelMsgItem msgItem=null;
			
			msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfb);
			msgItem=msgItemObj.GetComponent<SubMsgDepoPanelMsgItem>();
			msgItem.SetInfo(0,1,1,1,1,1,"http://images.example/user1.png","测试0");
			AddItem(msgItemObj);
			
			msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfb);
			msgItem=msgItemObj.GetComponent<SubMsgDepoPanelMsgItem>();
			msgItem.SetInfo(1,2,2,2,1,2,"http://images.example/user2.png","测试1");
			AddItem(msgItemObj);
			
			msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfb);
			msgItem=msgItemObj.GetComponent<SubMsgDepoPanelMsgItem>();
			msgItem.SetInfo(2,3,3,3,1,3,"http://images.example/user3.png","测试2");
			AddItem(msgItemObj);
			
			
			gridObj.SendMessage("Reposition",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Resets the local transform like the other message list: position zero, scale one, rotation
	/// x, y and z zeroed with w kept. It then records the row's item component.
	/// </summary>
	void AddItem(GameObject itemObj)
	{
		itemObj.transform.parent=gridObj.transform;
		itemObj.transform.LookAt(gridObj.transform);
		
		//position
		int X=0;
		itemObj.transform.localPosition=new Vector3(X=0,itemObj.transform.localPosition.y,itemObj.transform.localPosition.z);
		int Y=0;
		itemObj.transform.localPosition=new Vector3(itemObj.transform.localPosition.x,Y=0,itemObj.transform.localPosition.z);
		int Z=0;
		itemObj.transform.localPosition=new Vector3(itemObj.transform.localPosition.x,itemObj.transform.localPosition.y,Z=0);
		
		//scale
		int scaleX=1;
		itemObj.transform.localScale=new Vector3(scaleX=1,itemObj.transform.localScale.y,itemObj.transform.localScale.z);
		int scaleY=1;
		itemObj.transform.localScale=new Vector3(itemObj.transform.localScale.x,scaleY=1,itemObj.transform.localScale.z);
		int scaleZ=1;
		itemObj.transform.localScale=new Vector3(itemObj.transform.localScale.x,itemObj.transform.localScale.y,scaleZ=1);
		
		//rotation
		int rotX=0;
		itemObj.transform.localRotation=new Quaternion(rotX=0,itemObj.transform.localRotation.y,itemObj.transform.localRotation.z,itemObj.transform.localRotation.w);
		int rotY=0;
		itemObj.transform.localRotation=new Quaternion(itemObj.transform.localRotation.x,rotY=0,itemObj.transform.localRotation.z,itemObj.transform.localRotation.w);
		int rotZ=0;
		itemObj.transform.localRotation=new Quaternion(itemObj.transform.localRotation.x,itemObj.transform.localRotation.y,rotZ=0,itemObj.transform.localRotation.w);

		msgItemList.Add(itemObj.GetComponent<SubMsgDepoPanelMsgItem>());
	}
	
	/// <summary>
	/// Rebuilds from scratch: old rows are destroyed first, then one row is made per network
	/// message. With Kakao on, a message gets a row only if its sender's platform ID matches an app
	/// friend, and the row takes that friend's picture and nickname. Unmatched messages are
	/// skipped, but i still counts them, so localIndex can have gaps such as 0 then 2.
	/// </summary>
	void OnUpdateMsgInfo()
	{
		GameObject msgItemObj=null;
		SubMsgDepoPanelMsgItem msgItem=null;		
		
		InitMsgList();
		
		for(int i=0;i<MyInfo.gNetworkMsgInfoList.Count;i++)
		{
			if(MyInfo.gUseKakao==true)
			{
				for(int j=0;j<MyInfo.gKakaoAppFriendList.Count;j++)
				{
					if(MyInfo.gKakaoAppFriendList[j].user_id==MyInfo.gNetworkMsgInfoList[i].mSendPlatformUserID)
					{
						msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfb);
						msgItem=msgItemObj.GetComponent<SubMsgDepoPanelMsgItem>();
						msgItem.SetInfo(i,MyInfo.gNetworkMsgInfoList[i].mID,
								MyInfo.gNetworkMsgInfoList[i].mSendUserID,
								MyInfo.gNetworkMsgInfoList[i].mSendPlatformUserID,
								MyInfo.gNetworkMsgInfoList[i].mMsgType,
								MyInfo.gNetworkMsgInfoList[i].mRegTime,
								MyInfo.gKakaoAppFriendList[j].profile_image_url,
								MyInfo.gKakaoAppFriendList[j].nickname);
						AddItem(msgItemObj);
						break;
					}
				}
			}
			else
			{
				msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfb);
				msgItem=msgItemObj.GetComponent<SubMsgDepoPanelMsgItem>();
				msgItem.SetInfo(i,MyInfo.gNetworkMsgInfoList[i].mID,
								MyInfo.gNetworkMsgInfoList[i].mSendUserID,
								MyInfo.gNetworkMsgInfoList[i].mSendPlatformUserID,
								MyInfo.gNetworkMsgInfoList[i].mMsgType,
								MyInfo.gNetworkMsgInfoList[i].mRegTime,
								"http://images.example/user1.png",
								"unknown");
				AddItem(msgItemObj);
			}
		}
		
		// New rows are made active before the grid is repositioned; Update decides their
		// visibility from the next frame.
		for(int i=0;i<msgItemList.Count;i++)
		{
			msgItemList[i].gameObject.SetActive(true);
		}		
		
		gridObj.SendMessage("Reposition",SendMessageOptions.DontRequireReceiver);
	}
	
	void InitMsgList()
	{
		for(int i=0;i<msgItemList.Count;i++)
		{
			// Detaching before Destroy takes the row out of the grid at once. Destroy only takes
			// effect at the end of the frame, so without this a following Reposition could still
			// count the row.
			msgItemList[i].gameObject.transform.parent=null;
			Destroy(msgItemList[i].gameObject);
		}
		msgItemList.Clear();
	}
	
	void OnDeleteMsgInfo(long msgID)
	{
		for(int i=0;i<msgItemList.Count;i++)
		{
			// Matches on localSeq, which is filled from the message's mID. Only the first match is
			// removed, then the loop stops.
			if(msgID==msgItemList[i].localSeq)
			{
				msgItemList[i].gameObject.transform.parent=null;
				Destroy(msgItemList[i].gameObject);
				msgItemList.RemoveAt(i);
				
				gridObj.SendMessage("Reposition",SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
	}
	
	void OnDeleteAllMsgInfo()
	{
		for(int i=0;i<msgItemList.Count;i++)
		{
			msgItemList[i].gameObject.transform.parent=null;
			Destroy(msgItemList[i].gameObject);
		}
		msgItemList.Clear();
		
		gridObj.SendMessage("Reposition",SendMessageOptions.DontRequireReceiver);
	}
}
