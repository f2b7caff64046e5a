/*
 * Holds the game's built-in data tables in static lists and turns table codes into Chinese display
 * text for menus. When MyInfo.gUseNetwork is false, Init fills three lists: the mission list in
 * gMissionMgr, the weighted event awards with their rate total, and the seven attendance awards.
 * gbInitScriptInfo stops a second fill. The lookup helpers then read those lists or the
 * GameSceneInfo tables, and GetBonusAbilityInfoForFriend picks a friend ability by weight from a
 * random number the caller supplies. The category checks compare masked bits of a type code.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class ScriptInfo : MonoBehaviour
{
	/// <summary>
	/// Init sets this in both modes, but only the offline branch reads it, as the guard against
	/// appending the lists twice.
	/// </summary>
	[System.NonSerialized]
	static public bool gbInitScriptInfo = false;
	
	/// <summary>
	/// Each entry carries its weight in mRate; gMaxEventAwardRate holds the sum of those weights.
	/// </summary>
	[System.NonSerialized]
	public static List<EventAwardInfo> gScriptEventAwardInfo = new List<EventAwardInfo>();
	/// <summary>
	/// Sum of mRate over gScriptEventAwardInfo, which is 100 after the single offline load.
	/// </summary>
	[System.NonSerialized]
	static public int gMaxEventAwardRate = 0;
	
	/// <summary>
	/// Holds one entry for each mSeq from 1 to 7, which GetScriptAttendanceAwardInfo reads back.
	/// </summary>
	[System.NonSerialized]
	public static List<AttendanceAwardInfo> gScriptAttendanceAwardInfo = new List<AttendanceAwardInfo>();
		
	/// <summary>
	/// Created along with the class, so its list exists before Init runs; in network mode nothing
	/// is added to it.
	/// </summary>
	[System.NonSerialized]
	static public MissionManager gMissionMgr = new MissionManager();
	
	public static void Init()
	{
		// With the network on, no reader runs, so the lists stay empty and
		// GetScriptAttendanceAwardInfo always returns false.
		if(MyInfo.gUseNetwork)
			gbInitScriptInfo = true;
		else
		{
			// Offline calls after the first one return here, so the readers, which only ever
			// append, run once.
			if(gbInitScriptInfo)
				return;

			// Missions must load before anything that relies on gMissionMgr.mMissionList.Count.
			ReadScriptMissionInfo();

			// Event awards come next; this call also sets gMaxEventAwardRate from the entries it
			// adds.
			ReadScriptEventAwardInfo();
			ReadScriptAttendanceAwardInfo();		

		
			// Set only after all three readers have returned.
			gbInitScriptInfo = true;
		}
	}
	
	/// <summary>
	/// Appends the built-in missions to gMissionMgr. IDs 1 to 9 are the stage missions that the
	/// board rolls into its three daily slots (eMT_Today, shown as 日常任务) and IDs 10 to 22 the
	/// achievements (eMT_Event, shown as 成就任务). Each call appends again, so Init is the only
	/// caller that keeps the list free of duplicates. mAward[1] is set only on missions with a
	/// second reward.
	/// </summary>
	public static void ReadScriptMissionInfo()
	{
		// 1 stage
		MissionInfo tMissInfo = new MissionInfo();
		tMissInfo.mID = 1;
		// The mission type is stored as a byte, and the condition and award types as shorts, each
		// cast from its enum.
		tMissInfo.mType = (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "朝阳的冲刺";
		tMissInfo.mDesc = "奔跑500米";
		// A condition pairs a counter type with a target. Mission 2 doubles both the target and
		// the Money award: 1000 and 3000 against 500 and 1500 here.
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_TotalDistance;
		tMissInfo.mCondition.mValue = 500;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Money;
		tMissInfo.mAward[0].mValue = 1500;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 2;
		tMissInfo.mType = (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "飞驰在仙境";
		tMissInfo.mDesc = "奔跑1000米";
		tMissInfo.mDescUrl = string.Empty;
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_TotalDistance;
		tMissInfo.mCondition.mValue = 1000;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Money;
		tMissInfo.mAward[0].mValue = 3000;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 3;
		tMissInfo.mType = (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "魔王来袭";
		tMissInfo.mDesc = "击败1名BOSS";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_BossKill;
		tMissInfo.mCondition.mValue = 1;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		// The boss missions pay in Cash, one unit per boss: 1 for one kill, 2 for two.
		tMissInfo.mAward[0].mValue = 1;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 4;
		tMissInfo.mType = (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "双杀魔王";
		tMissInfo.mDesc = "击败2名BOSS";
		tMissInfo.mDescUrl = string.Empty;
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_BossKill;
		tMissInfo.mCondition.mValue = 2;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 2;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 5;
		tMissInfo.mType = (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "急速冲锋";
		tMissInfo.mDesc = "使用道具冲刺两次";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_ItemRunsh;
		tMissInfo.mCondition.mValue = 2;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Money;
		tMissInfo.mAward[0].mValue = 500;
		// Item-use missions 5 to 9 all add a second award of 1 Coin in slot 1.
		tMissInfo.mAward[1].mType =  (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 1;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 6;
		tMissInfo.mType =  (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "幸运之子";
		tMissInfo.mDesc = "使用道具复活一次";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_ItemRobrn;
		tMissInfo.mCondition.mValue = 1;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Money;
		tMissInfo.mAward[0].mValue = 1000;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 1;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 7;
		tMissInfo.mType =  (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "流星雨之丘";
		tMissInfo.mDesc = "使用道具流星两次";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_ItemMeteo;
		tMissInfo.mCondition.mValue = 2;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Money;
		tMissInfo.mAward[0].mValue = 1000;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 1;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 8;
		tMissInfo.mType =  (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "神之祝福";
		tMissInfo.mDesc = "使用道具顶级武器两次";
		// The attack item (UseSlow fires MaxShot) counts in mItemSlow.
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_ItemSlow;
		tMissInfo.mCondition.mValue = 2;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Money;
		tMissInfo.mAward[0].mValue = 750;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 1;		
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 9;
		tMissInfo.mType =  (byte)EMissionType.eMT_Today;
		tMissInfo.mTitle = "接力赛跑";
		tMissInfo.mDesc = "使用道具接力一次";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_ItemChange;
		tMissInfo.mCondition.mValue = 1;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Money;
		tMissInfo.mAward[0].mValue = 1000;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 1;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		// Achievements start here; ClearMissionPlayerPrefs leaves their "Receive" keys.
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 10;
		// Achievements use eMT_Event. All of them except 16 and 22 pay Cash and Coin in equal
		// amounts.
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "萝莉养成";
		tMissInfo.mDesc = "进行10次奔跑 奖励：1钻石 和 1体力";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_TotalPlayCnt;
		tMissInfo.mCondition.mValue = 10;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 1;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 1;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 11;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "正在发育";
		tMissInfo.mDesc = "进行50次奔跑 奖励：2钻石 和 2体力";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_TotalPlayCnt;
		tMissInfo.mCondition.mValue = 50;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 2;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 2;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 12;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "黄金时代";
		tMissInfo.mDesc = "获得50000金币 奖励：2钻石 和 2体力";
		// Achievements 12 and 13 use eMCT_Gold with targets of 50000 and 100000; 14 and 15 use
		// eMCT_Cash with targets of 50 and 500.
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_Gold;
		tMissInfo.mCondition.mValue = 50000;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 2;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 2;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 13;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "金币辉煌";
		tMissInfo.mDesc = "获得100000金币 奖励：5钻石 和 5体力";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_Gold;
		tMissInfo.mCondition.mValue = 100000;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 5;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 5;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 14;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "人鱼之泪";
		tMissInfo.mDesc = "花掉50钻石 奖励：5钻石 和 体力子";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_Cash;
		tMissInfo.mCondition.mValue = 50;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 5;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 5;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 15;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "海洋之心";
		tMissInfo.mDesc = "花掉500钻石 奖励：10钻石 和 10体力";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_Cash;
		tMissInfo.mCondition.mValue = 500;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 10;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 10;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 16;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "进击的少女";
		tMissInfo.mDesc = "复活自己10次 奖励：5钻石";
		// Shares the eMCT_ItemRobrn counter with daily mission 6, with targets of 10 here and 100
		// in mission 17, against 1 there.
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_ItemRobrn;
		tMissInfo.mCondition.mValue = 10;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 5;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 17;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "无敌的少女";
		tMissInfo.mDesc = "复活自己100次 奖励：10钻石 和 10体力";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_ItemRobrn;
		tMissInfo.mCondition.mValue = 100;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 10;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 10;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 18;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "爱丽丝派对";
		tMissInfo.mDesc = "拥有爱丽丝3个 奖励：5钻石 和 5体力";
		// Achievements 18 to 21 set count targets of 3 and 5 on eMCT_AliceNum and eMCT_FriendNum,
		// paying 5 and 10 of each award.
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_AliceNum;
		tMissInfo.mCondition.mValue = 3;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 5;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 5;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 19;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "爱丽丝王国";
		tMissInfo.mDesc = "拥有爱丽丝5个 奖励：10钻石 和 10体力";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_AliceNum;
		tMissInfo.mCondition.mValue = 5;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 10;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 10;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 20;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "小伙伴派对";
		tMissInfo.mDesc = "拥有小伙伴3个 奖励：5钻石 和 5体力";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_FriendNum;
		tMissInfo.mCondition.mValue = 3;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 5;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 5;
		gMissionMgr.mMissionList.Add(tMissInfo);
 
		tMissInfo = new MissionInfo();
		tMissInfo.mID = 21;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "小伙伴王国";
		tMissInfo.mDesc = "拥有小伙伴5个 奖励：10钻石 和 10体力";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_FriendNum;
		tMissInfo.mCondition.mValue = 5;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 10;
		tMissInfo.mAward[1].mType = (short)EAwardType.eAT_Coin;
		tMissInfo.mAward[1].mValue = 10;
		gMissionMgr.mMissionList.Add(tMissInfo);

		tMissInfo = new MissionInfo();
		tMissInfo.mID = 22;
		tMissInfo.mType = (byte)EMissionType.eMT_Event;
		tMissInfo.mTitle = "成就全达成";
		tMissInfo.mDesc = "完成12个成就 奖励：20钻石子";
		tMissInfo.mCondition.mType = (short)EMissionConditionType.eMCT_Completed;
		// 12 equals the number of other achievements, IDs 10 to 21.
		tMissInfo.mCondition.mValue = 12;
		tMissInfo.mAward[0].mType = (short)EAwardType.eAT_Cash;
		tMissInfo.mAward[0].mValue = 20;
		gMissionMgr.mMissionList.Add(tMissInfo);
	}	
	/// <summary>
	/// Resets the saved mission progress of the day to zero.
	/// </summary>
	public static void ClearMissionPlayerPrefs ()
	{
		// Each key is overwritten with 0 rather than deleted, so a later PlayerPrefs.GetInt
		// returns 0 whatever default it is given.
		PlayerPrefs.SetInt("mBossSuccessCount",0);
		PlayerPrefs.SetInt("mDistanceCount",0);
		PlayerPrefs.SetInt("mItemSlow", 0);
		PlayerPrefs.SetInt("mItemMeteo", 0);
		PlayerPrefs.SetInt("mItemChange", 0);		
		PlayerPrefs.SetInt("MissionNumber", 0);
		
		// Clears the "Receive"+ID keys of the daily missions, ids 1 to 9 (DailyGift calls this
		// before the list is loaded); achievements are paid once for good.
		for(int i = 0 ; i<10; i++)
		{			
			// With i running from 0 to 9, this writes ten keys, Receive0 to Receive9.
			PlayerPrefs.SetInt("Receive"+i,0);
		}
		// PlayerPrefs keeps these writes in memory until PlayerPrefs.Save runs or the application
		// quits normally.
		PlayerPrefs.SetInt("CompleteMissionCount",0);
	}


	/// <summary>
	/// Appends fourteen weighted awards, seven Money amounts from 50 to 1000 and seven item kinds,
	/// then adds their mRate values to gMaxEventAwardRate.
	/// </summary>
	public static void ReadScriptEventAwardInfo()
	{		
		// 확률 20
		EventAwardInfo tEvent = new EventAwardInfo(); 
		// With a total of 100, this first entry holds a weight of 20 out of 100.
		tEvent.mRate = 20;		
		tEvent.mType = (int)EAwardType.eAT_Money;
		tEvent.mParam01 = 50;			
		gScriptEventAwardInfo.Add(tEvent);

		// 확률 20
		tEvent = new EventAwardInfo(); 
		tEvent.mRate = 20;
		tEvent.mType = (int)EAwardType.eAT_Money;
		tEvent.mParam01 = 100;
		gScriptEventAwardInfo.Add(tEvent);
				
		// 확률 10
		tEvent = new EventAwardInfo();
		tEvent.mRate = 10;
		tEvent.mType = (int)EAwardType.eAT_Money;
		tEvent.mParam01 = 150;
		gScriptEventAwardInfo.Add(tEvent);
				 
		// 확률 5 	
		tEvent = new EventAwardInfo();
		tEvent.mRate = 5;
		tEvent.mType = (int)EAwardType.eAT_Money;
		tEvent.mParam01 = 300;
		gScriptEventAwardInfo.Add(tEvent);
				
		// 확률 5 	
		tEvent = new EventAwardInfo();
		tEvent.mRate = 5;
		tEvent.mType = (int)EAwardType.eAT_Money;
		tEvent.mParam01 = 500;
		gScriptEventAwardInfo.Add(tEvent);
				
		// 확률 5
		tEvent = new EventAwardInfo();
		tEvent.mRate = 5;
		tEvent.mType = (int)EAwardType.eAT_Money;
		tEvent.mParam01 = 800;
		gScriptEventAwardInfo.Add(tEvent);
		
		// 확률 5 	
		tEvent = new EventAwardInfo();
		tEvent.mRate = 5;
		tEvent.mType = (int)EAwardType.eAT_Money;
		tEvent.mParam01 = 1000;
		gScriptEventAwardInfo.Add(tEvent);
				
		// 확률 5
		tEvent = new EventAwardInfo();
		tEvent.mRate = 5;
		tEvent.mType = (int)EAwardType.eAT_Item;
		// For eAT_Item rows, mParam01 holds a KIND_ITEM value cast to int instead of an amount.
		tEvent.mParam01 = (int)KIND_ITEM.KIND_MAGIC_CUP;
		gScriptEventAwardInfo.Add(tEvent);
		
		// 확률 5
		tEvent = new EventAwardInfo();
		tEvent.mRate = 5;
		tEvent.mType = (int)EAwardType.eAT_Item;
		tEvent.mParam01 = (int)KIND_ITEM.KIND_BICYCLE;
		gScriptEventAwardInfo.Add(tEvent);
		
		// 확률 6
		tEvent = new EventAwardInfo();
		tEvent.mRate = 6;
		tEvent.mType = (int)EAwardType.eAT_Item;
		tEvent.mParam01 = (int)KIND_ITEM.KIND_CROSS_BOW;
		gScriptEventAwardInfo.Add(tEvent);
				
		// 확률 6
		tEvent = new EventAwardInfo();
		tEvent.mRate = 6;
		tEvent.mType = (int)EAwardType.eAT_Item;
		tEvent.mParam01 = (int)KIND_ITEM.KIND_NYANCHESB;
		gScriptEventAwardInfo.Add(tEvent);
		
		// 확률 6
		tEvent = new EventAwardInfo();
		tEvent.mRate = 6;
		tEvent.mType = (int)EAwardType.eAT_Item;
		tEvent.mParam01 = (int)KIND_ITEM.KIND_GOLDEN_KEY;
		gScriptEventAwardInfo.Add(tEvent);
		
		// 확률 1
		tEvent = new EventAwardInfo();
		tEvent.mRate = 1;
		tEvent.mType = (int)EAwardType.eAT_Item;
		tEvent.mParam01 = (int)KIND_ITEM.KIND_MAGIC_BROOM;
		gScriptEventAwardInfo.Add(tEvent);		

		// 확률 1
		tEvent = new EventAwardInfo();
		tEvent.mRate = 1;
		tEvent.mType = (int)EAwardType.eAT_Item;
		tEvent.mParam01 = (int)KIND_ITEM.KIND_CUBE;
		gScriptEventAwardInfo.Add(tEvent);		
		
		// The sum is added to the current value without a reset. One call gives
		// 20+20+10+5×4+5+5+6×3+1+1 = 100.
		for(int i = 0; i < gScriptEventAwardInfo.Count; ++i)
			gMaxEventAwardRate += gScriptEventAwardInfo[i].mRate;		
	}

	/// <summary>
	/// Appends seven awards keyed by mSeq 1 to 7. Each pairs an item kind with either mCash (seq 1,
	/// 3, 4, 5 and 7) or mMoney (seq 2 and 6); the other field is not set here.
	/// </summary>
	public static void ReadScriptAttendanceAwardInfo()
	{
		AttendanceAwardInfo tAwardInfo = new AttendanceAwardInfo();
		tAwardInfo.mSeq = 1;
		tAwardInfo.mCash = 1;
		// mItemType holds a KIND_ITEM value as an int, the same encoding the event awards use in
		// mParam01.
		tAwardInfo.mItemType = (int)KIND_ITEM.KIND_GOLDEN_KEY;
		gScriptAttendanceAwardInfo.Add(tAwardInfo);

		tAwardInfo = new AttendanceAwardInfo();
		tAwardInfo.mSeq = 2;
		tAwardInfo.mMoney = 1500;
		tAwardInfo.mItemType = (int)KIND_ITEM.KIND_NYANCHESB;
		gScriptAttendanceAwardInfo.Add(tAwardInfo);
		
		tAwardInfo = new AttendanceAwardInfo();		
		tAwardInfo.mSeq = 3;
		tAwardInfo.mCash = 1;
		tAwardInfo.mItemType = (int)KIND_ITEM.KIND_BICYCLE;
		gScriptAttendanceAwardInfo.Add(tAwardInfo);
	
		tAwardInfo = new AttendanceAwardInfo();		
		tAwardInfo.mSeq = 4;
		tAwardInfo.mCash = 2;
		tAwardInfo.mItemType = (int)KIND_ITEM.KIND_CROSS_BOW;
		gScriptAttendanceAwardInfo.Add(tAwardInfo);

		tAwardInfo = new AttendanceAwardInfo();
		tAwardInfo.mSeq = 5;
		tAwardInfo.mCash = 1;
		tAwardInfo.mItemType = (int)KIND_ITEM.KIND_CUBE;
		gScriptAttendanceAwardInfo.Add(tAwardInfo);
		
		tAwardInfo = new AttendanceAwardInfo();
		tAwardInfo.mSeq = 6;
		tAwardInfo.mMoney = 3000;
		tAwardInfo.mItemType = (int)KIND_ITEM.KIND_MAGIC_BROOM;
		gScriptAttendanceAwardInfo.Add(tAwardInfo);
		
		tAwardInfo = new AttendanceAwardInfo();
		tAwardInfo.mSeq = 7;
		tAwardInfo.mCash = 2;
		tAwardInfo.mItemType = (int)KIND_ITEM.KIND_MAGIC_CUP;
		gScriptAttendanceAwardInfo.Add(tAwardInfo);
	}
	
	/// <summary>
	/// Searches the list in order by mSeq. The first match is passed to info.SetInfo and the method
	/// returns true. With no match, info is left untouched and the result is false.
	/// </summary>
	public static bool GetScriptAttendanceAwardInfo(int seq, AttendanceAwardInfo info)
	{
		for(int i = 0; i < gScriptAttendanceAwardInfo.Count; ++i)
		{
			if(seq == gScriptAttendanceAwardInfo[i].mSeq)
			{
				info.SetInfo(gScriptAttendanceAwardInfo[i]);			
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Finds the first BulletInfoTable row whose playerType equals charType and whose level is 1,
	/// and formats that row's openType and openValue as unlock text. If no row matches, or the
	/// openType has no case in GetConditionString, the result is an empty string.
	/// </summary>
	public static string GetMissionStringForChar(int charType)
	{	
		int condType = 0; // 0 은 없는 것
		int condValue = 0;
		
		// Rows are checked in table order, and rows for other players or levels are skipped before
		// any condition is read.
		for(int i = 0; i < GameSceneInfo.BulletInfoTable.Length; ++i )
		{
			if(charType != GameSceneInfo.BulletInfoTable[i].playerType)
				continue;
					
			if(1 != GameSceneInfo.BulletInfoTable[i].level)
				continue;			
			
			condType = GameSceneInfo.BulletInfoTable[i].openType;
			condValue = GameSceneInfo.BulletInfoTable[i].openValue;			
			return GetConditionString(condType, condValue);						
		}

		return string.Empty;
	}
	
	/// <summary>
	/// Works like GetMissionStringForChar but searches FriendInfoTable by type with no level
	/// filter; the first matching row wins.
	/// </summary>
	public static string GetMissionStringForFriend(int friendType)
	{		
		for(int i=0; i<GameSceneInfo.FriendInfoTable.Length; ++i)
		{
			if( friendType == GameSceneInfo.FriendInfoTable[i].type )
			{			    
			    return GetConditionString(GameSceneInfo.FriendInfoTable[i].openType, GameSceneInfo.FriendInfoTable[i].openValue);	
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Maps a condition code and its target to a label followed by the number. The format " #0 X"
	/// prints a space, the integer with at least one digit, then the literal suffix, so code 2 with
	/// 500 gives "累计距离 500 米". Codes 9 and 10, and any code not listed, give an empty string.
	/// </summary>
	public static string GetConditionString(int conditionType, int conditionValue)
	{
		// Logs every call to the Unity console.
		Debug.Log(conditionType+" "+conditionValue);
		switch(conditionType)
		{
		case 1 : // 총 점수
			return  "总分" + conditionValue.ToString(" #0 分"); 			
		case 2 : // 총 거리
			return  "累计距离" + conditionValue.ToString(" #0 米");			
		case 3 : // 총 시간
			// Uses integer division by 3600, so 7200 prints 2 and any value below 3600 prints 0.
			return  "累计游戏" + (conditionValue/3600).ToString(" #0 分");
		case 4 : // 총 판수
			return  "累计游戏次数" + conditionValue.ToString(" #0 次");			
		case 5 : // 유저 레벨
			return  "玩家" + conditionValue.ToString(" #0 级");			
		case 6 : // 친구초대
			return  "邀请朋友" + conditionValue.ToString(" #0 次");
		case 7 : // 점수
			return  "累计分数" + conditionValue.ToString(" #0 分");
		case 8 : // 라운드
			return  "战斗回合数" + conditionValue.ToString(" #0 回");
		case 11 :
			return  "击败" + conditionValue.ToString(" #0 个BOSS");
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Each type from 1 to 5 maps to a fixed label; any other type gives an empty string.
	/// </summary>
	public static string GetCharBonusAbilityToShortString(int type, int level)
	{
		switch(type)
		{
		case 1 : // 캐삭
			return "鲁莽或勇敢";
		case 2 : // 2호
			return "胡萝卜值回复";
		case 3 : // 3호
			return "好奇心满满";
		case 4 : // 4호
			return "朝气蓬勃的魔法";			
		case 5 : // 5호
			return "放荡不羁的魅力";			
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Returns the ability text for a character type, level and ability index, with the stat value
	/// appended. For example, type 4, index 1 and a value of 15 gives "分数组合奖励 15%".
	/// </summary>
	public static string GetCharBonusAbilityToString(int type, int level, int abilityIndex)
	{
		int val = 0;		
		// 능력치
		for(int i=0; i<GameSceneInfo.BulletInfoTable.Length; ++i)
		{
			if( GameSceneInfo.BulletInfoTable[i].playerType == type
			&& GameSceneInfo.BulletInfoTable[i].level == level )
			{
				// Takes the first row that matches both type and level. The int cast drops any
				// fraction, so 12.9 becomes 12; with no match, val stays 0 and 0 is still printed.
				val = (int)GameSceneInfo.BulletInfoTable[i].specialAbility;						
				break;
			}
		}
		
		switch(type)
		{
		case 1 : // 캐노삭
			if(abilityIndex == 0)		
				return "经验值获得量小幅增加" + val.ToString(" #0") + "%";		
			// Types 1 and 2 have text only for index 0; any other index breaks out to the empty
			// string.
			break;
		case 2 : // 2호
			if(abilityIndex == 0)		
				return "增加击败怪物获得金币" + val.ToString(" #0") + "%";		
			break;
		case 3 : // 3호
			// Type 3 is the only case that returns for every abilityIndex: any index other than 0
			// gets the second text.
			if(abilityIndex == 0)
				return "获得金币，距离增加" + val.ToString(" #0") + "%";				
			else
				return "经验值获得量大幅度增加" + val.ToString(" #0") + "%";		
		case 4 : // 4호
			if(abilityIndex == 0)
				return "道具威力增加" + val.ToString(" #0") + "%";							
			else if(1 == abilityIndex)
				return "分数组合奖励" + val.ToString(" #0") + "%";									
			break;				
		case 5 : // 5호			
			if(abilityIndex == 0)
				return "朋友的冷却时间减少" + val.ToString(" #0") + "%";							
			else if(1 == abilityIndex)
				return "获得分数增加" + val.ToString(" #0") + "%";										
			break;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Base label for friend ability types 1 to 17, which the two-argument overload uses as its
	/// prefix; any other type gives an empty string.
	/// </summary>
	public static string GetFriendBonusAbilityToString(int type)
	{
		switch(type)
		{
		case 1 :
			return "金子掉落率增加";
		case 2 :
			return "道具掉落率增加";						
		case 3 :
			return "boss距离增加";			
		case 4 :
			return "奖励活动距离增加";			
		case 5 :
			return "磁铁道具时间增加";			
		case 6 :
			return "道具攻击时间增加";			
		case 7 :
			return "道具冲刺距离增加";			
		case 8 :
			return "障碍物分数增加";			
		case 9 :
			return "组合分数增加";			
		case 10 :
			return "接近组合分数增加";			
		case 11 :
			return "宝石出现概率增加";			
		case 12 :
			return "奖励箱子出现概率增加";					
		case 13 :
			return "分数增加";								
		case 14 :
			return "经验值增加";																		
		case 15 :
			return "保护盾";																					
		case 16 :
			return "障碍物体积缩小";																								
		case 17 :
			return "速度增加量减少";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// _value is a level and is replaced by the table figure before formatting. Levels 0 and 1 both
	/// read level[0] and level n reads level[n-1], from row FriendAbilityInfoTable[type-1], so the
	/// table must be ordered by type starting at 1. Type 0 skips the lookup.
	/// </summary>
	public static string GetFriendBonusAbilityToString(int type, int _value)
	{				
		if(type != 0)
		{	
			if(_value == 0)
				_value = (int)GameSceneInfo.FriendAbilityInfoTable[type-1].level[_value];
			else
				_value = (int)GameSceneInfo.FriendAbilityInfoTable[type-1].level[_value-1];
		}	
		
		// Every ability except Shield appends the looked-up figure as a percent, so a figure of 10
		// gives the label plus " 10%". Shield shows its label alone, and any type without a case
		// gets "没有奖励".
		switch(type)
		{
		case (int)eFriendAbility.DropRateCoin :			
			return GetFriendBonusAbilityToString(type)+ _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.DropRateItem :						
			return GetFriendBonusAbilityToString(type)+ _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.ExtDistanceBoss :						
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";			
		case (int)eFriendAbility.ExtDistanceBonusEvent :								
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.ExtTimeMagnet :										
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.ExtTimePanel :												
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.ExtDistanceRush :														
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.IncObstacleScore :																
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.IncComboScore :																		
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.IncCloseComboDistance :																				
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.WaveMakeJewel :																						
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.WaveMakeBonusBox :																								
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.IncScore :																										
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.IncExp :																												
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.Shield :									
			return GetFriendBonusAbilityToString(type);
		case (int)eFriendAbility.ObstacleScaleDown :																														
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		case (int)eFriendAbility.DecSpeedInc :																																
			return GetFriendBonusAbilityToString(type) + _value.ToString(" #0") +"%";						
		}
		return "没有奖励";
	}
	
	/// <summary>
	/// Makes a weighted draw. It sums the weights of every row except excludeType, reduces
	/// randomValue modulo that sum, then walks the rows, subtracting each weight, until the
	/// remainder falls below a row's weight. For example, with weights 50, 30 and 20 and
	/// randomValue 57, the remainder 57 passes row 1 and drops to 7, which is below 30, so row 2 is
	/// chosen.
	/// </summary>
	public static bool GetBonusAbilityInfoForFriend(int randomValue, BonusAbilityInfo info, int excludeType)
	{		
		int sumAllRate = 0;
		
		// 합계를 구한다.
		for(int i=0; i<GameSceneInfo.FriendAbilityInfoTable.Length; ++i)
		{
			// 제외
			if(excludeType == GameSceneInfo.FriendAbilityInfoTable[i].type)
				continue;
			
			// randomValue here is each row's weight field, not the method's argument.
			sumAllRate += GameSceneInfo.FriendAbilityInfoTable[i].randomValue;
		}			

		// 비율.
		int dump = randomValue % sumAllRate;			
		for(int i=0; i<GameSceneInfo.FriendAbilityInfoTable.Length; ++i)
		{
			// Skips the same rows as the summing loop, so with non-negative inputs the walk always
			// stops on a row.
			if(excludeType == GameSceneInfo.FriendAbilityInfoTable[i].type)
				continue;
			if(dump < GameSceneInfo.FriendAbilityInfoTable[i].randomValue)
			{
				info.mType = GameSceneInfo.FriendAbilityInfoTable[i].type;				
				// Type 15 always gets a value of 1; every other type gets 1 + randomValue % 4,
				// which is 1 to 4 for non-negative input (57 gives 2).
				if( 15 == info.mType)	// 보호막
					info.mValue = 1;
				else
					info.mValue = 1 + (randomValue%4);
				
				return true;
			}
			// Subtracting the passed row's weight moves the remainder into the next row's range.
			dump -= GameSceneInfo.FriendAbilityInfoTable[i].randomValue;
		}				
		// Reached only when the walk ends without a hit, leaving info unchanged.
		return false;
	}
	
	// 캐릭터 카테고리 체크
	public static bool IsCharacter(int type)
	{
		// True when the bits selected by Define.ITEM_CATEGORY_MASK are all zero.
		return (Define.ITEM_CATEGORY_MASK & type) == 0 ? true : false;
	}
	
	// 친구 카테고리 체크
	public static bool IsFriend(int type)
	{
		// The masked bits must equal 65536 (0x10000) exactly.
		return (Define.ITEM_CATEGORY_MASK & type) == 65536 ? true : false;
	}
	
	public static bool IsWeapon(int type)
	{
		// Uses the same test as IsCharacter, so the two return the same result for any type.
		return (Define.ITEM_CATEGORY_MASK & type) == 0 ? true : false;
	}
	
	// 아이템 카테고리 체크
	public static bool IsItem(int type)
	{
		// The masked bits must equal 196608 (0x30000) exactly.
		return (Define.ITEM_CATEGORY_MASK & type) == 196608 ? true : false;
	}
}
