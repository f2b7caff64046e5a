using UnityEngine;
using System;

/// <summary>
/// Codes are grouped by task in blocks of 100. Unvalued members count up from the previous explicit
/// value, so a run must stay below the next block's start.
/// </summary>
public enum EErrorCode { 
	eEC_NO_ERROR						= 0, 
	eEC_UNKNOWN_SOCKET					= 1,
	eEC_NOT_ALLOC_PLAYER				= 2,
	eEC_INVALID_AUTH_KEY				= 3,
	
	// custom
	eEC_DBTASK_SCRIPT_GET_MISSIONLIST_ERROR = 50, // 네트워크 스크립트로 처리하는 경우
    eEC_DBTASK_GET_EVENTAWARDINFO_ERROR = 51,
    eEC_DBTASK_GET_ATTENDANCEAWARDINFO_ERROR = 52,
    eEC_SCRIPT_ERROR = 53,

	eEC_DBTASK_LOGIN_ERROR				= 100, 
	eEC_INVAILD_PLATFORM_ID				= 101, 
	eEC_INVAILD_DEVICE_ID				= 102, 
	
	eEC_DBTASK_GET_USERINFO_ERROR		= 200, 
	eEC_DBTASK_GET_ITEMLIST_ERROR		= 300, 
	
	
	// 400	
	eEC_DBTASK_BUY_ITEM_ERROR			= 400, 
	/// <summary>
	/// These follow 400 implicitly as 401 to 405.
	/// </summary>
	eEC_CS_R_BUY_ITEM_NOT_ENOUGH_CASH,			//401
	eEC_CS_R_BUY_ITEM_NOT_ENOUGH_MONEY,			//402
	eEC_CS_R_BUY_ITEM_INVALID_CASH,				//403
	eEC_CS_R_BUY_ITEM_INVALID_MONEY,			//404	
    eEC_CS_R_BUY_ITEM_INVALID_COIN,				//405	
	eEC_DBTASK_EQUIP_ITEM_ERROR			= 500, 
	
	
	// 600
	eEC_DBTASK_USE_ITEM_ERROR			= 600, 
	/// <summary>
	/// This takes 601 implicitly.
	/// </summary>
	eEC_CS_R_USE_ITEM__NOT_ENOUGH_COIN,			//601
	
	//700
	eEC_DBTASK_ADD_CASH_ERROR			= 700, 
	eEC_DBTASK_ADD_MONEY_ERROR			= 800, 
	eEC_DBTASK_ADD_EXP_ERROR			= 850,	//#define	2014.07.15
	
	eEC_DBTASK_BUY_COIN_ERROR			= 900,
	eEC_DBTASK_SUBTRACT_COIN_ERROR		= 1000,	//#define	2014.07.15
	
	// 1000
	eEC_CS_R_START_GAME__NOT_ENOUGH_COIN = 1001,	//#define	2014.07.15
	
	// 1100
	eEC_DBTASK_GET_MESSAGELIST_ERROR	= 1100,
	eEC_DBTASK_INS_MESSAGE_ERROR		= 1200,
	eEC_DBTASK_INS_MESSAGE_INVALID_RECV_PLATFORMUSERID = 1201,
	eEC_DBTASK_INS_MESSAGE_RECV_USER_DEPOSITORY_IS_FULL = 1202,
	eEC_DBTASK_DEL_MESSAGE_ERROR		= 1300,
	
	// 1400
	eEC_DBTASK_CHARGE_COIN_ERROR		= 1400,
	/// <summary>
	/// These take 1401 and 1402 implicitly.
	/// </summary>
	eEC_CS_R_CHARGE_COIN__COIN_IS_FULL,			//1401
	eEC_CS_R_CHARGE_COIN__NOT_REFRESH_TIME,		//1402
	
	// 1500
	eEC_DBTASK_GET_FRIENDSCORELIST_ERROR = 1500,
	
	// 1600
	eEC_DBTASK_GET_SAVEFILE_ERROR		= 1600, 
	/// <summary>
	/// This takes 1601 implicitly.
	/// </summary>
	eEC_CS_R_SEND_SAVEFILE__INVALID_FRIENDLIST_CNT,	// 1601
	
