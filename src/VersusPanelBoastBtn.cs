/*
 * Boasts to the friend from the last versus match. A click opens a yes/no popup, and OnYes sends a
 * server message and then a platform message, the second only if the first send returns true.
 */
using UnityEngine;

[System.Serializable]
public class VersusPanelBoastBtn : MonoBehaviour
{
	public void OnClick()
	{
		UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, "["+MyInfo.gVersusFriendInfo.mNickname+"]你要分享到社交网站，展示你的成果么?", EPopupDlgBtnType.ePBT_YesNo, OnYes, PopupDlg.OnDefaultOk);
	}
	
	/// <summary>
	/// Unlike the rank-up boast button, this closes no panel after sending.
	/// </summary>
	public void OnYes()
	{
		if(MyInfo.gPacketProcess.send_CS_R_SEND_MESSAGE(MyInfo.gVersusFriendInfo.mUserID, (byte)eKakaoSendMessageType.eKSMT_Boast))
			MyInfo.gPlatformBridge.ReqKakaoSendMessage(MyInfo.gVersusFriendInfo.mPlatformUserID, System.Convert.ToInt32(eKakaoSendMessageType.eKSMT_Boast), MyInfo.gUserInfo.GetRecentRecord(), 0);
	}
}
