/*
 * Offers a versus match against the friend shown in friendRankBar; on yes it copies that friend's
 * IDs, nickname, profile texture and best record into MyInfo.gVersusFriendInfo, switches to versus
 * mode and opens the item shop scene.
 */
using UnityEngine;

public class RankPanelVersusBtn : MonoBehaviour {
	public RankPanelRankBar friendRankBar;
	
	public void OnClick()
	{
		UIControl.OpenPopupPanel(	EUIPanel.eUIP_InforMsg,
							"[" + friendRankBar.nameLbl.text + "]和对战吗?",
							EPopupDlgBtnType.ePBT_YesNo, 
							(o,p) => {OnYes();},
							(o,p) => {PopupDlg.OnDefaultOk();});
	}
	
	public void OnYes()
	{
		MyInfo.gGameMode = eGameMode.eGM_Versus;
		MyInfo.gVersusFriendInfo.mUserID = friendRankBar.localUserID;
		MyInfo.gVersusFriendInfo.mPlatformUserID = friendRankBar.localPlatformUserID;
		MyInfo.gVersusFriendInfo.mProfileImageUrl = friendRankBar.localProfileImageUrl;
		// The cast requires the rank bar's image to hold a Texture2D.
		MyInfo.gVersusFriendInfo.mProfileTex = (Texture2D)friendRankBar.userImg.mainTexture;
		MyInfo.gVersusFriendInfo.mNickname = friendRankBar.localNickname;
		MyInfo.gVersusFriendInfo.mBestRecord = friendRankBar.LocalBestRecord;
		UIControl.OpenUIScene(EUIState.eUIS_ItemShop);
	}
}
