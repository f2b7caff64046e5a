/*
 * Opens the configured popup only once both tutorial PlayerPrefs keys hold their expected values.
 * Otherwise it asks the tutorial object to show a toast. Both ticket branches apply the same
 * check.
 */
using UnityEngine;

[System.Serializable]
public class EventPanelAwardBtn : MonoBehaviour 
{
	public EUIPanel panelID = EUIPanel.eUIP_None;
	public GameObject tutorial;
	
	public virtual void OnClick ()
	{
		if( 0 < MyInfo.gUserInfo.GetTicket() )
		{
			if (PlayerPrefs.GetInt("FirstTeach") != 2 || PlayerPrefs.GetInt("NeedTeach",0) != 3)
				tutorial.SendMessage("ShowToast","请先点击开始游戏，完成教程。");
			else
				UIControl.OpenPopupPanel(panelID);
		}
		else
		{
			if (PlayerPrefs.GetInt("FirstTeach") != 2 || PlayerPrefs.GetInt("NeedTeach",0) != 3)
				tutorial.SendMessage("ShowToast","请先点击开始游戏，完成教程。");
			else
				UIControl.OpenPopupPanel(panelID);
		}
	}

}
