/*
 * Closes the rank-up popup panel when its button is clicked.
 */
using UnityEngine;

[System.Serializable]
public class RankUpPanelOkBtn : MonoBehaviour
{
	public void OnClick(){UIControl.ClosePopupPanel(EUIPanel.eUIP_RankUp);}
}
