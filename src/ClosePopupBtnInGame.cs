/*
 * On click, hides the award panel through the assigned HUDControl, passing 0.
 */
using UnityEngine;

public class ClosePopupBtnInGame : MonoBehaviour
{
	public EUIPanel panelID = EUIPanel.eUIP_None;
	public HUDControl HUDControl;
	
	void OnClick()
	{
		HUDControl.SetActiveAwardPanel(false, 0);
	}
}