	// 1700
	eEC_DBTASK_INS_SAVEFILE_ERROR		= 1700, 
	/// <summary>
	/// This takes 1701 implicitly.
	/// </summary>
	eEC_CS_R_SEND_SAVEFILE__INVALID_BINARY_SIZE,	// 01701
	
	// 1800
	eEC_DBTASK_SET_INVITE_MESSAGE_BLOCK_ERROR	= 1800, 
	eEC_DBTASK_GET_INVITE_MESSAGE_LOG_ERROR		= 1900, 
	
	// 2000
	eEC_DBTASK_GET_AUTHKEY_ERROR = 2000,
	eEC_CS_S_ENFORCE_LOGOUT__MEMORY_MODULATION = 2001, 	// 화폐값이 변조의심

	// 2,100
	eEC_DBTASK_EVENTAWARDINFO_ERROR = 2100,
	/// <summary>
	/// These take 2101 and 2102 implicitly.
	/// </summary>
	eEC_CS_S_GET_EVENTAWARDINFO_HAVE_NO_EVENTAWARDINFO,	// 2101
	eEC_CS_S_GET_EVENTAWARDINFO_NOT_ENOUGH_TICKET,				// 2102
	
	// 2200~2400
	eEC_DBTASK_UPD_ROLLBOOK_ERROR = 2200,
	eEC_DBTASK_WITHDRAW_GAME_ERROR = 2300,
	eEC_DBTASK_GET_MISSIONLIST_ERROR = 2400,
	
	// 2500~2700
	eEC_DBTASK_INS_MISSIONINFO_ERROR = 2500,		// 미션추가오류
	eEC_DBTASK_UPD_MISSIONINFO_ERROR = 2600,		// 미션보수오류
	eEC_DBTASK_DEL_MISSIONINFO_ERROR = 2700,		// 미션삭제오류	
	
	// 2800
	eEC_DBTASK_UPGRADE_BONUSABILITY_ERROR = 2800,	// 보너스 기능 획득 오류
	
	// 2900
	eEC_DBTASK_INS_TODAYMISSION_ERROR = 2900,		// 오늘 미션 추가 오류
	/// <summary>
	/// This takes 2901 implicitly.
	/// </summary>
	eEC_CS_R_GET_TODAYMISSION_SCRIPT_ERROR,			// 스크립트에 문제 생김

	// 9,000
	eEC_DBTASK_INS_FRIEND_ERROR = 9000,
	
};

// 미션
public enum EMissionSyncState	{
	eMSS_None		= 0,
	eMSS_Add,
	eMSS_Update,
	eMSS_Delete
};


#region START_GAME
// 게임시작시 코인토큰
public enum EGameInfoType	{
	eGIT_None		= 0,
	eGIT_Ticket		//게임을 하기위한 기본 비용
};
#endregion START_GAME

#region COIN_SHOP
// EItemShopBtnType: declared in ItemBtnScr.cs, its only user.
#endregion COIN_SHOP	

#region FRIEND_LEVEL_UP
public enum EFriendLevelUpBuyBtnType	{
	eFLUB_Cash		= 0,
	eFLUB_Money
};
#endregion FRIEND_LEVEL_UP

#region CHARACTER_LEVEL_UP
public enum ECharLevelUpBuyBtnType	{
	eCLUB_Cash		= 0,
	eCLUB_Money
};
#endregion CHARACTER_LEVEL_UP	

#region SPECIAL_MISSION
// 특수미션
public enum EMissionType	{
	eMT_None		= 0,
	eMT_Today,
	eMT_Event,
	eMT_Normal,

	// Mission ids, not kinds: CharLevelUpBuyBtn refreshes the two spend-cash missions after a
	// purchase, as the pet shop does with 15 and 14.
	eMT_BuyOneWeapon	= 15,
	eMT_UseOneWeapon	= 14,
}
#endregion SPECIAL_MISSION

// 아이템구매 종류 상세
public enum EItemValueType	{
	eIVT_None		= 0,
	eIVT_Level,		// 레벨
	eIVT_Cnt,		// 수량
	eIVT_Cash,		// 카트
	eIVT_Money,		// 돈
	eIVT_Coin,		// 코인
};

