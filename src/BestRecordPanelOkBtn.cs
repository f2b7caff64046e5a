/*
 * Closes the best-record popup when the button is clicked.
 */
using UnityEngine;

[System.Serializable]
public class BestRecordPanelOkBtn : MonoBehaviour
{
	public virtual void  OnClick (  )  {
		UIControl.ClosePopupPanel(EUIPanel.eUIP_BestRecord);
	}
}
