using System;

[Serializable]
public class ScriptCharInfo
{
	public int mType;					// 타입
	public String mName;				// 이름
	public String mDesc;				// 설명 ?
	public String mIconSpriteName;		// Icon Texture ?
	public String mBigIconSpriteName;	// 선택창의 큰 그림의 Texture ?
	public String mMsg;
	
	public int mBonusAbilityType;		// 혜택 타입

	public int mBonusAbilityValue;		// 혜택 값

	// Level 별 정보
	[Serializable]
	
	public class WeaponLevel  
	{
		public String mIconSpriteName;	// Icon Texture ?
		public String mBigIconSpriteName;	// Icon Texture ?
		public float mAttackPower;				// 공격력
		public float mAttackSpeed;				// 공격 속도
		public int mBulletCnt;				// 발사 총알 개수
		/// <summary>
		/// Fills every field with empty or zero values, so data loaded later never meets a null
		/// string.
		/// </summary>
		public WeaponLevel()
		{
			mIconSpriteName = System.String.Empty;
			mBigIconSpriteName = System.String.Empty;
			mAttackPower = 0;
			mAttackSpeed = 0;
			mBulletCnt = 0;
		}
	}
	
	public WeaponLevel[] mWeaponLevel;
	
	public ScriptCharInfo()
	{
		mType = (int)ePlayerType.None;
		mName = System.String.Empty;
		mDesc = System.String.Empty;
		mIconSpriteName = System.String.Empty;
		mBigIconSpriteName = System.String.Empty;
		mMsg = System.String.Empty;
		
		mBonusAbilityType = (int)EBonusAbility.eBA_None;
		mBonusAbilityValue = 0;

		// One entry per weapon level. Code that reads by level relies on the array having exactly
		// MAX_WEAPON_LEVEL entries.
		mWeaponLevel = new WeaponLevel[Define.MAX_WEAPON_LEVEL];
		for (int i = 0; i < Define.MAX_WEAPON_LEVEL; i++)
			mWeaponLevel[i] = new WeaponLevel();
	}
}
