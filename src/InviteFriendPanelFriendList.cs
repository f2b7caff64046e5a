/*
 * Fills a grid with eight fixed invite messages at Start. Each one is made from msgItemPfbObj,
 * given its text and sprite by SetItem, then parented by AddItem.
 */
using UnityEngine;

[System.Serializable]
public class InviteFriendPanelFriendList : MonoBehaviour {
	
	public GameObject gridObj;
	public GameObject msgItemPfbObj;
	
	
	
	/// <summary>
	/// Places the item under gridObj at the local origin with unit scale. Unlike
	/// InviteFriendPanel.AddItem, it sends no Reposition and keeps no list of items.
	/// </summary>
	public virtual void AddItem ( GameObject msgItemObj  )
	{
		msgItemObj.transform.parent = gridObj.transform;
		msgItemObj.transform.LookAt(gridObj.transform);
		
		msgItemObj.transform.localPosition = new Vector3(0,0,0);
		msgItemObj.transform.localScale = new Vector3(1,1,1);
		msgItemObj.transform.localRotation = new Quaternion(0,0,0,msgItemObj.transform.localRotation.w);
		
	}//AddItem()
	
	
	public virtual void SetItem ( GameObject msgItemObj, string msg, string spriteName  )
	{
		//유저 메세지
		Component[] lblComponents = (Component[])msgItemObj.GetComponentsInChildren( typeof( UILabel ) );
		for ( int i=0; i<lblComponents.Length; ++i )
		{
			if( lblComponents[i].name.Equals("MsgLbl") )
			{
				UILabel lbl = (UILabel)lblComponents[i];
				lbl.text = msg;
				break;
			}
		}//for( i )
		
		//유저 사진.
		Component[] symbolComponents = (Component[])msgItemObj.GetComponentsInChildren( typeof( UISprite ) );
		// The same search runs for a UISprite on an object named "UserImg", whose sprite name
		// becomes spriteName, for example "user3".
		for ( int i=0; i<symbolComponents.Length; ++i )
		{
			if( symbolComponents[i].gameObject.name.Equals("UserImg") )
			{
				UISprite sprite = (UISprite)symbolComponents[i].gameObject.GetComponent(typeof(UISprite));
				sprite.spriteName = spriteName;
				break;
			}
		}//for( i )
	}//SetItem()
	
	
	public virtual void Start ()
	{
		//Message1
		GameObject msgItemObj = (GameObject)Instantiate(msgItemPfbObj);
		// Sprite names cycle from user1 to user5, then from user1 to user3 again.
		SetItem(msgItemObj, "辛成武邀请了好友并获得鞋子", "user1");
		AddItem (msgItemObj);
		
		//Message2
		msgItemObj = (GameObject)Instantiate(msgItemPfbObj);
		SetItem(msgItemObj, "金成武邀请了好友并获得鞋子", "user2");
		AddItem (msgItemObj);
		
		//Message3
		msgItemObj = (GameObject)Instantiate(msgItemPfbObj);
		SetItem(msgItemObj, "高成武邀请了好友并获得鞋子", "user3");
		AddItem (msgItemObj);
		
		//Message4
		msgItemObj = (GameObject)Instantiate(msgItemPfbObj);
		SetItem(msgItemObj, "欧成武邀请了好友并获得鞋子", "user4");
		AddItem (msgItemObj);
		
		//Message5
		msgItemObj = (GameObject)Instantiate(msgItemPfbObj);
		SetItem(msgItemObj, "郑成武邀请了好友并获得鞋子", "user5");
		AddItem (msgItemObj);
		
		//Message6
		msgItemObj = (GameObject)Instantiate(msgItemPfbObj);
		SetItem(msgItemObj, "崔成武邀请了好友并获得鞋子", "user1");
		AddItem (msgItemObj);
		
		//Message7
		msgItemObj = (GameObject)Instantiate(msgItemPfbObj);
		SetItem(msgItemObj, "朴成武邀请了好友并获得鞋子", "user2");
		AddItem (msgItemObj);
		
		//Message8
		msgItemObj = (GameObject)Instantiate(msgItemPfbObj);
		SetItem(msgItemObj, "文成武邀请了好友并获得鞋子", "user3");
		AddItem (msgItemObj);
	}//Start()
}
