/*
 * Holds a character type and one cash and money price per weapon level. mWeaponPrice stays null
 * until Init runs.
 */
using System;

[Serializable]
public struct ShopCharPriceInfo
{
	public int mType;
	
	[Serializable]
	public class WeaponPrice
	{
		public int mPriceCash;
		public int mPriceMoney;
	}
	
	public WeaponPrice[] mWeaponPrice;

	public void Init()
	{
		mType = (int)ePlayerType.None;
		// One entry per weapon level, each filled so that no slot is null.
		mWeaponPrice = new WeaponPrice[Define.MAX_WEAPON_LEVEL];
		for (int i = 0; i < Define.MAX_WEAPON_LEVEL; i++)
			mWeaponPrice[i] = new WeaponPrice();
	}
}
