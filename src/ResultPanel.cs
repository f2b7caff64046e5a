/*
 * Shows the end-of-game result: OnFadeIn zeroes the displayed counters, ProcessScore runs
 * GameResultManager on the last game and totals its kills, and ComMissionInfo fills three mission
 * titles and progress percentages from values kept in PlayerPrefs. Update then counts the
 * distance, kill, bonus, record, money and experience labels up to their targets from MyInfo, one
 * stat at a time, pausing while any popup is open. bAnimationStart links the two: ProcessScore
 * sets it and Update clears it once every stat has reached its target.
 */
using UnityEngine;


public class ResultPanel : MonoBehaviour {
	public UILabel distanceLbl;
	public UILabel killLbl;
	public UILabel bonusLbl;
	public UILabel recordLbl;
	public UILabel moneyLbl;
	public UILabel expLbl;
	public UILabel missionLbl;
	public UILabel missionLbl2;
	public UILabel missionLalDayli1;
	public UILabel missionLalDayli2;
	public UILabel missionLalDayli3;
	public UILabel missionLbl3;
	public UILabel missionLbl4;
	/// <summary>
	/// Values currently displayed during the count-up; each climbs from 0 to its target in MyInfo.
	/// </summary>
	public float localDistance;
	public float localKill;
	public float localBonus;
	public float localRecord;
	public float localMoney;
	public float localExp;
	/// <summary>
	/// Sum of the six kill counters of the last game, the target for the kill label.
	/// </summary>
	public float tempTotalKillCnt;
	
	public GameObject friendListObj;
	
	public AudioClip effectSound;
	public AudioSource audioSource;
	public RankUpPanel rankUpPanel;
	
	public bool bAnimationStart;
	
	
	public void OnFadeIn()
	{
		bAnimationStart = false;

		localDistance = 0;
		localKill = 0;
		localBonus = 0;
		localRecord = 0;
		localMoney = 0;
		localExp = 0;
		tempTotalKillCnt = 0;
		// Only the kill and bonus labels are reset here; the other labels are written when Update
		// reaches their stat.
		killLbl.text = localKill.ToString("#,#0 킬");
		bonusLbl.text = localBonus.ToString("#0") + "%";
		
		ProcessScore();
		ComMissionInfo();
	}
	
	public void ProcessScore()
	{
		// The rank-up panel and sound are handed to GameResultManager's static fields before
		// ProcessGameResult is called.
		GameResultManager.rankUpPanel = rankUpPanel;
		GameResultManager.effectSound = effectSound;
		GameResultManager.audioSource = audioSource;
		GameResultManager.ProcessGameResult();
		
		// The count-up starts only after the result has been processed; Update also waits until no
		// popup is open.
		bAnimationStart = true;
		tempTotalKillCnt = MyInfo.gRecentGameResultInfo.mEnlistedCardKill 
				 + MyInfo.gRecentGameResultInfo.mDeathCardKill
		                 + MyInfo.gRecentGameResultInfo.mFrogKill
		                 + MyInfo.gRecentGameResultInfo.mDishKill
		                 + MyInfo.gRecentGameResultInfo.mEggKill
		                 + MyInfo.gRecentGameResultInfo.mJokerKill;
		
		Debug.Log(MyInfo.gBonusInfo.mRecordUp);
		Debug.Log(MyInfo.gRecentGameResultInfo.mRecord);
		Debug.Log(MyInfo.gRecentGameResultInfo.mMoney);
		Debug.Log(MyInfo.gRecentGameResultInfo.mExp);
	}
	
