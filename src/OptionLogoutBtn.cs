/*
 * Asks for logout confirmation in a yes/no popup; on yes it shows the progress indicator and sends
 * the logout request through MyInfo.gPlatformBridge.
 */
using UnityEngine;

public class OptionLogoutBtn : MonoBehaviour {
	
	public OptionLogoutBtn()
	{
		
	}	
	
	
	public void OnClick()
	{
		UIControl.OpenPopupPanel(	EUIPanel.eUIP_InforMsg,
									"注销吗?",
									EPopupDlgBtnType.ePBT_YesNo, 
									(o,p) => {OnYes();},
									(o,p) => {PopupDlg.OnDefaultOk();});
	}
	
	public void OnYes()
	{
		UIControl.ProgressOn(0);
		MyInfo.gPlatformBridge.ReqLogoutKakao();
	}
}
