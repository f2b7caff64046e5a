/*
 * Turns a finished run's result into updated player totals and queues the popups that announce it.
 * ProcessGameResult decrypts the recent result, applies bonus rates and copies the values into the
 * update record. In normal mode it then checks best record, rank and level; in versus mode it
 * records the winner instead. ApplyUserInfo folds the update record into the user's totals before
 * missions are updated and the result is saved. The static flags set during that pass are used up
 * one per call by Update, so Reset must run before each pass to drop stale popups.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class GameResultManager : MonoBehaviour
{
	/// <summary>
	/// Clears every popup flag and the rank found last time; rankDownPlayerIndex is left as it was.
	/// </summary>
	public static void Reset ()
	{
		bResultComplted = false;
		bReview = false;
		bVersusMode = false;
		bBestRecord = false;
		bRankUp = false;
		bLevelUp = false;
		playerRank = 0;
		bMission = false;
	}

	public static void ProcessGameResult ()
	{
		// Reset comes first so that a versus or tutorial run cannot reopen popups queued by an
		// earlier normal run.
		Reset();
		
		// The recent result is decrypted before anything reads it; ApplyItemEffect right after
		// rewrites its record and exp in place.
		MyInfo.gRecentGameResultInfo.Decrypt();
		
		ApplyItemEffect();

		// Seeds the update record from the stored profile, so the comparisons below start from the
		// player's current bests.
		MyInfo.gUpdateGameResultInfo.mCharType	        = MyInfo.gCharInventory.GetEquipedItem();
		MyInfo.gUpdateGameResultInfo.mLevel             = (short)MyInfo.gUserInfo.GetLevel();
		MyInfo.gUpdateGameResultInfo.mBestRecord        = MyInfo.gUserInfo.GetBestRecord();
		MyInfo.gUpdateGameResultInfo.mBestDistance      = MyInfo.gUserInfo.GetBestDistance();
		MyInfo.gUpdateGameResultInfo.mWeekBestRecord    = MyInfo.gUserInfo.GetWeekBestRecord();
		MyInfo.gUpdateGameResultInfo.mBeforeBestRecord  = MyInfo.gUserInfo.GetBeforeBestRecord();

		// Best distance is raised in every mode, while best record is touched only in normal mode.
		if (MyInfo.gUpdateGameResultInfo.mBestDistance < MyInfo.gRecentGameResultInfo.mDistance)
		{
			MyInfo.gUpdateGameResultInfo.mBestDistance = MyInfo.gRecentGameResultInfo.mDistance;
		}
		
		MyInfo.gUpdateGameResultInfo.mPlayTime           = MyInfo.gRecentGameResultInfo.mPlayTime;
		MyInfo.gUpdateGameResultInfo.mPlayCnt            = MyInfo.gRecentGameResultInfo.mPlayCnt;
		MyInfo.gUpdateGameResultInfo.mDistance           = MyInfo.gRecentGameResultInfo.mDistance;
		MyInfo.gUpdateGameResultInfo.mScore              = MyInfo.gRecentGameResultInfo.mScore;

		MyInfo.gUpdateGameResultInfo.mEnlistedCardKill   = MyInfo.gRecentGameResultInfo.mEnlistedCardKill;
		MyInfo.gUpdateGameResultInfo.mDeathCardKill      = MyInfo.gRecentGameResultInfo.mDeathCardKill;
		MyInfo.gUpdateGameResultInfo.mFrogKill           = MyInfo.gRecentGameResultInfo.mFrogKill;
		MyInfo.gUpdateGameResultInfo.mDishKill           = MyInfo.gRecentGameResultInfo.mDishKill;
		MyInfo.gUpdateGameResultInfo.mEggKill            = MyInfo.gRecentGameResultInfo.mEggKill;
		MyInfo.gUpdateGameResultInfo.mJokerKill          = MyInfo.gRecentGameResultInfo.mJokerKill;
		MyInfo.gUpdateGameResultInfo.mBossQueenSuccess   = MyInfo.gRecentGameResultInfo.mBossQueenSuccess;
		MyInfo.gUpdateGameResultInfo.mBossQueenFailure   = MyInfo.gRecentGameResultInfo.mBossQueenFailure;
		MyInfo.gUpdateGameResultInfo.mBossRabbitSuccess  = MyInfo.gRecentGameResultInfo.mBossRabbitSuccess;
		MyInfo.gUpdateGameResultInfo.mBossRabbitFailure  = MyInfo.gRecentGameResultInfo.mBossRabbitFailure;
		MyInfo.gUpdateGameResultInfo.mBossKingSuccess    = MyInfo.gRecentGameResultInfo.mBossKingSuccess;
		MyInfo.gUpdateGameResultInfo.mBossKingFailure    = MyInfo.gRecentGameResultInfo.mBossKingFailure;
		MyInfo.gUpdateGameResultInfo.mBossBugSuccess     = MyInfo.gRecentGameResultInfo.mBossBugSuccess;
		MyInfo.gUpdateGameResultInfo.mBossBugFailure     = MyInfo.gRecentGameResultInfo.mBossBugFailure;
		MyInfo.gUpdateGameResultInfo.mObstacleAttackCnt  = MyInfo.gRecentGameResultInfo.mObstacleAttackCnt;
		MyInfo.gUpdateGameResultInfo.mObstacleKill       = MyInfo.gRecentGameResultInfo.mObstacleKill;
		MyInfo.gUpdateGameResultInfo.mEventCoinSeekerCnt = MyInfo.gRecentGameResultInfo.mEventCoinSeekerCnt;
		MyInfo.gUpdateGameResultInfo.mEventBoxCnt        = MyInfo.gRecentGameResultInfo.mEventBoxCnt;
		
		MyInfo.gUpdateGameResultInfo.mMoney              = MyInfo.gRecentGameResultInfo.mMoney;
		MyInfo.gUpdateGameResultInfo.mCristal            = MyInfo.gRecentGameResultInfo.mCristal;
		
		if (eGameMode.eGM_Normal == MyInfo.gGameMode)
		{
			MyInfo.gUpdateGameResultInfo.mExp = MyInfo.gRecentGameResultInfo.mExp;
			// mRecentRecord must be set before CheckRank, which compares it against the
			// leaderboard.
			MyInfo.gUpdateGameResultInfo.mRecentRecord = MyInfo.gRecentGameResultInfo.mRecord;
			
			// Only a strictly greater record counts, so equalling the best keeps bBestRecord
			// false. Example: best 1200 and new 1500 give before-best 1200 and best 1500.
			if (MyInfo.gUpdateGameResultInfo.mBestRecord < MyInfo.gUpdateGameResultInfo.mRecentRecord)
			{
				MyInfo.gUpdateGameResultInfo.mBeforeBestRecord = MyInfo.gUpdateGameResultInfo.mBestRecord;
				MyInfo.gUpdateGameResultInfo.mBestRecord = MyInfo.gRecentGameResultInfo.mRecord;
				bBestRecord = true;
			}
			else
			{
				bBestRecord = false;
			}

			if (MyInfo.gUpdateGameResultInfo.mWeekBestRecord < MyInfo.gRecentGameResultInfo.mRecord)
			{
				MyInfo.gUpdateGameResultInfo.mWeekBestRecord = MyInfo.gRecentGameResultInfo.mRecord;
			}
			
			if (bBestRecord)
			{
				// Counts one new best for this game; ApplyUserInfo adds it to the user's running
				// count.
				MyInfo.gUpdateGameResultInfo.mBestRecordCnt = 1;
			}

			CheckRank();

			// playerRank stays 0 unless CheckRank found an overtaken entry, so the first-place
			// count is set only when the entry passed had rank 1.
			if (1 == playerRank)
			{
				MyInfo.gUpdateGameResultInfo.mFirstRecordCnt = 1;
			}
			
			// Runs after mExp is set because it compares the user's stored exp plus this game's
			// exp with the level threshold. It may also raise mLevel, mCash and mMoney before
			// ApplyUserInfo reads them.
			CheckPlayerLevel();
		}
		else if (eGameMode.eGM_Versus == MyInfo.gGameMode)
		{
			bVersusMode = true;
			
			// Versus games give no exp. The recent record is reloaded from the profile, so
			// ApplyUserInfo writes back the value it already had.
			MyInfo.gUpdateGameResultInfo.mExp = 0;
			MyInfo.gUpdateGameResultInfo.mRecentRecord = MyInfo.gUserInfo.GetRecentRecord();
			
			// A friend win count of at least 1 marks the player as winner; otherwise the friend is
			// stored as winner.
			if (1 <= MyInfo.gRecentGameResultInfo.mFriendWinCnt)
			{
				MyInfo.gVersusWinUserID = (int)MyInfo.gUserInfo.mUserID;
				MyInfo.gVersusLoseUserID = (int)MyInfo.gVersusFriendInfo.mUserID;
			}
			else
			{
				MyInfo.gVersusWinUserID = (int)MyInfo.gVersusFriendInfo.mUserID;
				MyInfo.gVersusLoseUserID = (int)MyInfo.gUserInfo.mUserID;
			}
			
			MyInfo.gUpdateGameResultInfo.mVersusFriendCnt = 1;
			MyInfo.gUpdateGameResultInfo.mFriendWinCnt = MyInfo.gRecentGameResultInfo.mFriendWinCnt;
		}

		// The effect sound plays only when no best-record popup is queued. Play(10) restarts the
		// source's own clip after a delay of 10 audio samples.
		if (!bBestRecord && MyInfo.gGameOptionInfo.mBackMusic)
		{
			audioSource.Stop();
			audioSource.PlayOneShot(effectSound);
			audioSource.Play(10);
		}
		
		// Must follow the mode branch, since it reads the mLevel, mExp, mCash and mMoney values
		// that CheckPlayerLevel can change.
		ApplyUserInfo();
		
		// Marks the flags above as ready for Update to turn into popups.
		bResultComplted = true;
		
		ScriptInfo.gMissionMgr.UpdateMission();
		ScriptInfo.gMissionMgr.Syncronization();
		
		SaveGameResult();
		
		// The mode returns to normal after saving, so the next run starts in normal mode unless
		// something sets it again.
		MyInfo.gGameMode = eGameMode.eGM_Normal;

		// mTotalPlayCnt already includes this game here, because ApplyUserInfo ran above.
		if (!MyInfo.gUserInfo.mReview && Define.REVIEW_PLAY_CNT <= MyInfo.gUserInfo.mTotalPlayCnt)
		{
			bReview = true;
		}
	}

	/// <summary>
	/// Tutorial runs skip all record, rank and level work and only mark completion, update missions
	/// and save. No popup flag is set, so Update opens nothing.
	/// </summary>
	public static void ProcessGameResultTutorial ()
	{
		Reset();
		
		bResultComplted = true;
		
		ScriptInfo.gMissionMgr.UpdateMission();
		ScriptInfo.gMissionMgr.Syncronization();
		
		SaveGameResult();
		
		MyInfo.gGameMode = eGameMode.eGM_Normal;
	}

	/// <summary>
	/// Adds per-game counts to the user's totals and overwrites level and records with the update
	/// record's values. mTotalScore grows by mRecentRecord, not by mScore.
	/// </summary>
	public static void ApplyUserInfo ()
	{
		MyInfo.gUserInfo.AddCash(MyInfo.gUpdateGameResultInfo.mCash);
		MyInfo.gUserInfo.AddCoin(MyInfo.gUpdateGameResultInfo.mCoin);
		MyInfo.gUserInfo.SetLevel(MyInfo.gUpdateGameResultInfo.mLevel);
		// Exp is added, not replaced. After a level-up, CheckPlayerLevel has reduced mExp so that
		// this sum lands exactly on the level threshold.
		MyInfo.gUserInfo.mExp = MyInfo.gUserInfo.mExp + MyInfo.gUpdateGameResultInfo.mExp;
		MyInfo.gUserInfo.SetRecentRecord(MyInfo.gUpdateGameResultInfo.mRecentRecord);
		MyInfo.gUserInfo.SetBeforeBestRecord(MyInfo.gUpdateGameResultInfo.mBeforeBestRecord);
		MyInfo.gUserInfo.SetBestRecord(MyInfo.gUpdateGameResultInfo.mBestRecord);
		MyInfo.gUserInfo.SetBestDistance(MyInfo.gUpdateGameResultInfo.mBestDistance);
		MyInfo.gUserInfo.SetWeekBestRecord(MyInfo.gUpdateGameResultInfo.mWeekBestRecord);
		MyInfo.gUserInfo.mTotalPlayTime = MyInfo.gUserInfo.mTotalPlayTime + MyInfo.gUpdateGameResultInfo.mPlayTime;
		MyInfo.gUserInfo.mTotalPlayCnt = MyInfo.gUserInfo.mTotalPlayCnt + MyInfo.gUpdateGameResultInfo.mPlayCnt;
		MyInfo.gUserInfo.mBestRecordCnt = MyInfo.gUserInfo.mBestRecordCnt + MyInfo.gUpdateGameResultInfo.mBestRecordCnt;
		MyInfo.gUserInfo.mFirstRecordCnt = MyInfo.gUserInfo.mFirstRecordCnt + MyInfo.gUpdateGameResultInfo.mFirstRecordCnt;
		MyInfo.gUserInfo.mTotalDistance = MyInfo.gUserInfo.mTotalDistance + MyInfo.gUpdateGameResultInfo.mDistance;
		MyInfo.gUserInfo.mTotalScore = MyInfo.gUserInfo.mTotalScore + MyInfo.gUpdateGameResultInfo.mRecentRecord;
		MyInfo.gUserInfo.mEnlistedCardKill = MyInfo.gUserInfo.mEnlistedCardKill + MyInfo.gUpdateGameResultInfo.mEnlistedCardKill;
		MyInfo.gUserInfo.mDeathCardKill = MyInfo.gUserInfo.mDeathCardKill + MyInfo.gUpdateGameResultInfo.mDeathCardKill;
		MyInfo.gUserInfo.mFrogKill = MyInfo.gUserInfo.mFrogKill + MyInfo.gUpdateGameResultInfo.mFrogKill;
		MyInfo.gUserInfo.mDishKill = MyInfo.gUserInfo.mDishKill + MyInfo.gUpdateGameResultInfo.mDishKill;
		MyInfo.gUserInfo.mEggKill = MyInfo.gUserInfo.mEggKill + MyInfo.gUpdateGameResultInfo.mEggKill;
		MyInfo.gUserInfo.mJokerKill = MyInfo.gUserInfo.mJokerKill + MyInfo.gUpdateGameResultInfo.mJokerKill;
		MyInfo.gUserInfo.mBossQueenSuccess = MyInfo.gUserInfo.mBossQueenSuccess + MyInfo.gUpdateGameResultInfo.mBossQueenSuccess;
		MyInfo.gUserInfo.mBossQueenFailure = MyInfo.gUserInfo.mBossQueenFailure + MyInfo.gUpdateGameResultInfo.mBossQueenFailure;
		MyInfo.gUserInfo.mBossRabbitSuccess = MyInfo.gUserInfo.mBossRabbitSuccess + MyInfo.gUpdateGameResultInfo.mBossRabbitSuccess;
		MyInfo.gUserInfo.mBossRabbitFailure = MyInfo.gUserInfo.mBossRabbitFailure + MyInfo.gUpdateGameResultInfo.mBossRabbitFailure;
		MyInfo.gUserInfo.mBossKingSuccess = MyInfo.gUserInfo.mBossKingSuccess + MyInfo.gUpdateGameResultInfo.mBossKingSuccess;
		MyInfo.gUserInfo.mBossKingFailure = MyInfo.gUserInfo.mBossKingFailure + MyInfo.gUpdateGameResultInfo.mBossKingFailure;
		MyInfo.gUserInfo.mBossBugSuccess = MyInfo.gUserInfo.mBossBugSuccess + MyInfo.gUpdateGameResultInfo.mBossBugSuccess;
		MyInfo.gUserInfo.mBossBugFailure = MyInfo.gUserInfo.mBossBugFailure + MyInfo.gUpdateGameResultInfo.mBossBugFailure;
		MyInfo.gUserInfo.mObstacleAttackCnt = MyInfo.gUserInfo.mObstacleAttackCnt + MyInfo.gUpdateGameResultInfo.mObstacleAttackCnt;
		MyInfo.gUserInfo.mObstacleKill = MyInfo.gUserInfo.mObstacleKill + MyInfo.gUpdateGameResultInfo.mObstacleKill;
		MyInfo.gUserInfo.mEventCoinSeekerCnt = MyInfo.gUserInfo.mEventCoinSeekerCnt + MyInfo.gUpdateGameResultInfo.mEventCoinSeekerCnt;
		MyInfo.gUserInfo.mEventBoxCnt = MyInfo.gUserInfo.mEventBoxCnt + MyInfo.gUpdateGameResultInfo.mEventBoxCnt;
		MyInfo.gUserInfo.mTotalMoney = MyInfo.gUserInfo.mTotalMoney + MyInfo.gUpdateGameResultInfo.mMoney;
		
		// The same money amount goes both into the lifetime total above and into the balance
		// through AddMoney.
		MyInfo.gUserInfo.AddMoney(MyInfo.gUpdateGameResultInfo.mMoney);
		MyInfo.gUserInfo.mTotalCristal = MyInfo.gUserInfo.mTotalCristal + MyInfo.gUpdateGameResultInfo.mCristal;
		
		MyInfo.gUserInfo.mVersusFriendCnt = MyInfo.gUserInfo.mVersusFriendCnt + MyInfo.gUpdateGameResultInfo.mVersusFriendCnt;
		MyInfo.gUserInfo.mFriendWinCnt = MyInfo.gUserInfo.mFriendWinCnt + MyInfo.gUpdateGameResultInfo.mFriendWinCnt;
	}

	/// <summary>
	/// Raises record and exp by bonus percentages, truncating the result. Example: record 1000 with
	/// mRecordUp 20 gives 1000 + 1000 * 0.2 = 1200; exp 55 with mExpUp 10 gives 55 + 5.5 = 60.5,
	/// stored as 60.
	/// </summary>
	public static void ApplyItemEffect ()
	{
		float fRecordUpRate = MyInfo.gBonusInfo.mRecordUp;
		float fRecord = MyInfo.gRecentGameResultInfo.mRecord;
		float fExpUpRate = MyInfo.gBonusInfo.mExpUp;
		
		MyInfo.gRecentGameResultInfo.mRecord = (int)(MyInfo.gRecentGameResultInfo.mRecord + fRecord * (fRecordUpRate / 100.0f));
		
		MyInfo.gRecentGameResultInfo.mExp = (int)(MyInfo.gRecentGameResultInfo.mExp + MyInfo.gRecentGameResultInfo.mExp * (fExpUpRate / 100.0f));
	}

	/// <summary>
	/// Finds whether the new recent record passes anyone listed before the player's own leaderboard
	/// entry. Example: A has 5000 at rank 1, B has 3000 at rank 2, then comes the player. A record
	/// of 4000 fails against A and beats B, so playerRank becomes 2 and rankDownPlayerIndex becomes
	/// 1.
	/// </summary>
	public static void CheckRank ()
	{
		RankInfo myRankInfo = new RankInfo();
		int i = 0;
		
		for (; i < MyInfo.gNetworkRankInfoList.Count; i++)
		{
			if (MyInfo.gUserInfo.mUserID == MyInfo.gNetworkRankInfoList[i].mUserID)
			{
				myRankInfo.SetInfo(MyInfo.gNetworkRankInfoList[i]);
				// The copy carries the new record, so the rank-up panel shows the score that
				// caused the climb.
				myRankInfo.mBestRecord = MyInfo.gUpdateGameResultInfo.mRecentRecord;
				break;
			}
		}
		
		// The second scan runs only when the copy holds a nonzero user ID, which the first scan
		// sets when it finds the player's entry.
		if (0 == myRankInfo.mUserID)
		{
			return;
		}
		
		i = 0;
		
		for (; i < MyInfo.gNetworkRankInfoList.Count; i++)
		{
			// Reaching the player's own entry ends the scan, so entries after it are never
			// compared.
			if (MyInfo.gUserInfo.mUserID == MyInfo.gNetworkRankInfoList[i].mUserID)
			{
				break;
			}
			
			// Only a strictly greater record passes an entry, so a tie does not count. The first
			// passed entry in list order wins.
			if (MyInfo.gUpdateGameResultInfo.mRecentRecord > MyInfo.gNetworkRankInfoList[i].mBestRecord)
			{
				bRankUp = true;
				playerRank = MyInfo.gNetworkRankInfoList[i].mRank;
				
				rankUpPanel.SetInfo(myRankInfo, MyInfo.gNetworkRankInfoList[i]);
				
				rankDownPlayerIndex = i;
				break;
			}
		}
	}

	/// <summary>
	/// Levels up at most once per game and changes nothing when no level info exists. Example:
	/// threshold 100, stored exp 80 and game exp 30 give 110 &gt;= 100, so mLevel rises by one and
	/// mExp becomes 20.
	/// </summary>
	public static void CheckPlayerLevel ()
	{
		PlayerLevelInfo playerLevelInfo = new PlayerLevelInfo();
		bool bRet = ShopInfo.GetScriptPlayerLevelInfo(MyInfo.gUpdateGameResultInfo.mLevel, playerLevelInfo);
		
		if (!bRet)
		{
			return;
		}
		
		if (playerLevelInfo.mExp <= MyInfo.gUserInfo.mExp + MyInfo.gUpdateGameResultInfo.mExp)
		{
			bLevelUp = true;
			
			MyInfo.gUpdateGameResultInfo.mLevel = (short)(MyInfo.gUpdateGameResultInfo.mLevel + 1);
			
			MyInfo.gUpdateGameResultInfo.mExp = playerLevelInfo.mExp - MyInfo.gUserInfo.mExp;
			
			// The awards are the new level's, as the level-up panel shows them.
			ShopInfo.GetScriptPlayerLevelInfo(MyInfo.gUpdateGameResultInfo.mLevel, playerLevelInfo);
			MyInfo.gUpdateGameResultInfo.mCash = MyInfo.gUpdateGameResultInfo.mCash + playerLevelInfo.mAwardCash;
			
			MyInfo.gUpdateGameResultInfo.mMoney = MyInfo.gUpdateGameResultInfo.mMoney + playerLevelInfo.mAwardMoney;
		}
	}

	/// <summary>
	/// Opens at most one result popup per call, in the order review, versus, best record, rank up,
	/// level up, and clears that flag. It waits while any popup is open and returns true only when
	/// it acted.
	/// </summary>
	public static bool Update ()
	{
		if (0 != UIControl.GetPopupCnt())
		{
			return false;
		}
		else
		{
			if (bResultComplted)
			{
				if (bReview)
				{
					bReview = false;
					MyInfo.gPlatformBridge.ReqReview();
					return true;
				}
				else if (bVersusMode)
				{
					bVersusMode = false;
					UIControl.OpenPopupPanel(EUIPanel.eUIP_VersusPanel);
					return true;
				}
				else if (bBestRecord)
				{
					bBestRecord = false;
					UIControl.OpenPopupPanel(EUIPanel.eUIP_BestRecord);
					return true;
				}
				else if (bRankUp)
				{
					bRankUp = false;
					UIControl.OpenPopupPanel(EUIPanel.eUIP_RankUp);
					return true;
				}
				else if (bLevelUp)
				{
					bLevelUp = false;
					UIControl.OpenPopupPanel(EUIPanel.eUIP_LevelUpPanel);
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// send_CS_R_END_GAME saves the profile to PlayerPrefs (what offline mode loads); the flag marks
	/// a save waiting for the server reply.
	/// </summary>
	public static void SaveGameResult ()
	{
		// Only with networking is the pending-save flag raised; the end-game packet is sent either
		// way.
		if (MyInfo.gUseNetwork)
		{
			MyInfo.gbSaveGameResult = true;
		}
		MyInfo.gPacketProcess.send_CS_R_END_GAME();
	}

	/// <summary>
	/// Gates Update, so no result popup opens until a processing pass finishes.
	/// </summary>
	[NonSerialized]
	public static bool bResultComplted;

	[NonSerialized]
	public static bool bReview;

	[NonSerialized]
	public static bool bVersusMode;

	[NonSerialized]
	public static bool bBestRecord;

	[NonSerialized]
	public static bool bRankUp;

	[NonSerialized]
	public static bool bLevelUp;

	[NonSerialized]
	public static bool bMission;

	/// <summary>
	/// Rank of the leaderboard entry overtaken this run; 0 means none.
	/// </summary>
	[NonSerialized]
	public static int playerRank;

	[NonSerialized]
	public static AudioClip effectSound;

	[NonSerialized]
	public static AudioSource audioSource;

	[NonSerialized]
	public static RankUpPanel rankUpPanel;

	/// <summary>
	/// Index into gNetworkRankInfoList of the entry the player overtook.
	/// </summary>
	[NonSerialized]
	public static int rankDownPlayerIndex;
}
