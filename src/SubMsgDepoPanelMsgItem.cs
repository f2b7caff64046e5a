/*
 * One message row: SetInfo stores the message fields, writes the label and starts loading the
 * sender's picture. Once the picture loads, the image is shown, isCompleted is set, and Update
 * wipes away the blind sprite.
 */
using UnityEngine;
using System.Collections;

public class SubMsgDepoPanelMsgItem : MonoBehaviour {

	public UILabel msgLbl;
	public UITexture userImg;
	
	public UIImageButton recvBtn;
	
	[HideInInspector]
	public bool isCompleted;
	
	[HideInInspector]
	public int localIndex;
	
	[HideInInspector]
	public long localSeq;
	[HideInInspector]
	public long localUserID;
	[HideInInspector]
	public long localPlatformUserID;
	[HideInInspector]
	public short localMsgType;
	[HideInInspector]
	public int localRegTime;
	[HideInInspector]
	public string localUserPictureUrl;
	[HideInInspector]
	public string localUserName;
	
	public UIFilledSprite blindImgSpr;
	
	public SubMsgDepoPanelMsgItem()
	{
		localUserPictureUrl=string.Empty;
		localUserName=string.Empty;
	}
	
	void Awake()
	{
		userImg.enabled=false;
		isCompleted=false;
	}
	
	public void SetInfo(int index,long seq,long userID,long platformUserID,short msgType,int regTime,string userPictureUrl,string userName)
	{
		localIndex=index;
		
		localSeq=seq;
		localUserID=userID;
		localPlatformUserID=platformUserID;
		localMsgType=msgType;
		localRegTime=regTime;
		localUserPictureUrl=userPictureUrl;
		localUserName=userName;
		
		msgLbl.text=localUserName+"您已经送出了靴子.";
		
		StartCoroutine(LoadWWWImage(localUserPictureUrl));
	}
	
	IEnumerator LoadWWWImage(string url)
	{
		// An empty URL ends the load at once and leaves isCompleted false, so the blind stays and
		// the list never hides this row.
		if(url.Length == 0) yield break;
	
		WWW www = new WWW(url);
		yield return www;
		userImg.mainTexture=www.texture;
		userImg.enabled=true;
		
		isCompleted=true;
	}
	
	void Update()
	{
		if(isCompleted==true)
		{
			if(blindImgSpr.fillAmount>0)
			{
				// The fill drops by the fixed step each frame: with a step of 0.02, a full blind
				// clears in 50 frames, then it is clamped at 0.
				blindImgSpr.fillAmount-=Time.fixedDeltaTime;
				if(blindImgSpr.fillAmount<=0)
			 	    blindImgSpr.fillAmount=0;			
			}
		}
	}
}
