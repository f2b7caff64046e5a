/*
 * Opens the cash purchase popup on click and, if a tutorial object is set while teaching is
 * active, advances that tutorial to the buy-currency-end step.
 */
using UnityEngine;

[System.Serializable]
public class AddCash : MonoBehaviour
{
	public int addValue = 10;
    public GameObject tutorial;
	virtual public void OnClick()
	{
        UIControl.OpenPopupPanel(EUIPanel.eUIP_CashPurchase);
        if ( tutorial != null )
        {
            if ( LogMsgPanel.IsTeaching )
            {
                tutorial.SendMessage("GotoTutorial",(int)eTutorialState.eES_BUY_CURRENCY_END);
            }
        }
	}

   virtual public void Main() { }

}
