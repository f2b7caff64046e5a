/*
 * Shared data types and helpers for a Unity game: inventory structs, records passed between UI and
 * game logic, tunable constants, and static utility methods on Define. The three inventory structs
 * keep a private list of InvenItemInfo entries keyed by mType, and every count goes through
 * Define.EncryptInt on write and Define.DecryptInt on read, so a stored mCnt means nothing when
 * read directly. Init must run on each inventory before any other method, because the list stays
 * null until then. FriendInventory also writes its two equipped slots to PlayerPrefs whenever they
 * change, keeping the in-memory array and saved keys in step.
 */
using UnityEngine;
using System.Collections.Generic;



	/// <summary>
	/// Init resets a panel to the off state at depth 0. A struct field starts with its enum's zero
	/// value until Init runs.
	/// </summary>
	[System.Serializable]
	public struct UIPanelInfo
	{
		public EUIPanelState mState;
		public int mDepth;
		
		public void Init()
		{
			mState = EUIPanelState.eUIPS_Off;
		     mDepth = 0;
		}
		
	}
	
	[System.Serializable]
	public struct UICmdInfo
	{
	   public EUIPanel mTargetPanelID;
	   public EUIPanelCmd mCmd;
	}
	
	/// <summary>
	/// Because this is a struct, a copy shares the same item list but gets its own
	/// mEquipedCharType. EquipItem on a copy therefore changes the shared equipped flags without
	/// moving the original's type, so call methods on the stored instance.
	/// </summary>
	[System.Serializable]
	public struct CharInventory
	{
		/// <summary>
		/// Entries are changed in place through the indexer (mItemInfo[i].mCnt = ...), which
		/// compiles only because InvenItemInfo is a reference type. Lookups scan in order and stop
		/// at the first entry whose mType matches.
		/// </summary>
		List<InvenItemInfo> mItemInfo;
		public int mEquipedCharType;
		public List<int> mPreference;

		/// <summary>
		/// Until Init runs, mItemInfo and mPreference are null and every method that walks them
		/// throws.
		/// </summary>
		public void Init()
		{

			mItemInfo = new List<InvenItemInfo>();
			mEquipedCharType = 0;

			mPreference = new List<int>();
		}
		
		/// <summary>
		/// The weapon level is the decoded count held for the equipped type. If that type has no
		/// entry, the level is 0.
		/// </summary>
		public int GetWeaponLevel()
		{
			return GetItemCnt(mEquipedCharType);
		}

	    /// <summary>
	    /// SetItem only overwrites an existing entry and never creates one. It returns false when
	    /// the type is absent, so first-time items must go through AddItem.
	    /// </summary>
	    public bool SetItem( int type, int cnt)
	    {
	        for (int i = 0; i < mItemInfo.Count; i++)
	        {
	            if( type == mItemInfo[i].mType )
	            {
	                mItemInfo[i].mCnt = Define.EncryptInt(cnt);
	                return true;
	            }
	        }
	        return false;
	    }

		/// <summary>
		/// For a held type the count is decoded, added to and encoded again, and the bonus
		/// arguments are ignored. A new type gets an unequipped entry that carries the given bonus
		/// values.
		/// </summary>
		public void AddItem( int type, int cnt, int bonusAbilityType, int bonusAbilityValue )
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type == mItemInfo[i].mType )
				{
					// Example: a stored count that decodes to 3 plus cnt 2 is written back as
					// EncryptInt(5).
					int add_cnt = Define.DecryptInt(mItemInfo[i].mCnt);
					add_cnt += cnt;
					mItemInfo[i].mCnt = Define.EncryptInt(add_cnt);
					return;
				}
			}
            InvenItemInfo info = new InvenItemInfo(type, Define.EncryptInt(cnt), false, bonusAbilityType, bonusAbilityValue);
            mItemInfo.Add(info);
		}
		
		public int GetItemCnt( int type )
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type == mItemInfo[i].mType )
				{
					return Define.DecryptInt(mItemInfo[i].mCnt);
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Clears the equipped flag on every entry, then sets it on the first match, so at most one
		/// character is equipped. An unknown type returns false and leaves both the flags and
		/// mEquipedCharType unchanged.
		/// </summary>
		public bool EquipItem( int type )
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type != mItemInfo[i].mType )
					continue;

                for (int k = 0; k < mItemInfo.Count; k++)
                    mItemInfo[k].mEquiped = false;
				    
				mItemInfo[i].mEquiped = true;
				mEquipedCharType = mItemInfo[i].mType;
			    return true;
			}
			return false;
		}
		
		public bool GetEquipItem(int type)
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type == mItemInfo[i].mType )
				{
					return mItemInfo[i].mEquiped;
				}
			}
			return false;
		}
		
		public int GetEquipedItem()
		{
			return mEquipedCharType;
		}

		/// <summary>
		/// Works as a toggle: a type already in the list is removed, and any other type is
		/// appended.
		/// </summary>
		public void SetPreference( int charType )
		{
			for( int i = 0; i < mPreference.Count; ++i )
			{
				if( charType == mPreference[i] )
				{
					mPreference.RemoveAt( i );
					return;
				}
			}
			mPreference.Add( charType );
		}

		public bool IsPreference( int charType )
		{
			for( int i = 0; i < mPreference.Count; ++i )
			{
				if( charType == mPreference[i] )
					return true;
			}
			return false;

		}

		/// <summary>
		/// Random.Range with int bounds excludes the maximum, so the index lies in [0, Count). With
		/// an empty list Range(0, 0) returns 0, the bounds check fails, and the result is 0.
		/// </summary>
		public int GetPreferenceRandom()
		{
			int index = UnityEngine.Random.Range (0, mPreference.Count);
			return (0 <= index && index < mPreference.Count)? mPreference[index] : 0;
		}

		public bool GetEquipedCharInfo( InvenItemInfo info)
		{
			return GetInfo( mEquipedCharType, info );
		}

		/// <summary>
		/// Copies the matching entry into the caller's info object through SetInfo, so info must
		/// already exist. On false, info is left as it was.
		/// </summary>
		public bool GetInfo( int type, InvenItemInfo info)
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type == mItemInfo[i].mType )
				{
					info.SetInfo( mItemInfo[i] );
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Overwrites both bonus fields on the first matching entry only. A type that isn't held is
		/// ignored without notice.
		/// </summary>
		public void UpdateBonusAbility( int charType, int bonusAbilityType, int bonusAbilityValue)
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( charType == mItemInfo[i].mType )
				{
					mItemInfo[i].mBonusAbilityType = bonusAbilityType;
					mItemInfo[i].mBonusAbilityValue = bonusAbilityValue;
					break;
				}
			}
		}

		/// <summary>
		/// Bonus values are plain integers, not encoded like counts, so they are added directly.
		/// </summary>
		public void AddBonusAbilityValue( int charType, int addBonusAbilityValue)
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( charType == mItemInfo[i].mType )
				{
					mItemInfo[i].mBonusAbilityValue = mItemInfo[i].mBonusAbilityValue + addBonusAbilityValue;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Friend items can fill several equip slots at once. A slot value of 0 means the slot is
	/// empty, and slot changes are mirrored to PlayerPrefs.
	/// </summary>
	[System.Serializable]
	public struct FriendInventory
	{
        List<InvenItemInfo>  mItemInfo;
        /// <summary>
        /// Indexed by EFriendEquip. Each element holds an item type, or 0 when the slot is empty.
        /// </summary>
        public int[] mEquipedFriendType;


		public void Init()
		{
			mItemInfo = new List<InvenItemInfo>();

			// The array length comes from the eFE_Max enum value, so adding enum members adds
			// slots.
			mEquipedFriendType = new int[(int)EFriendEquip.eFE_Max];
		}

        public bool GetInfo(int type, InvenItemInfo info)
        {
            for (int i = 0; i < mItemInfo.Count; i++)
            {
                if (type == mItemInfo[i].mType)
                {
                    info.SetInfo(mItemInfo[i]);
                    return true;
                }
            }
            return false;
        }

        public bool SetItem(int type, int cnt)
        {
            for (int i = 0; i < mItemInfo.Count; i++)
            {
                if (type == mItemInfo[i].mType)
                {
                    mItemInfo[i].mCnt = Define.EncryptInt(cnt);
                    return true;
                }
            }
            return false;
        }


		public void AddItem( int type, int cnt, int bonusAbilityType, int bonusAbilityValue )
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type == mItemInfo[i].mType )
				{
					int add_cnt = Define.DecryptInt(mItemInfo[i].mCnt);
					add_cnt += cnt;
					mItemInfo[i].mCnt = Define.EncryptInt(add_cnt);
					return;
				}
			}
            InvenItemInfo info = new InvenItemInfo(type, Define.EncryptInt(cnt), false, bonusAbilityType, bonusAbilityValue);
            mItemInfo.Add(info);
		}
		
		public int GetItemCnt( int type )
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type == mItemInfo[i].mType )
				{
					return Define.DecryptInt(mItemInfo[i].mCnt);
				}
			}
			return 0;
		}



		/// <summary>
		/// Equips type into slot index in three steps: free the target slot, drop the same type
		/// from any other slot, then fill the target. If type is already in that slot, it returns
		/// false without changes. If type isn't held, the first two steps have still run, so the
		/// slot can end empty.
		/// </summary>
		public bool EquipItem( int index, int type )
		{
		    if (type == mEquipedFriendType[index])
		        return false;

		    // Clears the equipped flag on the item leaving this slot. Without this step it would
		    // stay marked as equipped after being replaced.
		    if (mEquipedFriendType[index] != 0)
		    {
		        for (int i = 0; i < mItemInfo.Count; i++)
		        {
		            if (mEquipedFriendType[index] == mItemInfo[i].mType)
		            {
		                mItemInfo[i].mEquiped = false;
                        mEquipedFriendType[index] = 0;
		                break;
		            }
		        }
		    }

		    // Stops one type from sitting in two slots. Only the slot and its saved key are
		    // cleared here, because the item's flag is set to true again below.
		    for (int j = 0; j < mEquipedFriendType.Length; j++ )
		    {
		        if( type == mEquipedFriendType[j])
		        {
                    mEquipedFriendType[j] = 0;
                    // The first slot maps to one PlayerPrefs key, and any other index maps to the
                    // second key.
                    PlayerPrefs.SetInt((j == (int)EFriendEquip.eFE_1st)? "EquipedFriendType01" : "EquipedFriendType02", 0);
		            break;
		        }
		    }
		    
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type != mItemInfo[i].mType )
					continue;
				    
				mItemInfo[i].mEquiped = true;
				mEquipedFriendType[index] = mItemInfo[i].mType;

                // Saves the new slot content under the key for this index, matching the rule used
                // above.
                if( index == (int)EFriendEquip.eFE_1st )
                    PlayerPrefs.SetInt("EquipedFriendType01", mItemInfo[i].mType);
                else
                    PlayerPrefs.SetInt("EquipedFriendType02", mItemInfo[i].mType);
			    return true;
			}
			return false;
		}

        /// <summary>
        /// Returns false at once when both slots are empty. For a held type, a match in the first
        /// slot clears that slot, and any other match clears the second slot and its key.
        /// </summary>
        public bool UnequipItem(int type)
        {
            if (mEquipedFriendType[(int)EFriendEquip.eFE_1st] == 0 && mEquipedFriendType[(int)EFriendEquip.eFE_2nd] == 0)
                return false;

		    for (int i = 0; i < mItemInfo.Count; i ++ )
		    {
		        if( type != mItemInfo[i].mType )
		            continue;
		            
		        mItemInfo[i].mEquiped = false;

                if( mItemInfo[i].mType == mEquipedFriendType[(int)EFriendEquip.eFE_1st] )
                {
                    mEquipedFriendType[(int)EFriendEquip.eFE_1st] = 0;
                    PlayerPrefs.SetInt("EquipedFriendType01", 0);
                }
                else
                {
                    mEquipedFriendType[(int)EFriendEquip.eFE_2nd] = 0;
                    PlayerPrefs.SetInt("EquipedFriendType02", 0);
                }
                return true;
		    }
		    return false;
        }

        public bool GetEquipItem(int type)
        {
            for (int i = 0; i < mItemInfo.Count; i++)
            {
                if (type == mItemInfo[i].mType)
                {
                    return mItemInfo[i].mEquiped;
                }
            }
            return false;
        }

		/// <summary>
		/// Returns 0 when the slot array is empty. Otherwise slotNum must be a valid index or the
		/// access throws.
		/// </summary>
		public int GetSlotType( int slotNum )
		{
            return (mEquipedFriendType.Length > 0)? ((mEquipedFriendType[slotNum] == null)? 0 : mEquipedFriendType[slotNum]) : 0;
		}

		/// <summary>
		/// Returns 0 before Init has created the array, so callers can use it as a safe loop bound.
		/// </summary>
		public int GetMaxSlot()
		{
			return (null == mEquipedFriendType)? 0 : mEquipedFriendType.Length;
		}

		public void UpdateBonusAbility( int friendType, int bonusAbilityType, int bonusAbilityValue)
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( friendType == mItemInfo[i].mType )
				{
					mItemInfo[i].mBonusAbilityType = bonusAbilityType;
					mItemInfo[i].mBonusAbilityValue = bonusAbilityValue;
					break;
				}
			}
		}

		public void AddBonusAbilityValue( int friendType, int addBonusAbilityValue)
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( friendType == mItemInfo[i].mType )
				{
					mItemInfo[i].mBonusAbilityValue = mItemInfo[i].mBonusAbilityValue + addBonusAbilityValue;
					break;
				}
			}
		}
	}

	/// <summary>
	/// A plain counted inventory with no equip state or bonus values. Counts are encoded the same
	/// way as in the other inventories.
	/// </summary>
	[System.Serializable]
	public struct ItemInventory
	{
        List<InvenItemInfo> mItemInfo;


		public void Init()
		{
			mItemInfo = new List<InvenItemInfo>();
		}


		public bool SetItem( int type, int cnt)
		{
		    for (int i = 0; i < mItemInfo.Count; i++)
		    {
		        if( type == mItemInfo[i].mType )
		        {
		            mItemInfo[i].mCnt = Define.EncryptInt(cnt);
		            return true;
		        }
		    }
		    return false;
		}

		public void AddItem( int type, int cnt)
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type == mItemInfo[i].mType )
				{
					int add_cnt = Define.DecryptInt(mItemInfo[i].mCnt);
					add_cnt += cnt;
					mItemInfo[i].mCnt = Define.EncryptInt(add_cnt);
					return;
				}
			}
            // New entries start unequipped and use the constructor overload without bonus
            // arguments.
            InvenItemInfo info = new InvenItemInfo(type, Define.EncryptInt(cnt), false);
            mItemInfo.Add(info);
		}
		
		public int GetItemCnt( int type )
		{
			for (int i = 0; i < mItemInfo.Count; i++)
			{
				if( type == mItemInfo[i].mType )
				{
					return Define.DecryptInt(mItemInfo[i].mCnt);
				}
			}
			return 0;
		}
	}
	
	/// <summary>
	/// Init sets defaults: music and effects on, direction key on, HUD on both hands, and
	/// sensitivity 5.
	/// </summary>
	[System.Serializable]
	public struct GameOptionInfo
	{
		public bool mBackMusic;
		public bool mEffectSound;
		public bool mDirectionKey;
		public EOptionHUDPosition mHUDType;
        public int mSensitivity;
		
		public void Init()
		{
		  mBackMusic = true;
		  mEffectSound = true;
		  mDirectionKey = true;
		  mHUDType = EOptionHUDPosition.eOHP_BothHands;
          mSensitivity = 5;
		}
	}

    /// <summary>
    /// A rank entry copied from server or friend data. The constructor sets every field except
    /// mRank, which keeps its default of 0.
    /// </summary>
    [System.Serializable]
    public class RankInfo
    {
        public int mRank;
        public long mUserID;
        public int mCharType;
        public int mLevel;
        public int mBestRecord;
        public long mPlatformUserID;
        public string mNickname;
        public string mProfileImageUrl;
        public string mFriendNickname;
        public bool mMsgBlocked;

        public RankInfo()
        {
            mUserID = 0;
            mCharType = 0;
            mLevel = 0;
            mBestRecord = 0;
            mPlatformUserID = 0;
            mNickname = "unknown";
            mProfileImageUrl = string.Empty;
            mFriendNickname = string.Empty;
            mMsgBlocked = false;
        }

        /// <summary>
        /// Copies every field except mRank, so the target keeps its own rank. String fields share
        /// references with the source.
        /// </summary>
        public virtual void SetInfo(RankInfo info)
        {
            mUserID = info.mUserID;
            mCharType = info.mCharType;
            mLevel = info.mLevel;
            mBestRecord = info.mBestRecord;
            mPlatformUserID = info.mPlatformUserID;
            mNickname = info.mNickname;
            mProfileImageUrl = info.mProfileImageUrl;
            mFriendNickname = info.mFriendNickname;
            mMsgBlocked = info.mMsgBlocked;
        }
    }

    [System.Serializable]
    public class GameTipInfo
    {
        public string mAtlasName;
        public string mSpriteName;
        public string mTipMsg;

        public GameTipInfo()
        {
            mAtlasName = "Atlas_IconImg1";
            mSpriteName = "CoinBackImg";
            mTipMsg = "unknown";
        }
    }

    [System.Serializable]
    public class KakaoFriendInfo
    {
        public long user_id;
        public string nickname;
        public string profile_image_url;
        public string friend_nickname;
        public bool message_blocked;

        public KakaoFriendInfo()
        {
            user_id = 0;
            nickname = "unknown";
            profile_image_url = string.Empty;
            friend_nickname = string.Empty;
            message_blocked = false;
        }
    }

    [System.Serializable]
    public class MsgInfo
    {
        public long mID;
        public long mSendUserID;
        public long mSendPlatformUserID;
        public int mRegTime;
        public short mMsgType;  // 종류

        public MsgInfo()
        {
            mID = 0;
            mSendUserID = 0;
            mSendPlatformUserID = 0;
            mRegTime = 0;
            mMsgType = 0;
        }
    }


    /// <summary>
    /// new DateTime() equals DateTime.MinValue, which marks an entry with no recorded time.
    /// </summary>
    [System.Serializable]
    public class MsgLogInfo
    {
        public long mRecvUserID;
        public System.DateTime mRegTime;

        public MsgLogInfo()
        {
            mRecvUserID = 0;
            mRegTime = new System.DateTime();
        }
    }

    [System.Serializable]
    public class BonusAbilityInfo
    {
        public int mGroup;      // Char == 1, Friend == 2,
        public int mType;       // Point, Time, MaxSlot 등등..
        public int mValue;


        public BonusAbilityInfo()
        {
            mGroup = 0;
            mType = 0;
            mValue = 0;
        }


        public virtual void SetInfo(BonusAbilityInfo info)
        {
            mGroup = info.mGroup;
            mType = info.mType;
            mValue = info.mValue;
        }
    }



    /// <summary>
    /// The constructor leaves mPlatformUserID at its default of 0. mProfileTex starts null until a
    /// texture is assigned.
    /// </summary>
    [System.Serializable]
    public class VersusFriendInfo
    {
        public long mUserID;       
        public long mPlatformUserID;
        public string mProfileImageUrl;
        public Texture2D mProfileTex;
        public string mNickname;
        public int mBestRecord;


        public VersusFriendInfo()
        {
            mUserID = 0;
            mProfileImageUrl = string.Empty;
            mProfileTex = null;
            mNickname = string.Empty;
            mBestRecord = 0;
        }
       
        
    }

    [System.Serializable]
    public class EventAwardInfo
    {
        public int mRate;         // 확률
        public int mType;         // 보상 종류
        public int mParam01;    // 보상 아이템
        public int mParam02;    // 보상 수

        public EventAwardInfo()
        {
            mRate = 0;
            mType = 0;
            mParam01 = 0;
            mParam02 = 0;
        }
    }

    [System.Serializable]
    public class RewardInfo
    {
        public int mType;
        public int mParam01;
        public int mParam02;
        public string mMsg;

        public RewardInfo()
        {
            mType = 0;
            mParam01 = 0;
            mParam02 = 0;
            mMsg = string.Empty;
        }
    }

    [System.Serializable]
    public class AttendanceAwardInfo
    {
        public byte mSeq;
        public int mCash;
        public int mMoney;
        public int mItemType;

        public AttendanceAwardInfo()
        {
            mSeq = 0;
            mCash = 0;
            mMoney = 0;
            mItemType = 0;
        }


        public virtual void SetInfo(AttendanceAwardInfo info)
        {
            mSeq = info.mSeq;
            mCash = info.mCash;
            mMoney = info.mMoney;
            mItemType = info.mItemType;
        }
    }

    [System.Serializable]
    public class PlayerLevelInfo
    {
        public int mLevel;
        public int mExp;        // 레벨업 경험치
        public int mAwardCash;
        public int mAwardMoney;
        public int mAwardRecordBonus;      // 기록 보너스

        public PlayerLevelInfo()
        {
            mLevel = 0;
            mExp = 0;
            mAwardCash = 0;
            mAwardMoney = 0;
            mAwardRecordBonus = 0;
        }

        public virtual void SetInfo(PlayerLevelInfo info)
        {
            mLevel = info.mLevel;
            mExp = info.mExp;
            mAwardCash = info.mAwardCash;
            mAwardMoney = info.mAwardMoney;
            mAwardRecordBonus = info.mAwardRecordBonus;
        }

    }

    /// <summary>
    /// The constructor calls the virtual Reset, so an override of Reset also runs during
    /// construction.
    /// </summary>
    [System.Serializable]
    public class BonusInfo
    {
        public float mRecordUp;         // 기록 상승
        public float mExpUp;            // 경험치 상승

        public BonusInfo()
        {
            Reset();
        }

        public virtual void Reset()
        {
            mRecordUp = 0;
            mExpUp = 0;
        }
    }

    [System.Serializable]
    public class MissionCondition
    {
        public short mType;
        public int mValue;

        public MissionCondition()
        {
            mType = 0;
            mValue = 0;
        }
    }

    [System.Serializable]
    public class MissionAward
    {
        public short mType;
        public int mValue;

        public MissionAward()
        {
            mType = 0;
            mValue = 0;
        }
    }

    /// <summary>
    /// A mission definition: its condition and a fixed number of award slots. The award array is
    /// sized by Define.MAX_MISSION_AWARD_CNT.
    /// </summary>
    [System.Serializable]
    public class MissionInfo
    {
        public int mID;           public byte mType;      // 타입별로 mID 구분
        public string mTitle;      public string mDesc;
        public string mDescUrl;
        public System.DateTime mEndTime;
        public MissionCondition mCondition;
        public MissionAward[] mAward;

        public MissionInfo()
        {
            mID = 0;                mType = (byte)EMissionType.eMT_None;
            mTitle = string.Empty;            mDesc = string.Empty;
            mDescUrl = string.Empty;
            mEndTime = new System.DateTime();
            mCondition = new MissionCondition();

            // Each slot gets its own MissionAward object, so no array element is ever null after
            // construction.
            mAward = new MissionAward[Define.MAX_MISSION_AWARD_CNT];
            for (int i = 0; i < mAward.Length; ++i)
                mAward[i] = new MissionAward();
        }

        /// <summary>
        /// mCondition and the award elements are copied as references, so this instance shares
        /// those objects with info. Only mAward.Length elements are copied, so info.mAward must be
        /// at least that long.
        /// </summary>
        public virtual void SetInfo(MissionInfo info)
        {
            mID = info.mID;                         mType = info.mType;
            mTitle = info.mTitle;                   mDesc = info.mDesc;
            mDescUrl = info.mDescUrl;
            mEndTime = info.mEndTime;
            mCondition = info.mCondition;
            for (int i = 0; i < mAward.Length; ++i) mAward[i] = info.mAward[i];
        }

        /// <summary>
        /// A mission counts as completed when the progress value has reached the target. Example: a
        /// target of 10 with progress 10 returns true, and progress 9 returns false.
        /// </summary>
        public virtual bool IsCompleted(ProgressMission progressInfo)
        {
            return (mCondition.mValue <= progressInfo.mValue);
        }
    }

    [System.Serializable]
    public class ProgressMission
    {
        public int mMissionID;
        public int mValue;
        public EMissionProgressState mState;
        public EMissionSyncState mSyncState;
        public System.DateTime mEndTime;


        public ProgressMission()
        {
             mMissionID = 0;
             mValue = 0;
             mState = EMissionProgressState.eMPS_None;
             mSyncState = EMissionSyncState.eMSS_None;
             mEndTime = new System.DateTime();
        }



        public virtual void SetInfo(ProgressMission info)
        {
            mMissionID = info.mMissionID;
            mValue = info.mValue;
            mState = info.mState;
            mSyncState = info.mSyncState;
            mEndTime = info.mEndTime;
        }
    }

    [System.Serializable]
    public class SWeekRecordInfo
    {
        public short mRank;
        public long mPlatformUserID;
        public long mUserID;
        public int mCharType;
        public short mLevel;
        public int mBestRecord;

        public SWeekRecordInfo()
        {
            mRank = 0;
            mPlatformUserID = 0;
            mUserID = 0;
            mCharType = 0;
            mLevel = 0;
            mBestRecord = 0;
        }
    }
    
    /// <summary>
    /// OnDefaultOk does nothing and is passed as a popup button callback where a button needs no
    /// action.
    /// </summary>
    public static class PopupDlg
    {
        public static void OnDefaultOk(){}
    }




  
    /// <summary>
    /// A class rather than a struct, so IsUpdateTime can write the new timestamp back into the
    /// caller's object.
    /// </summary>
    [System.Serializable]
    public class LocalTime
    {
        public float value;
    }
    
    
    /// <summary>
    /// All constants are public static and not readonly, so any code can change them at runtime.
    /// </summary>
    [System.Serializable]
    public class Define : MonoBehaviour
    {
    
    	public static int          ITEM_CATEGORY_MASK     = -65536;

        public static int          MAX_WEAPON_LEVEL       = 25;
        public static int          MAX_FRIEND_LEVEL        = 10;                    // 친구 아이템 레벨
    	public static int          COIN_REFRESH_TIME_SECOND            = 900/*15 * 60*/;        // 한 코인 충전 시간 : 15분
    	public static int          MAX_DEFAULT_COIN                    = 5;
    	public static int          USE_COIN_BY_GAME                    = 1;
        public static int          KAKAO_REFRESH_TIME_SECOND           = 120;                // 카카오 처리 시간 정리 : 2분

        public static int          RANK_REFRESH_TIME_SECOND            = 30;                     // 30초 동안은 기존 정보 사용
        public static int          RANK_DISPLAY_CNT                    = 10;

        public static int          EQUIP_UPDATE_TIME_SECOND            = 2;                            // 2초에 한번씩만 업데이트
    
        public static int          INVITE_FRIEND_REFRESH_TIME_SECOND   = 30;                     // 30초 동안은 기존 정보 사용
        public static int          INVITE_FRIEND_DISPLAY_CNT           = 10;
        public static int          INVITE_MESSAGE_DELAY_TIME_SECOND    = 60 * 60;    // 1시간 간격으로 호출

	    public static int          MSG_DEPO_REFRESH_TIME_SECOND        = 30;                     // 쪽지 체크 주기

        public static int          MAX_EVENT_EXP = 100;

        public static int PRICE_CHAR_BONUSABILITY_UP_MONEY     = 10;                 
        public static int PRICE_CHAR_BONUSABILITY_UP_CASH      = 2;                 
        public static int PRICE_FRIEND_BONUSABILITY_UP_MONEY   = 2000;             
        public static int PRICE_FRIEND_BONUSABILITY_UP_CASH    = 2;               
        public static int MAX_FRIEND_BONUSABILITY_LEVEL        = 10;


        public static int MAX_TICKET_EXP = 100;
        public static int MAX_ATTENDANCE_CNT = 7; //출석 최대 횟수

        /// <summary>
        /// Sets the length of every MissionInfo.mAward array created after it is read.
        /// </summary>
        public static int MAX_MISSION_AWARD_CNT = 3;

        public static int REVIEW_PLAY_CNT = 5;           // 앱스토어 리뷰 권고창 5회 플레이후
        
        /// <summary>
        /// Returns true and stamps the current Time.time only when strictly more than the interval
        /// has passed since the last stamp. Example: with a stamp of 10 and an interval of 2, a
        /// Time.time of 12.5 returns true and stores 12.5, while exactly 12.0 returns false.
        /// </summary>
        public static bool IsUpdateTime(float intervalTimeSecond, LocalTime localTime)
        {
            if( intervalTimeSecond < (Time.time - localTime.value ))
            {
                localTime.value = Time.time;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the seconds to the Unix epoch and converts to local time. ToLocalTime treats an
        /// Unspecified DateTime as UTC, so 86400 gives the epoch plus one day, shown in the
        /// device's time zone.
        /// </summary>
        public static System.DateTime UnixTimeStampToDateTime(System.Double unixTimeStamp)
        {
            System.DateTime dtDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
            return dtDateTime;
        } 

        /// <summary>
        /// XOR with the same constant is its own inverse, so DecryptInt(EncryptInt(x)) == x for
        /// every int. The two methods can be used in either order.
        /// </summary>
        public static int EncryptInt(int _value)
        {
            return _value ^ 0x1F2F;
        }

        public static int DecryptInt(int _value)
        {
            return _value ^ 0x1F2F;
        }

        /// <summary>
        /// The value is scaled by 1000 and cut to an int before the XOR, so only thousandths reach
        /// the mask. Example: 1.2345 becomes 1234 before masking, and the result is scaled back
        /// down by 1000.
        /// </summary>
        public static float EncryptFloat(float _value)
        {
            int iValue = (int)(_value * 1000);
            _value = (float)(iValue ^ 0x1F2F);
            _value /= 1000f;
            return _value;
        }

        public static float DecryptFloat(float _value)
        {
            int iValue = (int)(_value * 1000);
            _value = (float)(iValue ^ 0x1F2F);
            _value /= 1000f;
            return _value;
        }

        /// <summary>
        /// Forwards the message to Unity's Debug.Log.
        /// </summary>
        public static void LOG(string msg)
        {
            Debug.Log(msg);
        }


    }
