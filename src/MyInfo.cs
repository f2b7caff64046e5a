/*
 * Holds the game's global state as static fields: startup flags, the server address, feature
 * switches, network result lists and the player's info objects, which other code such as
 * MissionManager and RewardManager reads directly. Init builds the player objects once, guarded by
 * gbInitGame, and InitOption builds the option info; until they run, object fields without
 * initializers stay null.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

[System.Serializable]
public class MyInfo : MonoBehaviour
{
	[System.NonSerialized]
	public static bool			gbInitGame = false;
	[System.NonSerialized]
	public static bool			gbInitOption = false;
	[System.NonSerialized]
	public static bool			gbGameQuit = false;

	[System.NonSerialized]
	public static bool			gbInitNetwork = false;
	[System.NonSerialized]
	public static bool			gbFirstLogin = true;

	[System.NonSerialized]
	public static bool			gbSaveGameResult = false;
	[System.NonSerialized]
	public static bool			gbInitWithoutNetwork = false;
	
	[System.NonSerialized]
	public static bool			gbCheckRollBook = false;
	
	[System.NonSerialized]
	public static bool			gbShowTutorial = false;
	
	[System.NonSerialized]
	public static bool			gbPopupLock = false;
	
	/// <summary>
	/// The game server: GAME_SERVER=IP[:PORT] from the environment, else this machine; port 10001 (the
	/// game server stand-in, stubs/Server); the device build's address is not used here.
	/// </summary>
	[System.NonSerialized]
	public static string		gLoginServerIP = ServerSetting()[0]; 
	[System.NonSerialized]
	public static int			gLoginServerPort = int.Parse(ServerSetting()[1]);

	static string[] ServerSetting()
	{
		string s = System.Environment.GetEnvironmentVariable("GAME_SERVER");
		// The default port is appended after any given value, so a GAME_SERVER of "host:9000"
		// becomes "host:9000:10001" and index 1 yields 9000; with only a host, index 1 is 10001.
		// int.Parse throws during static initialization if that part is not a number.
		return ((string.IsNullOrEmpty(s) ? "127.0.0.1" : s) + ":10001").Split(':');
	}

	[System.NonSerialized]
	public static bool			gbShowStipulation = true;
	
	[System.NonSerialized]
	public static bool			gUseNetwork = false;
	[System.NonSerialized]
	public static bool			gUseKakao = false;
	[System.NonSerialized]
	public static bool			gUseIAP = false;
	[System.NonSerialized]
	public static eGameMode		gGameMode = eGameMode.eGM_Normal;

	[System.NonSerialized]
	public static int			gVersusWinUserID = -1;
	[System.NonSerialized]
	public static int			gVersusLoseUserID = -1;
	
	[System.NonSerialized]
	public static List<KakaoFriendInfo>	gKakaoAppFriendList = new List<KakaoFriendInfo>();

	[System.NonSerialized]
	public static List<KakaoFriendInfo>	gKakaoFriendList = new List<KakaoFriendInfo>();
	
	[System.NonSerialized]
	public static List<RankInfo>		gNetworkRankInfoList    = new List<RankInfo>();
	[System.NonSerialized]
	public static List<MsgInfo>			gNetworkMsgInfoList		= new List<MsgInfo>();
	[System.NonSerialized]
	public static List<MsgLogInfo>		gNetworkMsgLogList		= new List<MsgLogInfo>();
	[System.NonSerialized]
	public static EventAwardInfo		gNetworkEventAwardInfo	= new EventAwardInfo();
	[System.NonSerialized]
	public static SWeekRecordInfo		gNetworkMyWeekRecordInfo	= new SWeekRecordInfo();
	[System.NonSerialized]
	public static List<SWeekRecordInfo>	gNetworkWeekRecordInfo	= new List<SWeekRecordInfo>();
	[System.NonSerialized]
	public static RewardInfo			gNetworkWeekRewardInfo	= new RewardInfo();

	/// <summary>
	/// Null until Init runs; gGameOptionInfo is instead created by InitOption.
	/// </summary>
	[System.NonSerialized]
	public static UserInfo		gUserInfo;
	[System.NonSerialized]
	public static CharInventory	gCharInventory;
	[System.NonSerialized]
	public static FriendInventory	gFriendInventory;
	[System.NonSerialized]
	public static ItemInventory	gItemInventory;
	[System.NonSerialized]
	public static VersusFriendInfo	gVersusFriendInfo;
	[System.NonSerialized]
	public static BonusInfo		gBonusInfo;
	/// <summary>
	/// Progress entries that MissionManager updates, syncs and removes in place.
	/// </summary>
	[System.NonSerialized]
	public static List<ProgressMission>	gProgressMission;
	[System.NonSerialized]
	public static bool			gbChargeCoin;
	[System.NonSerialized]
	public static GameOptionInfo	gGameOptionInfo;
	[System.NonSerialized]
	public static GameResultInfo	gRecentGameResultInfo;
	[System.NonSerialized]
	public static UpdateGameResultInfo	gUpdateGameResultInfo;

	[System.NonSerialized]
	public static DateTime			gRankResetTime;
	
	[System.NonSerialized]
	public static PlatformBridge	gPlatformBridge;
	[System.NonSerialized]
	public static PacketProcess	gPacketProcess;
	[System.NonSerialized]
	public static NetworkProxy	gNetworkProxy;


	public static void	Init()
	{	
		// Once gbInitGame is set, which happens only after every object is built, further calls do
		// nothing.
		if(gbInitGame == true)
			return;

		gUserInfo			= new UserInfo();
		gUserInfo.Init();

		gItemInventory		= new ItemInventory();
		gItemInventory.Init();

		gCharInventory		= new CharInventory();
		gCharInventory.Init();

		gFriendInventory	= new FriendInventory();
		gFriendInventory.Init();

		gRecentGameResultInfo = new GameResultInfo();
		gRecentGameResultInfo.Init();


		gUpdateGameResultInfo 	= new UpdateGameResultInfo();
		gVersusFriendInfo		= new VersusFriendInfo();
		gBonusInfo				= new BonusInfo();
		gProgressMission		= new List<ProgressMission>();
		// The rank reset time starts at the Unix epoch.
		gRankResetTime			= new DateTime(1970, 1, 1, 0, 0, 0, 0);

		gbInitGame			= true;
	}

	public static void	InitOption()
	{	
		if(gbInitOption == true)
			return;
		
		gGameOptionInfo		= new GameOptionInfo();
		gGameOptionInfo.Init();		
	}
}
