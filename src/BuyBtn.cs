/*
 * Handles the shop's buy button for the item selected in the linked InforPanel, reading its
 * selectedShopItemIndex on each click. Entry 18 is opened as a box rather than bought, paid with
 * 5000 money or 5 cash depending on the button object's name, and the gift panel then draws and
 * shows a prize. Other entries go to UpgradeWeapon when their type is a weapon and to BuyItem
 * otherwise. Both send a buy packet when networking is on, and otherwise change money, inventory
 * and PlayerPrefs counts locally.
 */
using UnityEngine;

using System;

[System.Serializable]
public class BuyBtn : MonoBehaviour {
	public InforPanel inforPanel;
	public GameObject inforPanelObj;
	[HideInInspector]
	public	PacketProcess	packetProcess;
	
	public GameObject toturial;
	
	public GiftBoxPanel GiftPanel;

	public	void Awake()
	{
		// Looks up the scene's PacketProcess once; both networked purchase paths call it.
		packetProcess = (PacketProcess)FindObjectOfType(typeof(PacketProcess));
	}
	
	
	public	void OnClick()
	{
		int index = inforPanel.selectedShopItemIndex;
		
		/* This is Box open button */
		if (18 == index) {
			// The object's own name picks the currency, so one script serves both open buttons; a
			// name matching neither falls through to the normal purchase path below.
			if (name == "GoldOpen") {
				if (5000 <= MyInfo.gUserInfo.GetMoney()) {
					// The owned box count is kept in PlayerPrefs under "ItemCnt" plus the shop
					// index, e.g. "ItemCnt18". Opening removes the entry's mCnt from it and writes
					// the result to both the inventory and that key.
					int ea = PlayerPrefs.GetInt("ItemCnt"+index);

					if (0 < ea) {
						ea = ea - ShopInfo.shopItemList[index].mCnt;
						MyInfo.gItemInventory.SetItem(ShopInfo.shopItemList[index].mType, ea);
						PlayerPrefs.SetInt("ItemCnt"+index, ea);
						UIControl.OnPacketEvent("OnSetItem");
						MyInfo.gUserInfo.SetMoney( MyInfo.gUserInfo.GetMoney() - 5000);
						GiftPanel.SetPrize();
						GiftPanel.ShowPanel();
					} else
						SystemLog.AddLog("箱子不够多哦~");
						
				} else
					UIControl.OnLinkMoney();
				
				// Returning here stops a box open from also running the purchase logic below.
				return;
			} else if (name == "DiaOpen") {
				if (5 <= MyInfo.gUserInfo.GetCash()) {
					int ea = PlayerPrefs.GetInt("ItemCnt"+index);

					if (0 < ea) {
						ea = ea - ShopInfo.shopItemList[index].mCnt;
						MyInfo.gItemInventory.SetItem(ShopInfo.shopItemList[index].mType, ea);
						PlayerPrefs.SetInt("ItemCnt"+index, ea);
						UIControl.OnPacketEvent("OnSetItem");
						MyInfo.gUserInfo.SetCash( MyInfo.gUserInfo.GetCash() - 5);
						MyInfo.gUserInfo.mUseCash += 5;
						
						PlayerPrefs.SetInt("mUseCash", MyInfo.gUserInfo.mUseCash);
						
						GiftPanel.SetPrize();
						GiftPanel.ShowPanel();
					} else
						SystemLog.AddLog("箱子不够多哦~");
				} else
					UIControl.OnLinkCash();
				
				return;
			}
		} /* end of 'if (18 == index)' */
	
		if (ScriptInfo.IsWeapon(ShopInfo.shopItemList[index].mType)) {
			UpgradeWeapon(index);
		} else {
			BuyItem(index);
		}
	}

