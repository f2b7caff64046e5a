using UnityEngine;

/// <summary>
/// Invite button on a friend row; asks for confirmation before sending the invite.
/// </summary>
public class MsgDepoPanelRecvBtn : MonoBehaviour {
	
	public InviteFriendPanelFriendItem inviteFriendPanelFriendItem;
	
	void OnClick()
	{
		// A friend already invited, or one that blocks messages, has its button disabled.
		if(!inviteFriendPanelFriendItem.inviteBtn.enabled) return;
		UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg,"["+inviteFriendPanelFriendItem.nameLbl.text+"]您的邀请信件送到块吗?",
				EPopupDlgBtnType.ePBT_YesNo,OnYes,PopupDlg.OnDefaultOk);
	}
	
	void OnYes() 
	{
		// Disabled before the request so the same friend cannot be invited twice while it is
		// pending.
		inviteFriendPanelFriendItem.inviteBtn.enabled=false;
		MyInfo.gPlatformBridge.ReqKakaoSendMessageForFriend(inviteFriendPanelFriendItem.localPlatformUserID);
		// Offline, the count is raised locally and saved, and the update event sent, standing in for the
		// server reply.
		if(!MyInfo.gUseNetwork)
		{
			MyInfo.gUserInfo.mInviteFriendCnt+=1;
			PlayerPrefs.SetInt("mInviteFriendCnt", MyInfo.gUserInfo.mInviteFriendCnt);
			UIControl.OnPacketEvent("OnUpdateInviteFriendCnt");
		}
	}
}
