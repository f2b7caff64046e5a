/*
 * On click, closes the configured popup. While teaching is active and a tutorial object is set, it
 * also sends GotoTutorial with 46 when the parent is CharLevelUpPanel and 10 otherwise.
 */
using UnityEngine;

public class ClosePopupBtn : MonoBehaviour
{
	public EUIPanel panelID = EUIPanel.eUIP_None;
	public GameObject tutorial = null;

	void OnClick()
	{
		UIControl.ClosePopupPanel(panelID);
		
		if (tutorial!=null && LogMsgPanel.IsTeaching==true && transform.parent.name != "CharLevelUpPanel")
		{
			tutorial.SendMessage("GotoTutorial",10);
		}
		
		if (tutorial!=null &&  LogMsgPanel.IsTeaching==true && transform.parent.name == "CharLevelUpPanel")
		{
			tutorial.SendMessage("GotoTutorial",46);
		}
	}
}
