/*
 * Opens the mission panel: activates it if inactive, then sends it ShowPanel and OnClick, neither
 * of which needs a receiver.
 */
using UnityEngine;

public class RecordPanelMissionBtn : MonoBehaviour {
	public GameObject missionPanelObj;
	
	
	
	public RecordPanelMissionBtn()
	{
		
	}	
	
	// button delegate function
	public void OnClick()
	{
		if(!missionPanelObj.activeSelf)
			missionPanelObj.SetActive(true);
		
		missionPanelObj.SendMessage("ShowPanel",SendMessageOptions.DontRequireReceiver);
		missionPanelObj.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
	}
}
