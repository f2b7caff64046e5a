using System;


[Serializable]
public class ScriptFriendInfo
{
	public int mType;			// 타입
	public String mName;				// 이름
	public String mDesc;				// 설명 ?
	public String mIconSpriteName;		// Icon Texture ?
	public String mBigIconSpriteName;	// 선택창의 큰 그림의 Texture ?
	public String mMsg;
	
	public int mBonusAbilityType;		// 혜택 타입
	public int mBonusAbilityValue;		// 혜택 값

	public EFriendClass mClass;

	[Serializable]
	public class Level
	{
		public float mAttackPower;			// 공격력
		public float mCoolTime;				// 공격주기
		public Level()
		{
			mAttackPower = 0;
			mCoolTime = 0;
		}
	}

	public Level[] mLevel;

	public ScriptFriendInfo()
	{
		// The default type is None (0), which equipped companion slots also use to mean empty.
		mType = (int)eFriendType.None;
		mName = System.String.Empty;
		mDesc = System.String.Empty;
		mIconSpriteName = System.String.Empty;
		mBigIconSpriteName = System.String.Empty;
		mMsg = System.String.Empty;

		mBonusAbilityType = (int)EBonusAbility.eBA_None;
		mBonusAbilityValue = 0;

		mClass = EFriendClass.eFC_None;

		// One entry per companion level, each created up front so that no element is null.
		mLevel = new Level[Define.MAX_FRIEND_LEVEL];
		for (int i = 0; i < Define.MAX_FRIEND_LEVEL; i++)
			mLevel[i] = new Level();
	}
}
