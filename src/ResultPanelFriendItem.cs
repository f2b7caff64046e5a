/*
 * One friend entry on the result screen: after SetInfo with a URL downloads the profile picture,
 * Update wipes away the cover sprite; clicking asks whether to send the player's result to that
 * friend.
 */
using UnityEngine;
using System.Collections;


public class ResultPanelFriendItem : MonoBehaviour {
	public UITexture userImg;
	public bool isCompleted;
	public UIFilledSprite blindImgSpr;
	public long localUserID;
	public long localPlatformUserID;
	public string localNickname = "noname";
	public ResultPanelFriendList friendList;
	
	
	public void OnClick()
	{
		UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, 
								"[" + localNickname + "]想要展示自己的成果么?",
								EPopupDlgBtnType.ePBT_YesNo, 
								(o,p) => {OnYes();},
								(o,p) => {PopupDlg.OnDefaultOk();});
	}
	
	public void OnYes()
	{
		// Nothing happens unless MyInfo.gUseKakao is set; the entry is removed from friendList and
		// the platform message sent only when send_CS_R_SEND_MESSAGE returns true.
		if(true == MyInfo.gUseKakao) 
		{
			if( MyInfo.gPacketProcess.send_CS_R_SEND_MESSAGE(localUserID, 3) )
			{
				friendList.DelItem(gameObject);
				MyInfo.gPlatformBridge.ReqKakaoSendMessage(	localPlatformUserID, 
                                                           3, 
                                                           MyInfo.gUserInfo.GetRecentRecord(), 
                                                           0);
			}
		}
	}
	
	public void SetInfo(string profileImageUrl, long userID, long platformUserID)
	{
		localUserID = userID;
		localPlatformUserID = platformUserID;
		
		StartCoroutine(LoadWWWImage(profileImageUrl));
	}
	
	/// <summary>
	/// Sets IDs and nickname only; no image is loaded and isCompleted isn't set here.
	/// </summary>
	public void SetInfo(RankInfo rankInfo)
	{
		localUserID = rankInfo.mUserID;
		localPlatformUserID = rankInfo.mPlatformUserID;
		localNickname = rankInfo.mNickname;
	}
	
	public IEnumerator LoadWWWImage(string url)
	{
		// An empty URL ends the coroutine without setting isCompleted, so the cover never clears.
		if(url.Length == 0)
		{
			yield break;
		}
		
		WWW www = new WWW(url);
		yield return www;
		
		userImg.mainTexture = www.texture;
		userImg.enabled = true;

		isCompleted = true;
	}
	
	
	public void Update()
	{
		if(true == isCompleted)
		{
			if(0 < blindImgSpr.fillAmount)
			{
				// The cover shrinks by twice the fixed timestep each frame until 0; with a 0.02
				// timestep that is 0.04 per frame, 25 frames from full.
				blindImgSpr.fillAmount = blindImgSpr.fillAmount - (Time.fixedDeltaTime * 2);
				if( blindImgSpr.fillAmount <= 0)
					blindImgSpr.fillAmount = 0;
			}
		}
	}
}
