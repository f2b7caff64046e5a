/*
 * Shows name, description, currency icon and price for the shop item at selectedShopItemIndex,
 * which BuyBtn reads on click, and hides the buy button for entries 0 and 18. Weapon entries are
 * priced from the equipped character's shop entry at its current weapon level, with fixed text in
 * place of a price at max level. Other entries use the item list prices, money before cash; for
 * gift boxes the gift button is shown and the icon is left unchanged.
 */
using UnityEngine;

[System.Serializable]
public class InforPanel : MonoBehaviour {
	public int			selectedShopItemIndex;
	
	public UILabel	nameLbl;
	public UILabel	descLbl;
	
	
	public UISprite moneyImg;
	public UILabel	priceLbl;
	
	public GameObject	buyBtnObj;
	public GameObject   GiftBtnObj;
	
	public void Start()
	{
	}
	
	public	void UpdateInfo()
	{
		SetItemInfo(selectedShopItemIndex, false);
	}
	
	public	void SetItemInfo(int shopItemIndex, bool isGiftBox)
	{
		int type = ShopInfo.shopItemList[shopItemIndex].mType;
		// Stored before any display work, so BuyBtn and UpdateInfo see the new selection even when
		// the weapon lookup fails.
		selectedShopItemIndex = shopItemIndex;
		
		// Hidden on every call and shown again only for gift boxes.
		GiftBtnObj.SetActive(false);
		
		nameLbl.text = ShopInfo.shopItemList[selectedShopItemIndex].mName;
		descLbl.text = ShopInfo.shopItemList[selectedShopItemIndex].mDesc;
		
		if( true == ScriptInfo.IsWeapon(type) )
		{
			int charType = MyInfo.gCharInventory.GetEquipedItem();
			int curWeaponLevel = MyInfo.gCharInventory.GetWeaponLevel();

			int shopCharIndex = ShopInfo.GetCharShopIndex(charType);
			
			ScriptCharInfo scriptCharInfo = new ScriptCharInfo();
			
			if( false == ShopInfo.GetScriptCharInfo(charType, scriptCharInfo) )
				SystemLog.AddLog("[inforPanel] 脚本错误.");
			else {
				// Money is preferred over cash for both icon and label; at max level the icon is
				// hidden.
				if (Define.MAX_WEAPON_LEVEL <= curWeaponLevel) {
					moneyImg.enabled = false;
				}
				else if (0 != ShopInfo.shopCharList[shopCharIndex].mWeaponPrice[curWeaponLevel].mPriceMoney) {
					moneyImg.spriteName = "MoneyImg";
					moneyImg.MakePixelPerfect();
					moneyImg.enabled = true;
				} else if (0 != ShopInfo.shopCharList[shopCharIndex].mWeaponPrice[curWeaponLevel].mPriceCash) {
					moneyImg.spriteName = "CashImg";
					moneyImg.MakePixelPerfect();
					moneyImg.enabled = true;
				}
				
				if (Define.MAX_WEAPON_LEVEL <= curWeaponLevel) {
					priceLbl.text = "最高等级";//최고 레벨
				} else if (0 != ShopInfo.shopCharList[shopCharIndex].mWeaponPrice[curWeaponLevel].mPriceMoney)
					priceLbl.text = ShopInfo.shopCharList[shopCharIndex].mWeaponPrice[curWeaponLevel].mPriceMoney.ToString();
				else if (0 != ShopInfo.shopCharList[shopCharIndex].mWeaponPrice[curWeaponLevel].mPriceCash)
					priceLbl.text = ShopInfo.shopCharList[shopCharIndex].mWeaponPrice[curWeaponLevel].mPriceCash.ToString();
			}
				
		} else {
		
		// For gift boxes the icon is left as it was, but the price label below is still updated.
		if( false == isGiftBox  )
			{
				if (ShopInfo.shopItemList[selectedShopItemIndex].mPriceMoney != 0)
				{
					moneyImg.spriteName = "MoneyImg";
					moneyImg.MakePixelPerfect();
					moneyImg.enabled = true;
				}
				else if (ShopInfo.shopItemList[selectedShopItemIndex].mPriceCash != 0)
				{
					moneyImg.spriteName = "CashImg";
					moneyImg.MakePixelPerfect();
					moneyImg.enabled = true;
				}
			}
			else
			{
				GiftBtnObj.SetActive(true);
			}
			
			if (0 != ShopInfo.shopItemList[selectedShopItemIndex].mPriceMoney)
				priceLbl.text = ShopInfo.shopItemList[selectedShopItemIndex].mPriceMoney.ToString();			
			else if (0 != ShopInfo.shopItemList[selectedShopItemIndex].mPriceCash)
				priceLbl.text = ShopInfo.shopItemList[selectedShopItemIndex].mPriceCash.ToString();
		}
	}
	
	public	void Update()
	{
		// Checked every frame; the activeSelf tests skip SetActive when the state already matches.
		if (0 == selectedShopItemIndex || 18 == selectedShopItemIndex) {
			if (buyBtnObj.activeSelf == true)
				buyBtnObj.SetActive(false);
				
		} else {
			if (buyBtnObj.activeSelf == false)
				buyBtnObj.SetActive(true);
		}
	}
}
