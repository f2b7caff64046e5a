/*
 * One day slot of the attendance panel: Check toggles its tick mark, and SetInfo shows that day's
 * cash or money amount and item icon from an award entry.
 */
using UnityEngine;

[System.Serializable]
public class RollBookPanelDay : MonoBehaviour
{
	public UISprite checkImgSpr = null;
	public UISprite moneyImgSpr = null;
	public UILabel moneyLbl = null;
	public UISprite itemImgSpr = null;
	
	public void Check(bool active){checkImgSpr.gameObject.SetActive(active);}
	public void SetInfo(AttendanceAwardInfo info)
	{
		// Cash wins over money; with neither positive, the currency sprite and label keep what
		// they showed before.
		if(0 < info.mCash)
		{
			moneyImgSpr.spriteName = "CashPurchseIconImg2";
			moneyLbl.text = info.mCash.ToString("+ #0");
		}
		else if(0 < info.mMoney)
		{
			moneyImgSpr.spriteName = "MoneyPurchseIconImg3";
			moneyLbl.text = info.mMoney.ToString("+ #0");
		}
		ScriptItemInfo scriptItemInfo = new ScriptItemInfo();
		// The item icon changes only when the shop script knows the item type.
		if(ShopInfo.GetScriptItemInfo(info.mItemType, scriptItemInfo))
			itemImgSpr.spriteName = scriptItemInfo.mIconSpriteName;
	}
}
