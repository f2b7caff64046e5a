/*
 * Buys the character the linked level-up panel shows, paying cash or money according to btnType,
 * which the constructor sets to cash. OnClick acts only for a character not yet owned. If the
 * balance is below the first weapon-price entry, it sends the player to the cash or money shop
 * instead. Otherwise OnYes passes the panel's shopItemIndex to BuyChar. With networking on,
 * BuyChar only sends a buy request. Offline it deducts the price, reports missions, adds the
 * character and updates saved counters itself.
 */
using UnityEngine;

[System.Serializable]
public class CharLevelUpBuyBtn : MonoBehaviour
{
	public CharLevelUpPanel charLevelUpPanel;
	public GameObject		effectLevelUpObj;
	public ECharLevelUpBuyBtnType btnType;
	
	public CharLevelUpBuyBtn()
	{
		btnType = ECharLevelUpBuyBtnType.eCLUB_Cash;
	}

	public virtual void  OnClick (  )  {
		int index = charLevelUpPanel.shopItemIndex;
		
		// An owned character makes the click do nothing.
		if (0 == MyInfo.gCharInventory.GetItemCnt(ShopInfo.shopCharList[index].mType))	// 캐릭터 미 보유
		{
			if (ECharLevelUpBuyBtnType.eCLUB_Cash == btnType)
			{
				if (MyInfo.gUserInfo.GetCash() < ShopInfo.shopCharList[index].mWeaponPrice[0].mPriceCash)
				{
					UIControl.OnLinkCash();
					return ;
				}
			}
			else
			{
				if (MyInfo.gUserInfo.GetMoney() < ShopInfo.shopCharList[index].mWeaponPrice[0].mPriceMoney)
				{
					UIControl.OnLinkMoney();
					return ;
				}
			}
			
			ScriptCharInfo tempCharInfo = new ScriptCharInfo();
			ShopInfo.GetScriptCharInfo(ShopInfo.shopCharList[index].mType, tempCharInfo);

			OnYes();
		}
	}
	
	public virtual void  OnYes (  )  {
		int index = charLevelUpPanel.shopItemIndex;

		BuyChar(index);
	}
	
	public virtual void  BuyChar ( int index  )  {
		// Only the price matching btnType is filled in, so a cash button sends, for example, cash
		// 300 and money 0.
		int	cashPrice	= 0;
		int	moneyPrice	= 0;
		
		if (ECharLevelUpBuyBtnType.eCLUB_Cash == btnType)
			cashPrice = ShopInfo.shopCharList[index].mWeaponPrice[0].mPriceCash;
		else
			moneyPrice = ShopInfo.shopCharList[index].mWeaponPrice[0].mPriceMoney;

		ScriptCharInfo tempCharInfo = new ScriptCharInfo();
		ShopInfo.GetScriptCharInfo(ShopInfo.shopCharList[index].mType, tempCharInfo);
		
		if (MyInfo.gUseNetwork)
			MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(ShopInfo.shopCharList[index].mType, (byte)EItemValueType.eIVT_Cnt, 1, cashPrice, moneyPrice, 0, 0);
		else
		{
			if (ECharLevelUpBuyBtnType.eCLUB_Cash == btnType)
				MyInfo.gUserInfo.SubtractCash(cashPrice);
			else
				MyInfo.gUserInfo.SubtractMoney(moneyPrice);
			
			
			// 한개짜리 미션 완료
			GameObject missionPanel = GameObject.Find("MissionDetailPanel");
			// Both single-item mission types go to the scene's mission detail panel, each as its
			// own InitPopupPanel call.
			missionPanel.SendMessage("InitPopupPanel", (int)EMissionType.eMT_BuyOneWeapon, SendMessageOptions.RequireReceiver);
			missionPanel.SendMessage("InitPopupPanel", (int)EMissionType.eMT_UseOneWeapon, SendMessageOptions.RequireReceiver);
			
			MyInfo.gCharInventory.AddItem(ShopInfo.shopCharList[index].mType, 1, tempCharInfo.mBonusAbilityType, tempCharInfo.mBonusAbilityValue);
			// The key is built from the shop index, so index 3 uses "PlayerLevel3". A missing key
			// reads as 0, so the first purchase stores 1.
			int level = PlayerPrefs.GetInt("PlayerLevel" + index.ToString());
			level ++;
			PlayerPrefs.SetInt("PlayerLevel" + index.ToString(), level);
			// mAliceNum is read as 1 when absent, so the first stored value is 2.
			PlayerPrefs.SetInt("mAliceNum", PlayerPrefs.GetInt("mAliceNum", 1) +1);
			
			// Only the offline path announces the new character from here.
			UIControl.OnPacketEvent("OnAddChar", (System.Object) ShopInfo.shopCharList[index].mType);
		}
	}
}
