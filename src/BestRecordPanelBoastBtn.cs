/*
 * Asks in a yes/no popup, named after the friend bar's label, whether to boast. On yes it sends a
 * boast message to the game server and then through the platform bridge.
 */
using UnityEngine;

[System.Serializable]
public class BestRecordPanelBoastBtn : MonoBehaviour
{
	public RankUpPanelRankBar friendRankBar;

	public virtual void  OnClick (  )  {
		UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, "["+friendRankBar.nameLbl.text+"]想向朋友们展示成果么?", EPopupDlgBtnType.ePBT_YesNo, OnYes, PopupDlg.OnDefaultOk);
	}
	
	public virtual void  OnYes (  )  {
		// The platform request carries the recent record and goes out only when the server send
		// returns true.
		if (MyInfo.gPacketProcess.send_CS_R_SEND_MESSAGE(friendRankBar.localUserID, (byte)eKakaoSendMessageType.eKSMT_Boast))
			MyInfo.gPlatformBridge.ReqKakaoSendMessage(friendRankBar.localPlatformUserID, (int)eKakaoSendMessageType.eKSMT_Boast, MyInfo.gUserInfo.GetRecentRecord(), 0);
	}
}
