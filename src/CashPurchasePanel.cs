/*
 * Opens the cash purchase popup, refreshes every child buy button when the popup fades in, and
 * credits a completed cash purchase.
 */
using UnityEngine;

[System.Serializable]
public class CashPurchasePanel : MonoBehaviour
{
	public virtual void  OpenPanel (  )  {		
		UIControl.OpenPopupPanel(EUIPanel.eUIP_CashPurchase);
	}
	
	public virtual void  OnFadeIn (  )  {
		CashPurchasePanelBuyBtn[] buyBtns = GetComponentsInChildren<CashPurchasePanelBuyBtn>();
		for (int i = 0; i < buyBtns.Length; ++i)
		{
			buyBtns[i].UpdateInfo();
		}
	}
	
	/// <summary>
	/// buyIndex selects an entry in ShopInfo.shopCashPriceList. That entry's count is added as cash
	/// before the purchase is recorded.
	/// </summary>
	public virtual void  BuyCoinSuccess ( int buyIndex  )  {
		MyInfo.gUserInfo.AddCash((int)ShopInfo.shopCashPriceList[buyIndex].GetCnt());
		TransactionInfo.AddTransactionInfo(buyIndex);		// 캐시 구매 변경. 
		
		// TalkingData 구매 성공
		GameObject TalkingData = GameObject.Find("Talkingdata");
		// The event goes only to an object found by that name, and DontRequireReceiver avoids an
		// error when nothing handles it.
		if(TalkingData!=null ) TalkingData.SendMessage("BuyCoinSuccess", SendMessageOptions.DontRequireReceiver);
	}
}
