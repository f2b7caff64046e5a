/*
 * Clicking activates openPanelObj if it is inactive, then sends it ShowPanel and OnClick, which
 * are ignored if nothing there handles them.
 */
using UnityEngine;

[System.Serializable]
public class InviteFriendPanelEventBtn : MonoBehaviour {
	
	public GameObject openPanelObj;
	
	
	
	public virtual void OnClick ()
	{
		Click ();
	}//OnClick()
	
	
	public virtual void Click ()
	{
		if(openPanelObj.activeSelf == false)
			openPanelObj.SetActive(true);
		
		openPanelObj.SendMessage("ShowPanel", SendMessageOptions.DontRequireReceiver);
		openPanelObj.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}//Click()
}
