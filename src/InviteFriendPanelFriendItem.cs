/*
 * Holds one friend row: SetInfo fills the name, index, platform ID and invite-button state, then
 * starts downloading the picture. Once the download finishes, isCompleted turns on and Update
 * drains the blind sprite's fill by Time.fixedDeltaTime per frame until it reaches 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InviteFriendPanelFriendItem : MonoBehaviour {
	
	public int localIndex;
	
	public UILabel nameLbl;
	
	public UIImageButton inviteBtn;
	
	public UITexture userImg;
	
	public bool isCompleted;
	
	public long localPlatformUserID;
	
	public UIFilledSprite blindImgSpr;
	
	
	
	public virtual void Awake ()
	{
		userImg.enabled = false;
		
		isCompleted = false;
	}//Awake ()
	
	
	public virtual void SetInfo ( int index, string userPictureUrl, string userName, bool msgBlocked, long platformUserID  )
	{
		localIndex = index;
		//유저 이름.
		nameLbl.text = userName;
		//대화방 허용 여부
		inviteBtn.enabled = !msgBlocked;
		localPlatformUserID = platformUserID;
		
		StartCoroutine(LoadWWWImage(userPictureUrl));
	}//SetInfo()
	
	
	public virtual IEnumerator LoadWWWImage ( string url  )
	{
		// An empty URL ends here and leaves isCompleted false, so the blind never fades and
		// InviteFriendPanel never hides the row.
		if(url.Length == 0) yield break;
		
		WWW www = new WWW(url);
		yield return www;
		
		userImg.mainTexture = www.texture;
		userImg.enabled = true;
		isCompleted = true;
	}//LoadWWWImage()
	
	
	public virtual void Update ()
	{
		if(isCompleted == true)
		{
			if( 0 < blindImgSpr.fillAmount )
			{
				blindImgSpr.fillAmount -= Time.fixedDeltaTime;
				
				if( !(blindImgSpr.fillAmount > 0) )    blindImgSpr.fillAmount = 0.0f;
			}
		}
		
	}//Update()	
	
	
}
