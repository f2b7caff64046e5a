/*
 * Opens the character panel on click, but only after the "CanPurchase" flag in PlayerPrefs is 1
 * and login has completed; otherwise it shows a toast or does nothing.
 */
using UnityEngine;

[System.Serializable]
public class StatePanelCharSelectBtn : MonoBehaviour  
{		
	public GameObject openPanelObj;
	public GameObject tutorial;
	
	public new void OnClick()
	{	
		if (PlayerPrefs.GetInt ("CanPurchase") != 1) {
			tutorial.SendMessage("ShowToast", "请先点击开始游戏，完成教程。");
			return;
		}
		
		if( !HomeSceneMain.IsLoginCompleted()) return;
		
		if( null != openPanelObj)
			openPanelObj.SendMessage( "OpenPanel", SendMessageOptions.DontRequireReceiver);	
		
		// While tutorial teaching is active, moves the tutorial on to step 16 after the panel
		// opens.
		if( null != tutorial && LogMsgPanel.IsTeaching)
			tutorial.SendMessage("GotoTutorial", 16);
	}
}
