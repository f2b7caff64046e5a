/*
 * Buy button for one row of ShopInfo.shopMoneyPriceList, selected by priceIndex. A click buys when
 * the price fits within the user's cash and otherwise sends the user to the cash purchase popup.
 * Buying goes through the server when networking is on and is applied locally otherwise;
 * afterwards the mission detail panel, if open, is asked to refresh.
 */
using UnityEngine;

[System.Serializable]
public class MoneyPurchasePanelBuyBtn : MonoBehaviour
{
		
	/// <summary>
	/// 매뉴얼 설정 
	/// </summary>
	public	int priceIndex;
	
	/// <summary>
	/// 버튼 
	/// </summary>
	public	UILabel	countLbl;
	public	UILabel	priceLbl;
	
	
	/// <summary>
	/// The packet process.
	/// </summary>
	[HideInInspector]
	public	PacketProcess	packetProcess;
	
	public virtual void Awake()
	{
		// Looked up once; it is used only on the network path of OnYes.
		packetProcess	= (PacketProcess)FindObjectOfType(typeof(PacketProcess));
	}
	/// <summary>
	/// 가격을 갱신하기 
	/// </summary>
	public virtual void UpdateInfo()
	{
		countLbl.text	= ShopInfo.shopMoneyPriceList[priceIndex].GetCnt().ToString("#0");
		priceLbl.text	= ShopInfo.shopMoneyPriceList[priceIndex].GetPrice().ToString("#0");
	}
	
	/// <summary>
	/// 버튼 선택시 
	/// </summary>
	public virtual void OnClick()
	{
        // A price equal to the current cash counts as affordable.
        if(ShopInfo.shopMoneyPriceList[priceIndex].GetPrice() <= MyInfo.gUserInfo.GetCash())
            OnYes();
        else
            OnLinkYes();
	}
	
	public virtual void OnYes()
	{
		// 서버에 전송 
		if(MyInfo.gUseNetwork == true)
		{
			packetProcess.send_CS_R_BUY_ITEM(0, (byte)EItemValueType.eIVT_Money, (int)ShopInfo.shopMoneyPriceList[priceIndex].GetCnt(), ShopInfo.shopMoneyPriceList[priceIndex].GetPrice(), 0, 0, 0L);
		}
		else
		{
			// 캐쉬 사용 
			if(MyInfo.gUserInfo.SubtractCash(ShopInfo.shopMoneyPriceList[priceIndex].GetPrice()) == true)
			{
				// 코인 증가 
				MyInfo.gUserInfo.AddMoney((int)ShopInfo.shopMoneyPriceList[priceIndex].GetCnt());
				// The transaction code is priceIndex + 13, so index 2 logs 15; nothing is added or
				// logged when SubtractCash fails.
				TransactionInfo.AddTransactionInfo(priceIndex + 13);
			}
		}
		
		// This message goes out on both paths with priceIndex + 3, and no receiver is required.
		GameObject.Find("Talkingdata").SendMessage("BuyItem", priceIndex + 3, SendMessageOptions.DontRequireReceiver);
		
		// Mission Panel Reload
		GameObject		detailPanel		= GameObject.Find("MissionDetailPanel");
		if(null != detailPanel)
		{
			// RequireReceiver makes Unity report an error if the panel has no InitPopupPanel
			// handler.
			detailPanel.SendMessage("InitPopupPanel", EMissionID.eMI_ProfitAmountCount, 	SendMessageOptions.RequireReceiver);
			detailPanel.SendMessage("InitPopupPanel", EMissionID.eMI_ItemCounts, SendMessageOptions.RequireReceiver);
		}
	}
	
	/// <summary>
	/// 필요 캐쉬량보다 현재 캐쉬가 적을때 링크
	/// </summary>
	public virtual void OnLinkYes()
	{
		// 업적 보상 링크 
		UIControl.CloseAllPopupPanel();
		UIControl.OpenPopupPanel(EUIPanel.eUIP_CashPurchase);
	}
}
