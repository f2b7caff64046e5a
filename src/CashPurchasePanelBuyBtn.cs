/*
 * One cash-pack button, whose priceIndex selects its entry in ShopInfo.shopCashPriceList;
 * UpdateInfo shows that entry as, for example, "x 100" and "6元". A click only reports events and
 * may advance the tutorial. OnYes performs the purchase: it sends a buy request when
 * MyInfo.gUseIAP is set, and otherwise credits the cash directly.
 */
using UnityEngine;

[System.Serializable]
public class CashPurchasePanelBuyBtn : MonoBehaviour
{
	public int priceIndex;
	public UILabel countLbl;
	public UILabel priceLbl;
	public GameObject tutorial;
	
	[HideInInspector]
	public PacketProcess packetProcess;

	public virtual void  Awake (  )  {
		// Found once at wake so that OnYes can send the buy request.
		packetProcess = (PacketProcess)FindObjectOfType(typeof(PacketProcess));
	}

	public virtual void  UpdateInfo (  )  {
		countLbl.text	= "x "+ShopInfo.shopCashPriceList[priceIndex].GetCnt().ToString();
		priceLbl.text	= ShopInfo.shopCashPriceList[priceIndex].GetPrice().ToString()+"元";
	}
	
	public virtual void  OnClick (  )  {
		GameObject TalkingData = GameObject.Find("Talkingdata");
		if(TalkingData!=null )
		{
			TalkingData.SendMessage( "BuyCoin", priceIndex, SendMessageOptions.DontRequireReceiver ) ; 
			// The second event carries priceIndex offset by 13, so index 2 sends 15.
			TalkingData.SendMessage("BuyCoinRequest", (priceIndex + 13), SendMessageOptions.DontRequireReceiver);
		}
		
		if(tutorial != null && LogMsgPanel.IsTeaching)
		{
			// Runs only while teaching and only if a tutorial object is assigned.
			tutorial.SendMessage("GotoTutorial", 50);
		}
	}
	
	public virtual void  OnYes (  )  {
		if(MyInfo.gUseIAP)
		{
			packetProcess.send_CS_R_BUY_ITEM(0, (byte)EItemValueType.eIVT_Cash, (int)ShopInfo.shopCashPriceList[priceIndex].GetCnt(), 0, 0, ShopInfo.shopCashPriceList[priceIndex].GetPrice(), 0);
		}
		else
			MyInfo.gUserInfo.AddCash((int)ShopInfo.shopCashPriceList[priceIndex].GetCnt());
	}
}