#region OPTION_SCREEN
// 게임옵션
public enum EUIPanel	{
	// Not a panel, so it has no slot in gUIPanelInfo; sent to MissionDetailPanel.InitPopupPanel,
	// where as a mission id it matches none.
	eUIP_BLANK		= -1,
	eUIP_None		= 0,
	eUIP_Title,
	eUIP_MenuButton,
	eUIP_Rank,
	eUIP_MsgDepo,
	eUIP_ItemShop,
	eUIP_CharShop,
	eUIP_FriendShop,
	eUIP_Record,
	eUIP_Result,
	eUIP_MyState,
	eUIP_CashPurchase,
	eUIP_MoneyPurchase,
	eUIP_CoinPurchase,
	eUIP_InforMsg,
	eUIP_LogMsg,
	eUIP_RankUp,
	eUIP_BestRecord,
	eUIP_GameLoading,
	eUIP_Progress,
	eUIP_CharLevelUpPanel,		//캐릭터 레벨
	eUIP_FriendLevelUpPanel,	//프렌드 레벨
	eUIP_StipulationPanel,
	eUIP_OptionPanel,
	eUIP_NoticePanel,
	eUIP_EventPanel,
	eUIP_CardPanel,
	eUIP_AwardPanel,
    eUIP_LevelUpPanel,
    eUIP_VersusPanel,   //VX용.
	eUIP_RollBookPanel,
	eUIP_MissionPanel,
	eUIP_MissionDetailPanel,
	eUIP_MissionAwardPanel,
	eUIP_WeekResultPanel,
	eUIP_TranDepoPanel,
	eUIP_TranRankList,
	
	/// <summary>
	/// eUIP_Cnt equals the number of panel ids above it, eUIP_None included and eUIP_BLANK (-1) not.
	/// Keep it last and add new panels above it so it stays usable as an array size.
	/// </summary>
	eUIP_Cnt		
};

// UI 패널의 상태
public enum EUIPanelState	{
	eUIPS_Off		= 0,
	eUIPS_On,
	eUIPS_Popup,		// 팝업창이 켜진 상태이면 ..
	eUIPS_Progress,		// 대기
};

// 미션 진행
public enum EMissionProgressState	{
	eMPS_None		= 0,
	eMPS_Progressing,
	eMPS_Completed,
};

// 미션 조건 종류
public enum EMissionConditionType	{
	eMCT_None				= 0,
	
	eMCT_BestRecord			= 1,						// 최고기록			
	eMCT_TotalDistance		= 2,						// 누적 이동 거리
	eMCT_TotalPlayTime		= 3,						// 누적 플레이 시간						//못지원
	eMCT_TotalPlayCnt		= 4,						// 누적 플레이 횟수
	eMCT_PlayerLevel		= 5,						// 플레이어 레벨
	eMCT_InviteFriendCnt	= 6,						// 초대한 친구 수
	eMCT_TotalScore			= 7,						// 누적 점수 
	eMCT_TotalVsCnt			= 8,						// 누적 대결수
	eMCT_RecentRecord		= 9,						// 최근기록
	
	eMCT_MonsterKillCnt		= 10,						// 몬스터 처치
	eMCT_BossKill			= 11,						// 보스 처치
	eMCT_PlayCnt			= 12,						// 누적 플레이횟수
	
	eMCT_Gold				= 13,						// 획득 골드
	eMCT_ItemSlow			= 14,						// 아이템(슬로우) 사용
	eMCT_ItemMeteo			= 15,						// 아이템(메테오) 사용
	eMCT_ItemChange			= 16,						// 아이템(체인지) 사용
	eMCT_ItemRobrn			= 17,						// 아이템(로브런) 사용
	eMCT_ItemRunsh			= 18,						// 아이템(런샷) 사용
	eMCT_Cash				= 19,						// 획득 캐시
	eMCT_Completed			= 20,						// 전체 미션 완료
	
	eMCT_AliceNum			= 21,						// 앤리스 보유수
	eMCT_FriendNum			= 22,						// 프렌드 보유수
	
    //여기까지 로컬매치
	
	eMCT_Cnt		
};

public enum EGameOption	{
	eGO_None		= 0,
	eGO_BackMusic		,
	eGO_EffectSound		,
	eGO_DirectionKey	
};	

