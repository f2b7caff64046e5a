/*
 * Closes the cash purchase popup when the button is clicked.
 */
using UnityEngine;

[System.Serializable]
public class CashPurchasePanelCloseBtn : MonoBehaviour
{
	public virtual void  OnClick (  )  {
		UIControl.ClosePopupPanel(EUIPanel.eUIP_CashPurchase);
	}
}
