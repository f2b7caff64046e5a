/*
 * Holds the game's shared tuning values, lookup tables and per-run play state as static fields of
 * GameSceneInfo, together with the serializable row classes those tables are built from. None of
 * it has behaviour of its own: other components read and write the statics directly, so a value
 * one script sets, such as BulletDamage written by Gun.BulletInit, is seen by every other reader.
 * The table arrays start as null and must be filled before code that scans them runs. HUD passes
 * the Play counters through JTool decryption before showing them, so they hold encoded rather than
 * plain numbers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemInfo{
	
	public int itemType;
	public float itemRate;
	public float rateLow;
	public float rateHigh;
	
}

[System.Serializable]
public class FriendInfo{
	
	public int type;
	public int model;
	public eFriendActionType actionType;
	public string name;
	public int grade;
	public string icon;
	public int openType;
	public int openValue;
	public string message;
	public string desc;
	
	public int levelCount;
	public FriendLevel[] friendLevel;
	public FriendEquipInfo[] friendEquip;
}

[System.Serializable]
public class FriendLevel {
	
	public int level;
	/// <summary>
	/// Hashtable is untyped, so any value read from paramTable comes back as object and needs a
	/// cast by the reader.
	/// </summary>
	public Hashtable paramTable;
}

[System.Serializable]
public class FriendEquipInfo{
	
	public int level;
	public int head;
	public int weaponLeft;
	public int weaponRight;
	public int armLeft;
	public int armRight;
	public int money;
	public int cash;
}

[System.Serializable]
public class FriendEquipModel{
	
	public int type;
	public string partName;
}

[System.Serializable]
public class FriendAbilityInfo{
	
	public int type;
	public int maxLevel;
	
	public float[] level;
	
	public int randomValue;
}

/// <summary>
/// Gun.BulletInit uses the first row whose playerType equals (int)GameSceneInfo.PlayerType and
/// whose level equals the capped level, then copies its damage, timing and shot count.
/// </summary>
[System.Serializable]
public class BulletInfo{
	
	public int playerType;
	public int bulletType;
	public int level;
	public int damage;
	/// <summary>
	/// Gun uses timeNormal as the wait between bursts and timeInter as the gap between shots inside
	/// a burst, both measured in accumulated Time.deltaTime seconds.
	/// </summary>
	public float timeNormal;
	public float timeInter;
	/// <summary>
	/// Gun reads bulletName[i] for every i below shotCount and matches it against prefab names by
	/// substring, so bulletName needs at least shotCount entries.
	/// </summary>
	public int shotCount;
	public string[] bulletName;
	public float speed;
	public float scale;
	 
	public int money;
	public int cash;
	public int openType;
	public int openValue;
	
	public float specialAbility;
}


/// <summary>
/// Every row whose playerType matches lowers a requested bullet level above its maxLevel down to
/// maxLevel, so when several rows match, the smallest cap wins.
/// </summary>
[System.Serializable]
public class BulletMaxLevel{
	
	public int playerType;
	public int maxLevel;
}

[System.Serializable]
public class EventInfo{
	
	public int eventType;
	public int rate;
	public int rateLow;
	public int rateHigh;
	
	public bool isTime;
	public float length;
	
	public float pre;
	public float finish;
	
	public float speed;
}

[System.Serializable]
public class EnemyModelInfo{
	
	public string name;
	public string ani_run;
	public string ani_attack;
	public string ani_hit;
}

[System.Serializable]
public class EnemyInfo{
	
	public int modelType;
	
	public int HP;
	public int Point;
	public float Scale;
	public float collision;
	
}

[System.Serializable]
public class BossInfo{
	
	public int killCount;
	public int type;
	public int level;
}

[System.Serializable]
public class BossLevelInfo{
	
	public int type;
	public int level;
	public Hashtable paramTable;
}

[System.Serializable]
public class WaveInfo{
	public int count;
	public int action;
	public int coinRate;
	public int itemRate;
	public int itemSpawnType;
	public float patternWeight;
	
	public int patternCount;
	public int[] patternType;
}

[System.Serializable]
public class PatternInfo{
	public int index;
	public int type;
	public int batchType;
	
}

[System.Serializable]
public class BatchInfo{
	
	public int[] slot;
}

[System.Serializable]
public class ItemSpawnInfo{
	
	public int spawnType;
	public int itemRate;
	public int coinRate;
	public int jewelType;
	public Vector3 position;
	public bool isOut;
}

	
[System.Serializable]
public class PointResult {
	
	public float point;
	
	public Vector3 position;
};

[System.Serializable]
public class GameSceneInfo : MonoBehaviour {
	
	//GameSceneType
	public static readonly int GST_NORMAL = 0x1;
	/// <summary>
	/// Like GST_NORMAL above, each scene type is a distinct power of two, so types can be combined
	/// and tested as bit flags in GameSceneType; RUSH with PAUSE, for example, gives 0x2 | 0x10 =
	/// 0x12.
	/// </summary>
	public static readonly int GST_RUSH = 0x2;
	public static readonly int GST_SLOW = 0x4;	
	public static readonly int GST_DEATH = 0x8;
	public static readonly int GST_PAUSE = 0x10;
	public static readonly int GST_EVENT = 0x20;
	
	/// <summary>
	/// Static fields live for the whole run and are not reset by scene loads, so each of these
	/// keeps whatever a previous game left in it until code assigns it again.
	/// </summary>
	public static bool DontChangeStage = false;
	public static bool isFirstStage = true;
	public static bool isScriptLoad = false;
	//플레이어 정보
	public static ePlayerType PlayerType = ePlayerType.Normal;
	public static float PlayerSpecialAbility = 0;
	//인게임 설정
	//stage
	public static int StageType = 1;
	/// <summary>
	/// This is only a starting value: Gun.BulletInit overwrites it with the damage of the selected
	/// BulletInfo row, so the last gun initialised decides the shared value.
	/// </summary>
	public static int BulletDamage = 10;
	public static int LobbySpeed = (int)4;
	public static float PlaySpeedStart = 24f;
	public static float PlaySpeedInc = 0.5f;
	public static float PlaySpeedMax = 40f;
	public static float PlaySpeedIncDistance = 2000f;
	public static float PatternCheckDistance = 30f;
	public static float PatternIntervalDistance = 5f;
	public static float ComboCheckTime = 0.5f;
	public static float CloseCombo15 = -10f;
	public static float CloseCombo2 = -5f;
	public static float BossLevelDistance = 2000f;
	public static int BossMaxLevel = 10;
	public static float RushSpeedMax = 55f;
	public static float RushSpeedInc = 5f;
	public static float RushSpeedDec = 0.4f;
	public static float RushDistance = 100f;
	public static float MagnetTime = 10f;
	public static float MagnetSize = 8f;
	public static float CoinGatherSize = 1.5f;
	public static float CoinGatherSizeElf = 3.0f;
	public static float MaxShotTime = 10f;
	
	public static float SlowActionTime = 4f;
	public static float SlowSpeed = 6.0f;
	public static float SlowSpeedDec = 6.0f;
	public static float SlowCoolTime = 15f;
	public static int SlowUseMaxCount = 3;
	
	public static float MeteoCoolTime = 10f;
	public static int MeteoUseMaxCount = 5;
	
	public static float ObstacleRespawn = 10f;
	public static bool UseVibrate = true;
	
	public static float PanelTime = 10f;
	public static float PanelShotDelay  = 0.3f;
	
	public static bool passiveRushLion = false;
	public static bool passiveIncItemTime = false;
	public static bool passiveShield = false;
	public static bool passiveDecCoolTime = false;
	public static bool passiveChange = false;
	public static bool passivePresent = false;
	public static float passiveRushDistance = 500;
	
	//event
	public static float EventDistance = 100f;
	public static float EventSpeedInc = 0.05f;
	public static int EventCountMax = 35;
	public static int EventCoinBoxCount = 10;
	public static int EventTimeAttackCount = 0;
	
	//vsMode
	public static bool VsMode = false;
	public static float VsModeScore = 100;
	public static string VsBossTexturePath = null;
	public static float VsBossDistance = 500;
	public static int VsModeLimit = 1000;
	public static float VsFriendCheckDistance = 50f;
	
	
	//학원메쓰 스킬
	public static float SA_DropRateCoin  	  	 = 0;
	public static float SA_DropRateItem		 = 0;
	public static float SA_ExtDistanceBoss	 = 0;
	public static float SA_ExtDistanceBonusEvent  = 0;
	public static float SA_ExtTimeMagnet		 = 0;
	public static float SA_ExtTimePanel		 = 0;
	public static float SA_ExtDistanceRush	 = 0;
	public static float SA_IncObstacleScore	 = 0;
	public static float SA_IncComboScore		 = 0;
	public static float SA_IncCloseComboDistance= 0;
	public static float SA_WaveMakeJewel		 = 0;
	public static float SA_WaveMakeBonusBox	 = 0;
	public static float SA_IncScore			 = 0;
	public static float SA_IncExp				 = 0;
	public static int      SA_Shield			 = 0;
	public static float SA_ObstacleScaleDown	 = 0;
	public static float SA_DecSpeedInc		 = 0;
	
	//friend
	public static FriendInfo[] FriendInfoTable = null; 
	public static int[] FriendSlot = null;		
	public static FriendEquipModel[] FriendEquipModelTable = null;				
	public static FriendAbilityInfo[] FriendAbilityInfoTable = null;
	
	//bullet
	public static BulletInfo[] BulletInfoTable = null;
	/// <summary>
	/// Gun.BulletInit logs an error when this table or BulletInfoTable is null or empty and scans
	/// both linearly, so row order matters only where several BulletInfo rows match.
	/// </summary>
	public static BulletMaxLevel[] BulletMaxLevelTable = null;
	
	//event
	public static EventInfo[] EventInfoTable = null;
	public static int EventRateTotal = 0;
	
	//enemy
	public static EnemyModelInfo[] EnemyModelInfoTable = null;
	public static EnemyInfo[] EnemyInfoTable = null;
	
	//boss
	public static BossInfo[] BossInfoTable = null;
	public static BossLevelInfo[] BossLevelInfoTable	= null;
	 
	//wave 
	public static WaveInfo[] WaveInfoTable = null;	
	public static PatternInfo[] PatternInfoTable = null;	
	public static BatchInfo[] BatchInfoTable = null;
	
	//play
	public static int GameSceneType = GST_NORMAL;
	
	public static int PlaySpeed =0;
	
	/// <summary>
	/// HUD decrypts PlayDistance with JTool.DecryptFloat, and PlayScore and PlayMoney with
	/// JTool.DecryptInt, so reading these fields directly gives the encoded form, not the number
	/// shown on screen.
	/// </summary>
	public static int PlayDistance = 0;
	public static int PlayDistanceDelta = 0;
	public static int PlayScore = 0;
	public static int PlayMoney = 0;
	public static int PlayExp = 0;
	
	
	public static int SlowCount = 10;
	public static int MeteoCount = 10;
	
	
	public static int BossNowIndex =0;
	
	
	
}
