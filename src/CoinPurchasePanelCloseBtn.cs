/*
 * Closes the coin purchase popup when clicked.
 */
using UnityEngine;

[System.Serializable]
public class CoinPurchasePanelCloseBtn : MonoBehaviour {
	
	public virtual void OnClick() {
		UIControl.ClosePopupPanel( EUIPanel.eUIP_CoinPurchase );
	}
}
