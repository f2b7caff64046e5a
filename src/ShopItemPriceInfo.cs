using System;
using UnityEngine;

[Serializable]
public struct ShopItemPriceInfo
{
	// 상점 가격
	public int mType;			// 타입
	public int mPriceCash;		// 갸격(캐시)
	public int mPriceMoney;		// 갸격(골드)

	// 상점 설명창
	public int mCnt;				// 개수
	public String mName;				// 이름
	public String mDesc;				// 설명 ?
	public String mIconSpriteName;		// Icon Texture ?
	public String mBigIconSpriteName;	// item 창의 큰 그림 ?
	public String mMsg;
}	// 아이템 가격 정보
