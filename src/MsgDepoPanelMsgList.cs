/*
 * Fills a grid with fixed sample message rows at start. Each row is cloned from a prefab and given
 * its text and the sprite for its UserImg child, then it is parented to the grid with its local
 * transform reset.
 */
using UnityEngine;

public class MsgDepoPanelMsgList : MonoBehaviour {

	public GameObject gridObj;
	
	public GameObject msgItemPfbObj;
	
	/// <summary>
	/// Reparents the row under the grid, then sets each local axis in turn, so the row ends at
	/// position zero and scale one. The rotation steps zero the x, y and z parts of whatever
	/// rotation LookAt left.
	/// </summary>
	public void AddItem(GameObject msgItemObj)
	{
		msgItemObj.transform.parent=gridObj.transform;
		msgItemObj.transform.LookAt(gridObj.transform);		
		
		int X=0;
		msgItemObj.transform.localPosition=new Vector3(X=0,msgItemObj.transform.localPosition.y,msgItemObj.transform.localPosition.z);
		int Y=0;
		msgItemObj.transform.localPosition=new Vector3(msgItemObj.transform.localPosition.x,Y=0,msgItemObj.transform.localPosition.z);
		int Z=0;
		msgItemObj.transform.localPosition=new Vector3(msgItemObj.transform.localPosition.x,msgItemObj.transform.localPosition.y,Z=0);
		
		
		int scaleX=1;
		msgItemObj.transform.localScale=new Vector3(scaleX=1,msgItemObj.transform.localScale.y,msgItemObj.transform.localScale.z);
		int scaleY=1;
		msgItemObj.transform.localScale=new Vector3(msgItemObj.transform.localScale.x,scaleY=1,msgItemObj.transform.localScale.z);
		int scaleZ=1;
		msgItemObj.transform.localScale=new Vector3(msgItemObj.transform.localScale.x,msgItemObj.transform.localScale.y,scaleZ=1);
		
		
		// Only w survives from the earlier rotation: for example, (0, 0.7071, 0, 0.7071) from
		// LookAt becomes (0, 0, 0, 0.7071).
		int rotX=0;
		msgItemObj.transform.localRotation=new Quaternion(rotX=0,msgItemObj.transform.localRotation.y,msgItemObj.transform.localRotation.z,msgItemObj.transform.localRotation.w);
		int rotY=0;
		msgItemObj.transform.localRotation=new Quaternion(msgItemObj.transform.localRotation.x,rotY=0,msgItemObj.transform.localRotation.z,msgItemObj.transform.localRotation.w);
		int rotZ=0;
		msgItemObj.transform.localRotation=new Quaternion(msgItemObj.transform.localRotation.x,msgItemObj.transform.localRotation.y,rotZ=0,msgItemObj.transform.localRotation.w);
	}
	
	/// <summary>
	/// The first UILabel found under the row takes the text. Only the first UISprite on an object
	/// named exactly UserImg gets the sprite name; other sprites keep theirs.
	/// </summary>
	void SetItem(GameObject msgItemObj,string msg,string spriteName)
	{
		UILabel label=(UILabel)msgItemObj.GetComponentInChildren(typeof(UILabel));
		label.text=msg;
		
		Component[] com=msgItemObj.GetComponentsInChildren(typeof(UISprite));
		for(int i=0;i<com.Length;i++)
		{
			if(com[i].gameObject.name.Equals("UserImg"))
			{
				UISprite userImg=(UISprite)com[i].gameObject.GetComponent(typeof(UISprite));
				userImg.spriteName=spriteName;
				break;
			}
		}
	}
	
	/// <summary>
	/// For each row, SetItem runs before AddItem, so content is set before the row joins the grid.
	/// Eight rows are made, and the last three repeat the first three.
	/// </summary>
	void Start()
	{
		GameObject msgItemObj=null;
		
		msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfbObj);
		SetItem(msgItemObj,"[用户甲]送出了靴子.","user1");
		AddItem(msgItemObj);
		
		msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfbObj);
		SetItem(msgItemObj,"[用户乙]送出了靴子.","user2");
		AddItem(msgItemObj);
		
		msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfbObj);
		SetItem(msgItemObj,"[用户丙]送出了靴子.","user3");
		AddItem(msgItemObj);
		
		msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfbObj);
		SetItem(msgItemObj,"[用户丁]送出了靴子.","user4");
		AddItem(msgItemObj);
		
		msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfbObj);
		SetItem(msgItemObj,"[用户戊]送出了靴子.","user5");
		AddItem(msgItemObj);
		
		msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfbObj);
		SetItem(msgItemObj,"[用户甲]送出了靴子.","user1");
		AddItem(msgItemObj);
		
		msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfbObj);
		SetItem(msgItemObj,"[用户乙]送出了靴子.","user2");
		AddItem(msgItemObj);
		
		msgItemObj=(GameObject)GameObject.Instantiate(msgItemPfbObj);
		SetItem(msgItemObj,"[用户丙]送出了靴子.","user3");
		AddItem(msgItemObj);
	}
}