	public void ComMissionInfo ()
	{
		// One MissionInfo is reused for all three lookups; a lookup that fails leaves its title
		// and percentage labels unchanged.
		MissionInfo missionInfo = new MissionInfo();
		int missionID = 0;
		
		// Mission IDs come from PlayerPrefs, defaulting to 0 when the key is missing; the three
		// IDs feed missionLbl, missionLbl3 and missionLbl4 respectively.
		missionID = PlayerPrefs.GetInt ("MissionDistanceNumber", 0);
		if (ScriptInfo.gMissionMgr.GetMisssionInfo (missionID, missionInfo))
		{
			missionLalDayli1.text = missionInfo.mTitle;
			SetInfo (missionID, missionLbl);
		}
		
		missionID = PlayerPrefs.GetInt ("MissionBoosNumber", 0);
		if (ScriptInfo.gMissionMgr.GetMisssionInfo (missionID, missionInfo))
		{
			missionLalDayli2.text = missionInfo.mTitle;
			SetInfo (missionID, missionLbl3);
		}
		
		missionID = PlayerPrefs.GetInt ("MissionItemNumber", 0);
		if (ScriptInfo.gMissionMgr.GetMisssionInfo (missionID, missionInfo))
		{
			missionLalDayli3.text = missionInfo.mTitle;
			SetInfo (missionID, missionLbl4);
		}
		
		// Completed count over a fixed total of 12; a missing key reads as 0, giving "0  /  12".
		missionLbl2.text = PlayerPrefs.GetInt ("mCompleted") + "  /  12";
	}
	
	/// <summary>
	/// Writes a mission's progress as a percentage: the condition type picks the PlayerPrefs
	/// counter, which is scaled against the mission's target value and capped at 100.
	/// </summary>
	public void SetInfo(int missionID, UILabel missionLbl)
	{
		MissionInfo missionInfo = new MissionInfo();
		int temp = 0;
		float temp2;
		
		// Looks the mission up again rather than using the caller's copy; an unknown ID leaves the
		// label unchanged.
		if(false ==  ScriptInfo.gMissionMgr.GetMisssionInfo(missionID, missionInfo))
			return;
		
		switch(missionInfo.mCondition.mType)
		{
			case (short) EMissionConditionType.eMCT_BossKill:
			{
				temp = PlayerPrefs.GetInt ("mBossSuccessCount");
			}
			break;	
			case (short) EMissionConditionType.eMCT_TotalDistance:
			{
				temp = PlayerPrefs.GetInt ("mDistanceCount");
			}
			break;	
			case (short) EMissionConditionType.eMCT_ItemRunsh:
			{
				temp = PlayerPrefs.GetInt ("mItemRunsh");
			}
			break;	
			case (short) EMissionConditionType.eMCT_ItemSlow:
			{
				temp = PlayerPrefs.GetInt ("mItemSlow");
			}
			break;	
			case (short) EMissionConditionType.eMCT_ItemMeteo:
			{
				temp = PlayerPrefs.GetInt ("mItemMeteo");
			}
			break;	
			case (short) EMissionConditionType.eMCT_ItemChange:
			{
				temp = PlayerPrefs.GetInt ("mItemChange");
			}
			break;	
			case (short) EMissionConditionType.eMCT_ItemRobrn:
			{
				temp = PlayerPrefs.GetInt ("mItemRobrn");
			}
			break;	
			case (short) EMissionConditionType.eMCT_Gold:
			{
				temp = PlayerPrefs.GetInt ("mTotalMoney");
			}
			break;	
			case (short) EMissionConditionType.eMCT_TotalPlayCnt:
			{
				temp = PlayerPrefs.GetInt ("mTotalPlayCnt");
			}
			break;	
			case (short) EMissionConditionType.eMCT_Cash:
			{
				temp = PlayerPrefs.GetInt ("mUseCash");
			}
			break;	
			case (short) EMissionConditionType.eMCT_AliceNum:
			{
				temp = PlayerPrefs.GetInt ("mAliceNum");
			}
			break;	
			case (short) EMissionConditionType.eMCT_FriendNum:
			{
				temp = PlayerPrefs.GetInt ("mFriendNum");
			}
			break;		
			case (short) EMissionConditionType.eMCT_Completed:
			{
				temp = PlayerPrefs.GetInt ("mCompleted");
			}
			break;	
		}
			// A condition type with no case keeps temp at 0 and shows "0%". Example: temp 3 with
			// target 4 gives 300 / 4 = 75, shown as "75%"; temp 10 with target 5 gives 200, capped
			// to 100.
			temp2 = ((temp * 100) / missionInfo.mCondition.mValue);
		if (temp2 > 100f) {
			temp2 = 100f;
		}
		missionLbl.text = temp2.ToString ("#0") + "%";
	}
	