	public	void UpgradeWeapon(int index)
	{
		// The passed index is replaced: upgrades are priced from the shop character list entry of
		// the equipped character, not from the item list.
		index = ShopInfo.GetCharShopIndex(MyInfo.gCharInventory.mEquipedCharType);
		
		if (-1 == index)
			SystemLog.AddLog("[BuyBtn] 脚本错误.");

		int level = 0;
		
		InvenItemInfo charInvenItemInfo = new InvenItemInfo();
		
		if( false == MyInfo.gCharInventory.GetEquipedCharInfo(charInvenItemInfo) )
			return;
		
		// The equipped character's mCnt serves as the weapon level and as the index into
		// mWeaponPrice, so level 2 is priced from mWeaponPrice[2].
		if (Define.MAX_WEAPON_LEVEL <= charInvenItemInfo.mCnt) {
			SystemLog.AddLog("武器最高等级.");
		} else {
			level = charInvenItemInfo.mCnt;
			
			if (MyInfo.gUseNetwork) {
				// Online, balances are only compared and nothing is subtracted here; the packet
				// asks for a level step of 1 with both prices. A price of 0 skips the check for
				// that currency.
				if (ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceMoney != 0 &&
					MyInfo.gUserInfo.GetMoney() < ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceMoney )
				{
						UIControl.OnLinkMoney();
				} else if (ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceCash != 0 &&
						 	MyInfo.gUserInfo.GetCash() < ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceCash ) {
						UIControl.OnLinkCash();
				} else {
		    		packetProcess.send_CS_R_BUY_ITEM(ShopInfo.shopCharList[index].mType,
		                             			(byte)EItemValueType.eIVT_Level,
		    						 			1,
		    						 			ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceCash,
		                             			ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceMoney,
		    						 			0,
		    						 			0);
				}
			} else {
				if (0 != ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceMoney &&
					false == MyInfo.gUserInfo.SubtractMoney(ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceMoney))
				{
					UIControl.OnLinkMoney();
				} else if (0 != ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceCash &&
						   false == MyInfo.gUserInfo.SubtractCash(ShopInfo.shopCharList[index].mWeaponPrice[level].mPriceCash)) {
					UIControl.OnLinkCash();
				} else {
					GameObject missionDetailPanel = GameObject.Find("MissionDetailPanel");
					missionDetailPanel.SendMessage("InitPopupPanel", eUIPopupList.eUIPOPUP_ConfirmWeaponEvolution);
					missionDetailPanel.SendMessage("InitPopupPanel", eUIPopupList.eUIPOPUP_ConfirmWeaponLevelUp);
					
					// The character gains one level in the inventory, and the matching PlayerPrefs
					// counter, e.g. "PlayerLevel3", is raised by one before listeners get
					// OnCharLevelUp.
					MyInfo.gCharInventory.AddItem(ShopInfo.shopCharList[index].mType, 1, 0, 0);
					PlayerPrefs.SetInt("PlayerLevel" + index, PlayerPrefs.GetInt("PlayerLevel" + index) + 1);
					UIControl.OnPacketEvent("OnCharLevelUp");
				}
			}
		}
	}
	
	public	void BuyItem(int index)
	{
		// Prices are deducted through SubtractMoney or SubtractCash before the network test, so
		// unlike UpgradeWeapon this path deducts locally even when a packet is sent.
		if ( 0 != ShopInfo.shopItemList[index].mPriceMoney &&
			false == MyInfo.gUserInfo.SubtractMoney(ShopInfo.shopItemList[index].mPriceMoney)) {
			UIControl.OnLinkMoney();
		} else if ( 0 != ShopInfo.shopItemList[index].mPriceCash &&
				   false == MyInfo.gUserInfo.SubtractCash(ShopInfo.shopItemList[index].mPriceCash)) {	
			UIControl.OnLinkCash();
		} else {
			GameObject missionDetailPanel = GameObject.Find("MissionDetailPanel");
			missionDetailPanel.SendMessage("InitPopupPanel", eUIPopupList.eUIPOPUP_ConfirmWeaponEvolution);
			missionDetailPanel.SendMessage("InitPopupPanel", eUIPopupList.eUIPOPUP_ConfirmWeaponLevelUp);
			
			if (MyInfo.gUseNetwork) {
				packetProcess.send_CS_R_BUY_ITEM(ShopInfo.shopItemList[index].mType,
									 			(byte)EItemValueType.eIVT_Cnt,
									 			ShopInfo.shopItemList[index].mCnt,
									 			ShopInfo.shopItemList[index].mPriceCash,
                             					ShopInfo.shopItemList[index].mPriceMoney,
									 			0,
									 			0);
				
			} else {
				MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[index].mType, ShopInfo.shopItemList[index].mCnt);
				// The transaction record is keyed by the shop index plus 7.
				TransactionInfo.AddTransactionInfo(index+7);
				// This saved count is separate from the inventory and is what the box open path
				// reads back.
				int ea = PlayerPrefs.GetInt("ItemCnt"+index);
				ea += ShopInfo.shopItemList[index].mCnt;
				PlayerPrefs.SetInt("ItemCnt"+index, ea);
				UIControl.OnPacketEvent("OnAddItem");
				
				if(16 == index)
				GameObject.Find("Talkingdata").SendMessage("BuyItem",0,SendMessageOptions.DontRequireReceiver);
				
				// tutor
				if (11 == index && true == LogMsgPanel.IsTeaching && ea >= 1 && toturial != null)
					toturial.SendMessage("GotoTutorial", 32);
				
				// Together with the entry 11 check above, moves the tutorial to step 32 or 36
				// while teaching; nothing is sent when the toturial field is unset.
				if (12 == index && true == LogMsgPanel.IsTeaching && ea >= 1 && toturial != null)
					toturial.SendMessage("GotoTutorial", 36);
			}
			
		}
	}
}
