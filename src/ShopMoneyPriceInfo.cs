/*
 * Pairs a cash price kept plain with a money count kept encoded. The count passes through an int,
 * so any fraction is dropped.
 */
using System;

[Serializable]
public struct ShopMoneyPriceInfo
{
	private int mPrice;			// 캐시
	
	private float mCnt;				// 머니	
	
	public int GetPrice()
	{
		return mPrice;
	}
	
	public float GetCnt()
	{
		return Define.DecryptInt( (int)mCnt ); 
	}

	public void SetPrice(int price)
	{
		mPrice = price;
	}

	public void SetCnt(float cnt)
	{
		mCnt = Define.EncryptInt( (int)cnt );
	}
}
