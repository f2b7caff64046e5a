/*
 * Keeps mission definitions and updates the player's shared progress list MyInfo.gProgressMission
 * after games. UpdateMission runs CheckCondition on each unfinished progress entry that has a
 * definition, changing its value and mSyncState; Syncronization then sends each entry marked for
 * update, drops those marked for deletion, queues completed IDs in mAwardList and checks character
 * and friend unlocks into mOpenMission. Update turns one pending award or unlock into a popup per
 * call, only while no other popup is open. Definitions must be added before CheckProgressMission,
 * or every progress entry is marked for deletion.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class MissionManager
{
	/// <summary>
	/// Mission definitions, searched by mID; the first match wins.
	/// </summary>
	public List<MissionInfo>	mMissionList;

	/// <summary>
	/// IDs of missions that were completed and sent in Syncronization, waiting for their award
	/// popup.
	/// </summary>
	public List<int>			mAwardList;
	/// <summary>
	/// Character or friend item types newly unlocked by CheckOpenMission, waiting for a popup.
	/// </summary>
	public List<int>			mOpenMission;

	public MissionManager()
	{
		mMissionList	= new List<MissionInfo>();
		mAwardList		= new List<int>();
		mOpenMission	= new List<int>();
	}

	private bool	hasMissionInList(int missionID)
	{
		for(int i = 0; i < this.mMissionList.Count; i++)
		{
			if(this.mMissionList[i].mID == missionID)
				return true;
		}
		return false;
	}

	private bool	IsProgressMission(int missionID)
	{
		for(int i = 0; i < MyInfo.gProgressMission.Count; i++)
		{
			if(MyInfo.gProgressMission[i].mMissionID == missionID)
				return true;
		}
		return false;
	}


	public virtual void	Add(MissionInfo info)
	{
		this.mMissionList.Add(info);
	}
	
	/// <summary>
	/// Copies the first definition with this ID into the caller's object through SetInfo; on no
	/// match info is left untouched, so callers must check the result.
	/// </summary>
	public virtual bool	GetMisssionInfo(int missionID, MissionInfo info)
	{
		for(int i = 0; i < this.mMissionList.Count; i++)
		{
			if(this.mMissionList[i].mID == missionID)
			{

				info.SetInfo(this.mMissionList[i]);
				return true;
			}
		}
		return false;
	}


	private void CheckCondition(MissionInfo info, ProgressMission progressInfo, int conditionValue)
	{
		int		tempValue = 0;

		bool	bFlag = false;
		
		switch(info.mCondition.mType)
		{
		// Record-style conditions overwrite the stored value with the current figure and flag a
		// sync only if it changed.
		case (short)EMissionConditionType.eMCT_BestRecord:
			if(progressInfo.mValue != MyInfo.gUserInfo.GetBestRecord())
			{
				progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
			}
			progressInfo.mValue = MyInfo.gUserInfo.GetBestRecord();
			
			break;

		case (short)EMissionConditionType.eMCT_TotalDistance:
			if(progressInfo.mValue != MyInfo.gUserInfo.GetBestDistance())
			{
				progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
			}
			progressInfo.mValue = MyInfo.gUserInfo.GetBestDistance();
			
			break;
		case (short)EMissionConditionType.eMCT_RecentRecord:
			if(progressInfo.mValue != MyInfo.gUpdateGameResultInfo.mRecentRecord)
			{
				progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
			}
			progressInfo.mValue = MyInfo.gUpdateGameResultInfo.mRecentRecord;
			
			break;


		case (short)EMissionConditionType.eMCT_MonsterKillCnt:

			// Kill, play-count and gold conditions instead add this game's amount from
			// gUpdateGameResultInfo to the stored value.
			tempValue = MyInfo.gUpdateGameResultInfo.mEnlistedCardKill 
				+ MyInfo.gUpdateGameResultInfo.mDeathCardKill
				+ MyInfo.gUpdateGameResultInfo.mFrogKill
				+ MyInfo.gUpdateGameResultInfo.mDishKill
				+ MyInfo.gUpdateGameResultInfo.mEggKill
				+ MyInfo.gUpdateGameResultInfo.mJokerKill;

			// This checks the per-game amount before accumulating, so a sync is flagged
			// whenever the sum changes.
			if(0 != tempValue)
			{
				progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
			}
			progressInfo.mValue = progressInfo.mValue + tempValue;
			

			break;

		case (short)EMissionConditionType.eMCT_BossKill:

			//1:KillQueen	2:KillRabbit	3:KillKing	4:KillBug

			if(1 == info.mCondition.mValue)
			{
				tempValue = MyInfo.gUpdateGameResultInfo.mBossQueenSuccess;
			}
			else if(2 == info.mCondition.mValue)
			{
				tempValue = MyInfo.gUpdateGameResultInfo.mBossRabbitSuccess;
			}
			else if(3 == info.mCondition.mValue)
			{
				tempValue = MyInfo.gUpdateGameResultInfo.mBossKingSuccess ;
			}
			else if(4 == info.mCondition.mValue)
			{
				tempValue = MyInfo.gUpdateGameResultInfo.mBossBugSuccess ;
			}


			// A condition value outside 1 to 4 leaves tempValue at 0, so nothing is added.
			if(0 != tempValue)
			{
				progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
			}
			progressInfo.mValue = progressInfo.mValue + tempValue ;

			// A stored value above 1 completes the mission whatever IsCompleted says; one earlier
			// kill plus one now gives 2 and completes it.
			if(1 < progressInfo.mValue){
				bFlag = true;
			}

			break;
		case (short)EMissionConditionType.eMCT_PlayCnt:
			if(0 != MyInfo.gUpdateGameResultInfo.mPlayCnt)
			{
				progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
			}
			progressInfo.mValue = progressInfo.mValue + MyInfo.gUpdateGameResultInfo.mPlayCnt;
			
			break;
		case (short)EMissionConditionType.eMCT_Gold:
			if(0 != MyInfo.gUpdateGameResultInfo.mMoney)
			{
				progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
			}
			progressInfo.mValue = progressInfo.mValue + MyInfo.gUpdateGameResultInfo.mMoney;
			
			break;
		default:
			// Other condition types add the caller's conditionValue and always flag a sync, even
			// when it is 0 as from the parameterless UpdateMission.
			progressInfo.mValue = progressInfo.mValue + conditionValue;
			progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
			
			break;
		}

		// Once Completed, the entry is skipped by both UpdateMission overloads from then on.
		if(true == bFlag || true == info.IsCompleted(progressInfo))
		{
			progressInfo.mState = EMissionProgressState.eMPS_Completed;
			progressInfo.mSyncState = EMissionSyncState.eMSS_Update;
		}

	}

	/// <summary>
	/// Checks a numbered unlock condition against the player's running totals, as CheckOpenMission
	/// does with table openType and openValue; any type outside 1 to 8 is never met.
	/// </summary>
	public virtual bool	IsCompleted(int conditionType, int conditionValue)
	{
		switch(conditionType)
		{
		case 1:	//1 최고기록
			return (MyInfo.gUserInfo.GetBestRecord() >= conditionValue);

		case 2:	//2 총거리
			return (MyInfo.gUserInfo.mTotalDistance >= conditionValue);

		case 3:	//3 총시간
			return (MyInfo.gUserInfo.mTotalPlayTime >= conditionValue);
		
		case 4:	//4 총회수
			return (MyInfo.gUserInfo.mTotalPlayCnt >= conditionValue);

		case 5:	//5 레벨
			return (MyInfo.gUserInfo.GetLevel() >= conditionValue);

		case 6:	//6 초대
			return (MyInfo.gUserInfo.mInviteFriendCnt >= conditionValue);

		case 7:	//7 점수
			return (MyInfo.gUserInfo.mTotalScore >= conditionValue);

		case 8:	//8 친구대전
			return (MyInfo.gUserInfo.mVersusFriendCnt >= conditionValue);	

		default:
			return false;
		}
	}

	/// <summary>
	/// Only entries whose mission condition type equals conditionType are checked; completed
	/// entries and ones without a definition are skipped. One MissionInfo is reused and overwritten
	/// for each entry.
	/// </summary>
	public virtual void UpdateMission(int conditionType, int conditionValue)
	{
		MissionInfo		tempMission = new MissionInfo();
		
		for(int i = 0; i < MyInfo.gProgressMission.Count; i++)
		{
			if(MyInfo.gProgressMission[i].mState == EMissionProgressState.eMPS_Completed)
			{
				continue;
			}
			
			if(false == GetMisssionInfo(MyInfo.gProgressMission[i].mMissionID, tempMission))
			{
				continue;
			}
			
			if(tempMission.mCondition.mType == conditionType)
				CheckCondition(tempMission, MyInfo.gProgressMission[i], conditionValue);
		}
	}
	
	/// <summary>
	/// Checks every unfinished entry of any type, passing a conditionValue of 0.
	/// </summary>
	public virtual void	UpdateMission()
	{
		MissionInfo		tempMission = new MissionInfo();
		
		for(int i = 0; i < MyInfo.gProgressMission.Count; i++)
		{
			if(MyInfo.gProgressMission[i].mState == EMissionProgressState.eMPS_Completed)
			{
				continue;
			}

			if(false == GetMisssionInfo(MyInfo.gProgressMission[i].mMissionID, tempMission))
			{
				continue;
			}

			CheckCondition(tempMission, MyInfo.gProgressMission[i], 0);
		}
	}
	
	public virtual void	CheckProgressMission()
	{
		// Entries whose mission is no longer defined are marked for deletion first; UpdateMission
		// skips them because GetMisssionInfo fails, and Syncronization removes them.
		for(int i = 0; i < MyInfo.gProgressMission.Count; i++)
		{
			if(false == hasMissionInList(MyInfo.gProgressMission[i].mMissionID))
				MyInfo.gProgressMission[i].mSyncState = EMissionSyncState.eMSS_Delete;
		}

		UpdateMission();
	}

	public virtual void	Syncronization()
	{
		int		i = 0;
		
		// The index advances only when nothing is removed, since RemoveAt shifts the next entry
		// into slot i.
		while(i < MyInfo.gProgressMission.Count)
		{
			if(EMissionSyncState.eMSS_Update == MyInfo.gProgressMission[i].mSyncState)
			{
				// Each updated entry is sent once and reset to eMSS_None, so it is not sent again
				// until CheckCondition flags it.
				MyInfo.gPacketProcess.send_CS_R_SYNC_PROGRESSMISSION(MyInfo.gProgressMission[i]);
				MyInfo.gProgressMission[i].mSyncState = EMissionSyncState.eMSS_None;
				
				if(EMissionProgressState.eMPS_Completed == MyInfo.gProgressMission[i].mState)
					mAwardList.Add(MyInfo.gProgressMission[i].mMissionID);
				
				i++;
			}
			else if(EMissionSyncState.eMSS_Delete == MyInfo.gProgressMission[i].mSyncState)
			{
				MyInfo.gProgressMission.RemoveAt(i);
			}
			else
			{
				i++;
			}
		}

		// Every scripted character and friend is re-checked after syncing, so unlocks earned by
		// the new totals get queued.
		for(i = 0; i < ShopInfo.gScriptCharInfo.Count; i++)
		{
			CheckOpenMission(ShopInfo.gScriptCharInfo[i].mType);
		}

		for(i = 0; i < ShopInfo.gScriptFriendInfo.Count; i++)
		{
			CheckOpenMission(ShopInfo.gScriptFriendInfo[i].mType);
		}
	}


	public virtual void	Clear()
	{
		this.mMissionList.Clear();
	}
	
	/// <summary>
	/// Awards go before unlocks, and true is returned whenever a queued entry was consumed.
	/// </summary>
	public virtual bool Update()
	{
		int		iRetVal = 0;

		if(0 != UIControl.GetPopupCnt())
		{
			return false;
		}
		
		if(0 != this.mAwardList.Count)
		{
			UIControl.OpenPopupPanel(EUIPanel.eUIP_MissionAwardPanel, mAwardList[0]);
			this.mAwardList.RemoveAt(0);
			return true;
		}

		if(0 != this.mOpenMission.Count)
		{
			int		itemType = this.mOpenMission[0];
			if(ScriptInfo.IsCharacter(itemType))
			{
				ScriptCharInfo		charInfo = new ScriptCharInfo();
				if(true == ShopInfo.GetScriptCharInfo(itemType, charInfo))
				{
					UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, 
					                         "["+charInfo.mName+"] 角色\\n已解锁", 
					                         EPopupDlgBtnType.ePBT_Ok, 
					                         PopupDlg.OnDefaultOk, 
					                         PopupDlg.OnDefaultOk);
				}
			}
			else if(ScriptInfo.IsFriend(itemType))
			{
				ScriptFriendInfo		friendInfo = new ScriptFriendInfo();
				if(true == ShopInfo.GetScriptFriendInfo(itemType, friendInfo))
				{
					UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, 
					                         "["+friendInfo.mName+"] 朋友\\n已解锁.", 
					                         EPopupDlgBtnType.ePBT_Ok, 
					                         PopupDlg.OnDefaultOk, 
					                         PopupDlg.OnDefaultOk);
				}
			}
			
			// The unlock is dequeued even when its script info is not found, in which case no
			// popup opens but true is still returned.
			this.mOpenMission.RemoveAt(0);
			return true;
		}
		
		// iRetVal is never changed, so reaching here returns false.
		return (iRetVal != 0);
	}

	public virtual bool CheckOpenMission(int itemType)
	{
		// For characters only BulletInfoTable rows at level 1 count; friends use any
		// FriendInfoTable row of the same type.
		if(ScriptInfo.IsCharacter(itemType))
		{
			for(int i = 0; i < GameSceneInfo.BulletInfoTable.Length; i++)
			{
				if(itemType != GameSceneInfo.BulletInfoTable[i].playerType){
					continue;
				}

				if(1 != GameSceneInfo.BulletInfoTable[i].level){
					continue;
				}


				if(IsCompleted(GameSceneInfo.BulletInfoTable[i].openType, GameSceneInfo.BulletInfoTable[i].openValue))
				{
					// The saved flag queues each item only once per key; type 12 uses
					// "openmission_12", since "#0" prints the number without separators. True is
					// still returned on later calls while the condition holds.
					if( 0 == FileManager.GetInt("openmission_"+itemType.ToString("#0"), 0))
					{
						this.mOpenMission.Add(itemType);
						FileManager.AddInt("openmission_"+itemType.ToString("#0"), 1);
					}
					return true;
				}
			}
		}
		else if(ScriptInfo.IsFriend(itemType))
		{
			for(int i = 0; i < GameSceneInfo.FriendInfoTable.Length; i++)
			{
				if(itemType != GameSceneInfo.FriendInfoTable[i].type){
					continue;
				}

				if(IsCompleted(GameSceneInfo.FriendInfoTable[i].openType, GameSceneInfo.FriendInfoTable[i].openValue))
				{
					// Friends use the "OpenMission_" prefix, so their flags are kept under
					// different keys from characters.
					if( 0 == FileManager.GetInt("OpenMission_"+itemType.ToString("#0"), 0))
					{
						this.mOpenMission.Add(itemType);
						FileManager.AddInt("OpenMission_"+itemType.ToString("#0"), 1);
					}

					return true;
				}
			}
		}

		// Reached when the type is neither character nor friend, no row matches, or the condition
		// is unmet.
		return false;
	}


}