	public void Update () 
	{
		float displayTime = 0;
		
		// One step per frame; the else-if chain animates only the first stat still below its
		// target, so the stats count up strictly in order.
		if(true == bAnimationStart && 0 == UIControl.GetPopupCnt())
		{
                if(localDistance < MyInfo.gRecentGameResultInfo.mDistance)
                {
                        // Each step adds a tenth of the target and clamps to it, so a stat takes
                        // about ten frames: distance 1234 rises by 123.4 per frame. A target of 0
                        // or less is skipped because the counter already starts at 0.
                        displayTime = MyInfo.gRecentGameResultInfo.mDistance;
                        displayTime *= 0.1f;
                        localDistance += displayTime;
                        if(localDistance > MyInfo.gRecentGameResultInfo.mDistance)
                                localDistance = MyInfo.gRecentGameResultInfo.mDistance;
                        distanceLbl.text = localDistance.ToString("#,#0 m");
                }
                else if(localKill < tempTotalKillCnt)
                {
                        displayTime = tempTotalKillCnt;
                        displayTime *= 0.1f;
                        localKill += displayTime;
                        if(localKill > tempTotalKillCnt)
                                localKill = tempTotalKillCnt;
                        killLbl.text = localKill.ToString("#,#0 킬");
                }
                else if(localBonus < MyInfo.gBonusInfo.mRecordUp)
                {
                        displayTime = MyInfo.gBonusInfo.mRecordUp;
                        displayTime *= 0.1f;
                        localBonus += displayTime;
                        if(localBonus > MyInfo.gBonusInfo.mRecordUp)
                                localBonus = MyInfo.gBonusInfo.mRecordUp;
                        bonusLbl.text = localBonus.ToString("#0") + "%";
                }
                else if(localRecord < MyInfo.gRecentGameResultInfo.mRecord)
                {
                        displayTime = MyInfo.gRecentGameResultInfo.mRecord;
                        displayTime *= 0.1f;
                        localRecord += displayTime;
                        if(localRecord > MyInfo.gRecentGameResultInfo.mRecord)
                                localRecord = MyInfo.gRecentGameResultInfo.mRecord;
                        recordLbl.text = localRecord.ToString("#,#0 分");
                }
                else if(localMoney < MyInfo.gRecentGameResultInfo.mMoney)
                {
                        displayTime = MyInfo.gRecentGameResultInfo.mMoney;
                        displayTime *= 0.1f;
                        localMoney += displayTime;
                        if(localMoney > MyInfo.gRecentGameResultInfo.mMoney)
                                localMoney = MyInfo.gRecentGameResultInfo.mMoney;
                        moneyLbl.text = localMoney.ToString("#,#0");
                }
                else if(localExp < MyInfo.gRecentGameResultInfo.mExp)
                {
                        displayTime = MyInfo.gRecentGameResultInfo.mExp;
                        displayTime *= 0.1f;
                        localExp += displayTime;
                        if(localExp > MyInfo.gRecentGameResultInfo.mExp)
                                localExp = MyInfo.gRecentGameResultInfo.mExp;
                        expLbl.text = localExp.ToString("#,#0 P");
                }
                else
                {
                        // Every stat has reached its target; the count-up stays stopped until the
                        // next fade-in.
                        bAnimationStart = false;
                }
		}
	}
}
