/*
 * A single coin-pack button: priceIndex selects the shop coin price entry used for its count and
 * cash price labels. A click buys when cash covers the price; otherwise it closes all popups and
 * opens the cash purchase panel. A purchase either sends a network request or, offline, deducts
 * cash and adds coins. It then reports to the Talkingdata object and re-initializes the mission
 * detail popup.
 */
using UnityEngine;

[System.Serializable]
public class CoinPurchasePanelBuyBtn : MonoBehaviour {
	public int priceIndex;
	public UILabel countLbl;
	public UILabel priceLbl;
	[HideInInspector]
	public PacketProcess packetProcess;
	
	public virtual void Awake() {
		// This is found once on wake, and the network path in OnYes uses this reference rather
		// than MyInfo.gPacketProcess.
		packetProcess = FindObjectOfType(typeof(PacketProcess)) as PacketProcess;
		
	}		
	
	
	public virtual void UpdateInfo() {
		countLbl.text = "x " + ShopInfo.shopCoinPriceList[ priceIndex ].GetCnt().ToString("#0");
		priceLbl.text = ShopInfo.shopCoinPriceList[priceIndex].GetPrice().ToString("#0");
	}

	public virtual void OnClick() {
		// Cash equal to the price counts as enough.
		if( ShopInfo.shopCoinPriceList[priceIndex].GetPrice() <= MyInfo.gUserInfo.GetCash() ) { OnYes(); }
		else OnLinkYes();
	}	

	public virtual void OnYes() {
		if( MyInfo.gUseNetwork ) {
			packetProcess.send_CS_R_BUY_ITEM( 0, (byte)EItemValueType.eIVT_Coin, (int)ShopInfo.shopCoinPriceList[priceIndex].GetCnt(), ShopInfo.shopCoinPriceList[priceIndex].GetPrice(),0,0,0 );
		}
		else if( MyInfo.gUserInfo.SubtractCash( ShopInfo.shopCoinPriceList[priceIndex].GetPrice() ) ) {
			MyInfo.gUserInfo.AddCoin( (int)ShopInfo.shopCoinPriceList[priceIndex].GetCnt() );
			// The transaction id is priceIndex plus 25, so index 0 records 25.
			TransactionInfo.AddTransactionInfo( priceIndex + 25 );	//25~30
		}

		// The reported id is priceIndex plus 8. DontRequireReceiver tolerates a missing handler,
		// but Find must still return the object.
		GameObject.Find("Talkingdata").SendMessage( "BuyItem", priceIndex + 8, SendMessageOptions.DontRequireReceiver );

		var missionDetailPanel = GameObject.Find("MissionDetailPanel");
		missionDetailPanel.SendMessage("InitPopupPanel", EUIPanel.eUIP_BLANK, SendMessageOptions.RequireReceiver );		
		missionDetailPanel.SendMessage("InitPopupPanel", EUIPanel.eUIP_MissionDetailPanel, SendMessageOptions.RequireReceiver );	
		}	

	public virtual void OnLinkYes() {
		UIControl.CloseAllPopupPanel();
		UIControl.OpenPopupPanel( EUIPanel.eUIP_CashPurchase);
	}
}
