/*
 * Opens the character level-up popup for the shop item this button belongs to. It stores that item
 * index as the shared selection before filling and showing the panel. While teaching mode is on,
 * it sends the tutorial panel a GotoTutorial message with 18.
 */
using UnityEngine;

[System.Serializable]
public class CharShopPanelUpgradeBtn : MonoBehaviour 
{
	public CharItemBtn charItemBtn;
	public GameObject tutorial = null;
	
	public virtual void OnClick()
	{
		GameObject obj = UIControl.GetUIGameObject(20);
		
		CharLevelUpPanel infoPanel = obj.GetComponent(typeof(CharLevelUpPanel)) as CharLevelUpPanel;
		CharItemBtn.selectedShopItemIndex = charItemBtn.shopItemIndex;
		infoPanel.SetInfo(charItemBtn.shopItemIndex);
		UIControl.OpenPopupPanel(EUIPanel.eUIP_CharLevelUpPanel);
		
		if(charItemBtn.shopItemIndex == 1)
		{
			// The tutorial panel is looked up by name only for shop item 1, and the result is
			// cached in the field for later clicks.
			if(tutorial == null) tutorial = GameObject.Find("ToturialPanel");
		}
		
		if (tutorial != null && LogMsgPanel.IsTeaching == true)
			tutorial.SendMessage("GotoTutorial", 18);
	}
}
