/*
 * Opens the popup panel set in panelID when clicked; panelID defaults to eUIP_None.
 */
using UnityEngine;

[System.Serializable]
public class OpenPopupBtn : MonoBehaviour
{
	public EUIPanel panelID;

	public OpenPopupBtn()
	{
		this.panelID = EUIPanel.eUIP_None;
	}

	public virtual void OnClick()
	{
		UIControl.OpenPopupPanel(this.panelID);
	}
}
