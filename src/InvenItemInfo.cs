/*
 * Holds one inventory entry: a type id, a count, an equipped flag and a bonus ability type and
 * value. The constructors store their arguments directly. SetInfo copies another entry and passes
 * only the count through Define.DecryptInt.
 */
using System;
using UnityEngine;

[Serializable]
public class InvenItemInfo
{
	public int mType;			// 타입
	public int mCnt;				// 개수
	public bool mEquiped;			// item or 총알 은 여러개 소지하지 않기 때문에 bool 변수로 체크, 장착상태

	public int mBonusAbilityType; // 보너스 능력 타입
	public int mBonusAbilityValue; // 보너스 능력 값

	/// <summary>
	/// Starts with no type, a count of zero, unequipped, and no bonus ability.
	/// </summary>
	public InvenItemInfo()
	{
		mType = (int)EItemType.EIT_None;
		mCnt = 0;
		mEquiped = false;

		mBonusAbilityType = (int)EBonusAbility.eBA_None;
		mBonusAbilityValue = 0;
	}

	/// <summary>
	/// Leaves the bonus ability at none with a value of zero.
	/// </summary>
	public InvenItemInfo(int type, int cnt, bool equiped)
	{
		mType = type;
		mCnt = cnt;
		mEquiped = equiped;

		mBonusAbilityType = (int)EBonusAbility.eBA_None;
		mBonusAbilityValue = 0;
	}

	public InvenItemInfo(int type, int cnt, bool equiped, int bonusAbilityType, int bonusAbilityValue)
	{
		mType = type;
		mCnt = cnt;
		mEquiped = equiped;

		mBonusAbilityType = bonusAbilityType;
		mBonusAbilityValue = bonusAbilityValue;
	}
	public virtual void SetInfo(InvenItemInfo info)
	{
		mType = info.mType;
		// Only mCnt is decoded; every other field is copied as it is.
		mCnt = Define.DecryptInt(info.mCnt);
		mEquiped = info.mEquiped;
		
		mBonusAbilityType = info.mBonusAbilityType;
		mBonusAbilityValue = info.mBonusAbilityValue;
	}
}
