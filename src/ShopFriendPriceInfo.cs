/*
 * Holds a friend type and one cash and money price per friend level. mWeaponPrice stays null until
 * Init runs.
 */
using System;

[Serializable]
public struct ShopFriendPriceInfo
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
		mType = (int)eFriendType.None;
		// Sized by MAX_FRIEND_LEVEL even though the field is named for weapons.
		mWeaponPrice = new WeaponPrice[Define.MAX_FRIEND_LEVEL];
		for (int i = 0; i < Define.MAX_FRIEND_LEVEL; i++)
			mWeaponPrice[i] = new WeaponPrice();
	}
}
