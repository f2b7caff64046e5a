/*
 * Opens the friend level-up popup for this cell's friend and, while teaching, moves the tutorial
 * to step 4; the tutorial panel is found by name only for cell 0 when the field is unset.
 */
using UnityEngine;

[System.Serializable]
public class FriendShopPanelUpgradeBtn : MonoBehaviour
{
	public FriendShopPanelItemBtn friendShopPanelItemBtn;
	public GameObject tutorial;
	
	public	void OnClick()
	{
		GameObject UIObj = UIControl.GetUIGameObject(21);
		FriendLevelUpPanel FriendLevelUpPanel = UIObj.GetComponent<FriendLevelUpPanel>();
		FriendLevelUpPanel.SetInfo(friendShopPanelItemBtn.shopItemIndex);
		UIControl.OpenPopupPanel(EUIPanel.eUIP_FriendLevelUpPanel);	
		
	
		if (friendShopPanelItemBtn.shopItemIndex == 0 && tutorial == null)
				tutorial = GameObject.Find("ToturialPanel");
		
		if (tutorial != null && true == LogMsgPanel.IsTeaching)
		{
			tutorial.SendMessage("GotoTutorial",4);
		}
		
	}
}