public enum EHUDOptionPanelBtnType	{
	eHOBT_None		= 0,
	eHOBT_LeftScroll,
	eHOBT_RightScroll,	
};

public enum EOptionHUDPosition	{
	eOHP_LeftHand		= 0,
	eOHP_BothHands		,
	eOHP_RightHand		
};	

public enum EOptionPanelSensitivityBtnType	{
	eOSBT_None		= 0,
	eOSBT_LeftScroll,
	eOSBT_RightScroll,	
};

public enum EStipulationPosition	{
	/// <summary>
	/// Numbering starts at 1, so a default value of 0 matches no named position.
	/// </summary>
	eSP_Left		= 1,
	eSP_Right		
};

// 공지
public enum EScriptType	{
	eET_None				= 0,

	eET_EventAward			=1,
	eET_AttendanceAward     =2,
	
	eET_Mission             =3
};

public enum EEventPanelState	{
	eEPS_None		= 0,
	eEPS_On, // 디폴트 On
	eEPS_EventInfo,
	eEPS_Progress,
};

// 보상획득: 보상내용은 서버가 따로 알려줌
public enum EAwardType 
{
	eAT_None		= 0,
    eAT_Money,
	eAT_Item,
	eAT_Cash,
	eAT_Exp,
	eAT_Coin,
	eAT_Ticket,
	/// <summary>
	/// eAT_Cnt is 7, counting eAT_None, and must stay last.
	/// </summary>
	eAT_Cnt
}

public enum EAwardPanelState	{
	eAPS_Init		= 0,	// 디폴트
	eAPS_Select,
	eAPS_ShowAwardDlg,			

};
#endregion OPTION_SCREEN

// 미션바
public enum EMissionBarBtnType	{
	/// <summary>
	/// Numbering starts at 1, so 0 has no named member here.
	/// </summary>
	eMBT_Mission		= 1,		// eMBT_None 은 UI_Mission_Backwall
	eMBT_Tutorial,
	eMBT_RollBook,
};

// 팝업창의 버튼
public enum EPopupDlgBtnType	{
	ePBT_None		= 0,
	ePBT_YesNo,
	ePBT_Ok,
	ePBT_LinkYesNo,
	ePBT_FriendAbilityChanged,	// PopupDlgType._PanelName 과 패널 이름이 같아줘야함 
	ePBT_FriendAbilityLevelUp,	// PopupDlgType._PanelName 과 패널 이름이 같아줘야함 	

}

/// <summary>
/// ePBV_Yes and ePBV_Ok are both 1, so they cannot be told apart at run time. A switch listing both
/// as case labels will not compile.
/// </summary>
public enum EPopupDlgBtnValue	{
	ePBV_No		= 0,
	ePBV_Yes	= 1,
	ePBV_Ok		= 1,
};

public enum EHudEventGageState	{
	eHES_Normal		= 0,
	eHES_FireEvent	,
	eHES_EventTime	
};

public enum EHudQuitPanelBtnType	{
	eHQB_None		= 0,
	eHQB_Yes		,
	eHQB_No		
};

// EHudTutorialQuitPanelBtnType: declared in TutorialQuiMenuBtn.cs.

/// <summary>
/// There is no None member, so a default value of 0 means UseBaton.
/// </summary>
public enum EHudPropPanelBtnType {
	UseBaton=0,
	UseToken,
	UseCash,
	UseRMB,
	DontUse
};

public enum EHudGamePanelDirectionKeyBtnType	{
	eHGDK_None	= 0,
	eHGDK_Left	,
	eHGDK_Right		
};

public enum EHudShopMsgItem	{
	eHSM_None	= 0,
	eHSM_BOC,
	eHSM_MOS	
};

public enum EHudMenuPanelBtnType	{
	eHBT_None		= 0,
	eHBT_Return		,
	eHBT_Replay		,
	eHBT_GoHome		
};

public enum EHudGamePanelItemBtnType	{
	eHGBT_None		= 0,
	eHGBT_Left		,
	eHGBT_Right		
};

public enum EHudGamePanelItemBtnState	{
	eGIS_Normal		= 0,
	eGIS_CoolTime	,
	eGIS_SpotLight	
};

public enum EHudEffectPanelFilledSpriteMsgState	{
	eHFS_None		= 0,
	eHFS_FadeIn		,
	eHFS_Stay		,
	eHFS_StayOut		
};

