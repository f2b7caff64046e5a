/*
 * On click, asks openPanelObj to run OpenPanelParam with 1 and sends Click to clickObj. Either
 * message is ignored if it has no receiver.
 */
using UnityEngine;

public class RankPanelInviteFriendBtn : MonoBehaviour {
	public GameObject openPanelObj = null;

	public GameObject clickObj = null;

	void OnClick()
	{
		openPanelObj.SendMessage("OpenPanelParam", 1, SendMessageOptions.DontRequireReceiver);
		clickObj.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
	}
}
