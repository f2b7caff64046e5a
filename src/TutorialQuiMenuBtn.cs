using UnityEngine;

public enum EHudTutorialQuitPanelBtnType
{
	eTQB_None,
	eTQB_Yes,
	eTQB_No,
}

[System.Serializable]
public class TutorialQuiMenuBtn : MonoBehaviour {
	
	//BtnType 
	public EHudTutorialQuitPanelBtnType btnType = EHudTutorialQuitPanelBtnType.eTQB_None;
	//PanelObject
	public GameObject targetPanelObj;	
	public GameObject tutorialManager;
	//-------------------------------------------------
	public void OnClick()
	{
		switch ( btnType )
		{
			case EHudTutorialQuitPanelBtnType.eTQB_Yes:
				OnClickYes();
				break;
			case EHudTutorialQuitPanelBtnType.eTQB_No:
				OnClickNo();
				break;
		}				
	}
	
	
	public void OnClickYes() {
		
		// The tutorial and pause flags are cleared before leaving so the home scene starts outside
		// tutorial mode and the next tutorial (and the run's tutorial pieces) do not stay paused.
		TutorialManager.IsTutorial = false;
		TutorialManager.isPause = false;
		UIControl.StartUIState = EUIState.eUIS_Rank;	// 시작하면 rank가 4:3 씬, 하우스, 대쉬 3:2씬
		Application.LoadLevel("HomeScene");
	}

	public void OnClickNo() {
		
		// "Pause" is sent on No as well, presumably to toggle pause back off as the panel closes.
		tutorialManager.SendMessage("Pause");
		targetPanelObj.SetActive(false);
	}
	
}