public enum EScrollBarState	{
	eSBS_None						= 0,
	eSBS_TopToBottomDrag			,		//시작-다운
	eSBS_TopToBottomUpdateReady		,		//시작-업데이트
	eSBS_BottomToTopDrag			,
	eSBS_BottomToTopUpdateReady		
};

public enum EUIPanelCmd	{
	eUIPC_None		= 0,
	eUIPC_InitPanel	,
	eUIPC_Open		,
	eUIPC_Close		,
	eUIPC_OpenPopup	,
	eUIPC_ClosePopup,
	eUIPC_ProgressOn,
	eUIPC_ProgressOff	
};

public enum EUIState	{
	eUIS_None		= 0,
	eUIS_Title		,
	eUIS_Rank		,
	eUIS_MsgDepo	,
	eUIS_ItemShop	,
	eUIS_CharShop	,
	eUIS_FriendShop	,
	eUIS_Record		,
	eUIS_Result		,
	eUIS_GameLoading,
	eUIS_tranDepoPanel,
	eUIS_tranRankList
};

public enum EGunState	{
	eGS_Stop		= 0,
	eGS_Run			
};

public enum EBlendMode	{
	eBM_Soft		= 0,
	eBM_Hard		
};

public enum EGunLocation	{
	eGL_Lobby		= 0,
	eGL_Game		
};

public enum EFriendClass {
	eFC_None = 0,
	eFC_S,
	eFC_A,
	eFC_B,
}

public enum EItemCategory
{
	/// <summary>
	/// Friend is 0x10000 and Item is 0x30000, so Item also contains Friend's bit. Compare
	/// categories for equality rather than testing bits.
	/// </summary>
	ePIC_Char = 0x00000000,				/// 앨리스
	ePIC_Friend = 0x00010000,			/// 친구들
	ePIC_Item = 0x00030000				/// 아이템들
}

public enum EBonusAbility	{
	eBA_None		= 0,
	eBA_ScoreUp		,		// 10%
	eBA_MoneyUp		,		// 10%
	eBA_ExpUp				// 10%
}

/// <summary>
/// Each login step's value is its position, so inserting a step renumbers all later ones.
/// </summary>
public enum ELoginState {
	eLS_None = 0,													
	eLS_LoadGameInfo,													//네트워크 모듈 초기화
	eLS_InitMyInfo,														//유저 정보 초기화
	eLS_GetGateInfo,													//IP, Port 정보 가져오기
	eLS_LoadPlatformUserInfo,											//플랫폼 회원 여부 확인
	eLS_LoadPlatformFriendInfo,											//플랫폼 친구 리스트 받아오기
	eLS_LoginPlatform,													//서버에 로그인 요청
	eLS_TouchWait,
	eLS_Stipulation,
	eLS_LoginGameServer,												//서버에서 로그인 받을때까지 기다리는 상태
	eLS_LoadScriptFromDB,
	eLS_LoadUserInfo,													//유저 프로필 정보 받아오기
	eLS_LoadItemInfo,													//치장 아이템 정보 받아오기
	eLS_LoadMsgLog,														//메시지 전달 여부 받아오기
	eLS_LoadMission,													//미션
	eLS_MoveFirstMenu,
	eLS_RollBook,
	eLS_Completed
};

public enum MATCH_KIND
{
	QUICK,
	FRIEND,
	INVITE,
	/// <summary>
	/// MAX is 3, the count of match kinds, and must stay last.
	/// </summary>
	MAX
}

/// <summary>
/// These are byte offsets into the packet header: SIZE 0, MSG_CODE 2, FUNC_CODE 4, RESULT 6,
/// ERROR_CODE 8 and UID 12. ERROR_CODE is four bytes wide, and changing any field's width shifts
/// every later offset.
/// </summary>
public enum HEDER_OFFSET
{
	SIZE= 0,
	MSG_CODE = SIZE + sizeof(UInt16),
	FUNC_CODE = MSG_CODE + sizeof(UInt16),
	RESULT = FUNC_CODE + sizeof(UInt16),
	ERROR_CODE = RESULT +sizeof(UInt16),
	UID = ERROR_CODE + sizeof(UInt32)
}
