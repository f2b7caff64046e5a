/*
 * Closes the money purchase popup when clicked.
 */
using UnityEngine;

[System.Serializable]
public class MoneyPurchasePanelCloseBtn : MonoBehaviour
{
	
	public virtual void OnClick()
	{
		UIControl.ClosePopupPanel(EUIPanel.eUIP_MoneyPurchase);
	}
}
