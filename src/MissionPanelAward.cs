/*
 * Shows one mission reward as an icon and a caption, chosen by the reward's mType. Types 1, 3, 4
 * and 5 use a fixed sprite with the amount, while type 2 looks up an item by mValue in the shop
 * data. Any other type leaves the sprite and label as they were.
 */
using UnityEngine;

[System.Serializable]
public class MissionPanelAward : MonoBehaviour
{
	public	UISprite		itemImgSpr;
	public	UILabel			descLbl;
	
	public	UIAtlas			iconAtlas01;
	public  UIAtlas         iconAtlas02;
	
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name='info'>
	/// Info.
	/// </param>
	public virtual void SetInfo(MissionAward info)
	{
		// 보상의 종류에 따라 이미지,설명이 다르다. 
		if(1 == info.mType) // 돈
		{
			itemImgSpr.atlas	= iconAtlas01;
			itemImgSpr.spriteName	= "MoneyPurchseIconImg3";
			
			// The format prefixes a literal plus sign, so an mValue of 150 shows as + 150.
			descLbl.text	= info.mValue.ToString("+ #0");
		}
		else if(2 == info.mType) // 아이템
		{
			ScriptItemInfo	itemInfo	= new ScriptItemInfo();
			// If the lookup fails, the icon keeps its previous sprite, but the label is still set
			// from whatever name itemInfo holds.
			if(ShopInfo.GetScriptItemInfo(info.mValue, itemInfo))
			{
				itemImgSpr.atlas		= iconAtlas01;
				itemImgSpr.spriteName	= itemInfo.mIconSpriteName;
			}
			
			descLbl.text	= itemInfo.mName;
		}
		else if(3 == info.mType) // 캐쉬
		{
            itemImgSpr.atlas        = iconAtlas01;
            itemImgSpr.spriteName   = "CashPurchseIconImg2";
			
			descLbl.text	= info.mValue.ToString("+ #0");
		}
		else if(4 == info.mType) // 사탕
		{
            itemImgSpr.atlas        = iconAtlas02;
            itemImgSpr.spriteName   = "Icon18";
			
			descLbl.text	= info.mValue.ToString("+ #0");
		}
		else if(5 == info.mType) // 코인
		{
            itemImgSpr.atlas        = iconAtlas01;
            itemImgSpr.spriteName   = "CoinPurchseIconImg3";
			
			descLbl.text	= info.mValue.ToString("+ #0");
		}
	}
}
