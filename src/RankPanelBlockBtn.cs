/*
 * Two checkboxes show and toggle whether the player blocks invite messages. SetState mirrors a
 * flag, and a click sends the opposite setting, flipping the boxes only when the send returns
 * true.
 */
using UnityEngine;

public class RankPanelBlockBtn : MonoBehaviour {
	public UICheckbox onBtn = null;

	public UICheckbox offBtn = null;

	public void SetState(bool blocked)
	{
		if(blocked){
			onBtn.isChecked = false;
			offBtn.isChecked = true;
		}else{
			onBtn.isChecked = true;
			offBtn.isChecked = false;
		}
	}

	void OnClick()
	{
		if( onBtn.isChecked )
		{
			if( MyInfo.gPacketProcess.send_CS_R_SET_INVITE_MESSAGE_BLOCK(true) )
			{
				onBtn.isChecked = false;
				offBtn.isChecked = true;
			}
		}
		else if( offBtn.isChecked )
		{
			// Unblocking is refused with an info popup while mKakaoMsgBlocked is set, and no
			// packet is sent.
			if(MyInfo.gUserInfo.mKakaoMsgBlocked)
			{
				UIControl.OpenPopupPanel( EUIPanel.eUIP_InforMsg, "接收信息\\n[KakaoTalk>更多>KakaoTalk账户>\\n关联应用程序管理>爱丽丝奇幻世界>\\nKakaoTalk接收信息检查.", EPopupDlgBtnType.ePBT_Ok, PopupDlg.OnDefaultOk, PopupDlg.OnDefaultOk );
			}
			else if( MyInfo.gPacketProcess.send_CS_R_SET_INVITE_MESSAGE_BLOCK(false) )
			{
				onBtn.isChecked = true;
				offBtn.isChecked = false;
			}
		}
	}
}
