/*
 * Handles clicks on the button of a mission bar. btnType, set by the bar, decides whether a click
 * opens the mission detail popup for the bar's localMissionID, a yes/no prompt for the tutorial,
 * or the roll-book panel.
 */
using UnityEngine;

[System.Serializable]
public class MissionPanelDetailBtn : MonoBehaviour
{
	public  MissionPanelMissionBar  missionBar;
	public	EMissionBarBtnType		btnType		= EMissionBarBtnType.eMBT_Mission;
	public UILabel 	nameLbl;
    public UISprite backImg;


	/// <summary>
	/// 버튼은 종류에 따라 다르다.
	/// </summary>
	public virtual void OnClick()
	{
		if	(EMissionBarBtnType.eMBT_Mission == btnType)
        {
			UIControl.OpenPopupPanel(EUIPanel.eUIP_MissionDetailPanel, missionBar.localMissionID);
        }
		else if (EMissionBarBtnType.eMBT_Tutorial == btnType)
        {
			UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg,"要进行游戏教程吗?", EPopupDlgBtnType.ePBT_YesNo, OnYes, PopupDlg.OnDefaultOk);	
        }
		else if (EMissionBarBtnType.eMBT_RollBook == btnType)
        {
			UIControl.OpenPopupPanel(EUIPanel.eUIP_RollBookPanel);	
        }
	}
	
	/// <summary>
	/// 지도 교육 버튼 선택시
	/// </summary>
	public virtual void OnYes()
	{
		// The mode is set before the scene load so it is already in place when the Tutorial scene
		// starts.
		MyInfo.gGameMode	= eGameMode.eGM_Tutorial;
		Application.LoadLevel("Tutorial");
	}
}
