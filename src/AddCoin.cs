/*
 * Opens the coin purchase popup whenever the attached object is clicked.
 */
using UnityEngine;

[System.Serializable]
public class AddCoin : MonoBehaviour
{
	virtual public void OnClick()
	{
        UIControl.OpenPopupPanel(EUIPanel.eUIP_CoinPurchase);
	}

   virtual public void Main() { }

}
