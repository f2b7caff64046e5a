/*
 * Opens the money purchase popup panel whenever the attached UI object is clicked.
 */
using UnityEngine;

[System.Serializable]
public class AddMoney : MonoBehaviour
{
	public int addValue = 10;
	virtual public void OnClick()
	{
        UIControl.OpenPopupPanel(EUIPanel.eUIP_MoneyPurchase);
        
	}

   virtual public void Main() { }

}
