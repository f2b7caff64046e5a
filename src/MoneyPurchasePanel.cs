/*
 * Opens the money purchase popup and, each time it fades in, refreshes the count and price labels
 * of every buy button beneath it.
 */
using UnityEngine;

[System.Serializable]
public class MoneyPurchasePanel : MonoBehaviour {
	
	public virtual void OpenPanel()
	{
		UIControl.OpenPopupPanel(EUIPanel.eUIP_MoneyPurchase);
	}
	
	public virtual void OnFadeIn()
	{
		MoneyPurchasePanelBuyBtn[] buyList = GetComponentsInChildren<MoneyPurchasePanelBuyBtn>();
		
		for(int i = 0 ; i < buyList.Length ; i++)
		{
			buyList[i].UpdateInfo();
		}
	}
}
