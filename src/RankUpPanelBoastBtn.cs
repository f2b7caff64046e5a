/*
 * Lets the player boast about the friend shown in the linked rank bar. A click opens a yes/no
 * popup. OnYes sends a server message, then a platform message, and then closes the rank-up panel.
 */
using UnityEngine;

[System.Serializable]
public class RankUpPanelBoastBtn : MonoBehaviour
{
	public RankUpPanelRankBar friendRankBar = null;
	
	public void OnClick()
	{
		UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, "["+friendRankBar.nameLbl.text+"]你要分享到社交网站，展示成果么?", EPopupDlgBtnType.ePBT_YesNo, OnYes, PopupDlg.OnDefaultOk);
	}
	
	public void OnYes()
	{
		// The platform message is requested only when the server send call returns true, but the
		// rank-up panel closes either way.
		if(MyInfo.gPacketProcess.send_CS_R_SEND_MESSAGE(friendRankBar.localUserID, (byte)eKakaoSendMessageType.eKSMT_Boast))
			MyInfo.gPlatformBridge.ReqKakaoSendMessage(friendRankBar.localPlatformUserID, System.Convert.ToInt32(eKakaoSendMessageType.eKSMT_Boast), MyInfo.gUserInfo.GetRecentRecord(), 0);
		
		UIControl.ClosePopupPanel(EUIPanel.eUIP_RankUp);
	}
}
