using System;
using UnityEngine;


/// <summary>
/// Members after TS_Info count up from 1, so TS_Fail is 10. Inserting or reordering a member
/// renumbers every later one, and those numbers are what gets stored.
/// </summary>
[Serializable]
public enum TutorialState
{
    TS_Info              = 1,             // 튜토리얼 단계 (Info)
    TS_Obstacle,                       // 튜토리얼 단계 (장애물)
    TS_Money,                          // 튜토리얼 단계 (동전)
    TS_Solw,                           // 튜토리얼 단계 (슬로우) 
    TS_Shot,                           // 튜토리얼 단계 (대포)
    TS_Friend,                         // 튜토리얼 단계 (친구)
    TS_Dorothy,                        // 튜토리얼 단계 (도로시)
    TS_Boos,                           // 튜토리얼 단계 (보스)
    TS_Runish,                         // 튜토리얼 단계 (도망자)
    TS_Fail,                           // 실패 페이지.
}

/// <summary>
/// These are plain constants held in an enum, so each use needs a cast to int. MAX_PLAYER of 2
/// matches the two-player versus mode.
/// </summary>
[Serializable]
public enum NET_DEFINE
{
    MAX_PLAYER = 2,
    LEN_UTF8NICK = 32,
    MAX_HEADER_LENGTH = 16,
    MAX_PACKET_LENGTH = 8192,
    REFRESH_TICK = 2000,
}
/// <summary>
/// 게임 모드.
/// </summary>
[Serializable]
public enum eGameMode
{
    eGM_Normal,                  // 일반 게임 모드.
    eGM_Versus,                  // 2인용 대결 모드! 
    eGM_TimeAttack,              // 타임어택 모드.
    eGM_GuestLogin,              // 게스트모드.
    eGM_Tutorial,                // 튜토리얼.
}

/// <summary>
/// 보너스 박스 타입.
/// </summary>
[Serializable]
public enum eBonusBoxType
{
    /// <summary>
    /// No member is 0, so an unset field holds a value that is not a box.
    /// </summary>
    BonusB              = 1,
    BonusO              = 2,
    BonusN              = 3,
    BonusU              = 4,
    BonusS              = 5,
}

[Serializable]
public enum eBossBullet
{
    Flame,                   // 화염 구슬
    Fire,                   // 불타는 구슬.
    Overeat,                // 폭식.    
}

[Serializable]
public enum eBossType
{
    Queen,                         // 여왕.
    Rabbit,                        // 토끼.
    King,                          // 왕.
    Worm,                          // 벌레.
    Alice,                         // 앨리스.
    Vs,                            // 배틀 대결.
}

/// <summary>
/// The high part 0x2 keeps these codes apart from friend codes (0x01xxxx) and use-item codes
/// (0x3xxxx). The low part equals the matching ePlayerType value, e.g. Rabbit 0x20002 and
/// ePlayerType.Rabbit 0x02.
/// </summary>
[Serializable]
public enum eBulletType
{
    Normal              = 0x20001,
    Rabbit              = 0x20002,
    Elf                 = 0x20003,
    Witch               = 0x20004,
    Princess            = 0x20005,
}

/// <summary>
/// 동전 박스 타입
/// </summary>
[Serializable]
public enum eCoinBoxType {
    HitCrush,       // 부딪쳤을 때 터지는 박스
    Hit,            // 부딪쳤을 때 열리는 박스.
    Crush,          // 일정 시간 후 터지는 박스.
    Flush,          // 타임어택 때 나오는 박스.
}

/// <summary>
/// 방어하는 객체의 상태.
/// </summary>
[Serializable]
public enum eDefType
{
    /// <summary>
    /// Wait is 0 in this enum, eRushType, eShotType and eSubType, but the later states have
    /// different numbers in each. Return is 3 here and 4 in eSubType, so never cast between them.
    /// </summary>
    Wait = 0,
    ToDef,
    Def,
    Return,
    ToObstacle,
    EventReturn,
    EventWait,
}

[Serializable]
public enum eDropItemType
{
    /// <summary>
    /// The trailing comments give the implicit values. Adding a member before BonusBox shifts every
    /// code after it.
    /// </summary>
    Blank,                  // 0
    CoinBronze,             // 1
    CoinSilver,             // 2
    CoinGold,               // 3
    JewelRuby,              // 4
    JewelEmerald,           // 5
    JewelSapphire,          // 6
    JewelDiamond,           // 7            
    ItemBox,                // 8
    BonusBox,               // 9
}

/// <summary>
/// 이펙트 상태.
/// </summary>
[Serializable]
public enum eEffectState
{
    eS_None,            // 대기 상태.
    eS_Delay,           // 딜레이 상태.
    eS_Run,             // 동작 상태.
    eS_Blend,           // 블렌딩 상태.
}

[Serializable]
public enum eEnemyType
{
    Card = 1,                       // 카드.
    Knight = 2,                     // 기사.
    Scythe = 3,                     // 낫.
    Egg = 4,                        // 알.
    Frog = 5,                       // 개구리.
    Hat = 6,                        // 모자.
    Joker = 7,                      // 조커
}

/// <summary>
/// The blocks do not overlap and together cover 0 to 59 with no gap. Knight's block is declared
/// second but sits last numerically, so no lookup may assume declaration order. Card spans 30
/// values and each other type spans 5, counting both ends.
/// </summary>
[Serializable]
public enum eEnemyTypeRange
{
    CardMin         = 0,
    CardMax         = 29,
    KnightMin       = 55,
    KnightMax       = 59,
    ScytheMin       = 30,
    ScytheMax       = 34,
    EggMin          = 35,
    EggMax          = 39,
    FrogMin         = 40,
    FrogMax         = 44,
    HatMin          = 45,
    HatMax          = 49,
    JokerMin        = 50,
    JokerMax        = 54,
}

[Serializable]
public enum eEquipSlotIndex
{
    /// <summary>
    /// eESI_None is the default 0. Real slots start at 1.
    /// </summary>
    eESI_None = 0,
    eESI_Char = 1,                      // 캐릭터.
    eESI_Friend01 = 2,                  // 친구 1.
    eESI_Friend02 = 3,                  // 친구 2.
}

[Serializable]
public enum eEventType
{
    CoinRush = 0,
    CoinBox,
    BossQueen,
    BossRabbit,
    BossKing,
    BossWorm,
    TimeAttack,
}

/// <summary>
/// The codes run 0x01 to 0x11 with no gap. No member is 0, so default(eFriendAbility) names no
/// ability.
/// </summary>
[Serializable]
public enum eFriendAbility
{
    DropRateCoin            = 0x01,
    DropRateItem            = 0x02,
    ExtDistanceBoss         = 0x03,
    ExtDistanceBonusEvent   = 0x04,
    ExtTimeMagnet           = 0x05,
    ExtTimePanel            = 0x06,
    ExtDistanceRush         = 0x07,
    IncObstacleScore        = 0x08,
    IncComboScore           = 0x09,
    IncCloseComboDistance   = 0x0a,
    WaveMakeJewel           = 0x0b,
    WaveMakeBonusBox        = 0x0c,
    IncScore                = 0x0d,
    IncExp                  = 0x0e,
    Shield                  = 0x0f,
    ObstacleScaleDown       = 0x10,
    DecSpeedInc             = 0x11,
}

[Serializable]
public enum eFriendActionType
{
    Rush            = 0x01,
    Shot            = 0x02,
    Def             = 0x03,
    /// <summary>
    /// 0X04 is the same as 0x04; C# accepts either case.
    /// </summary>
    Sub             = 0X04,
    Lobby           = 0x05,
}

[Serializable]
// 친구의 총알 타입.
public enum eFriendBulletType
{
    Normal          = 0x00,         // 일반 총알.
    Slow            = 0x01,         // 슬로우 총알.
    Splash          = 0x02,         // 스플래쉬 총알 .
    Shockwave       = 0x03,         // 충격 장애물 총알.
    Change          = 0x04,         // 장애물 동전 변경 총알.
}

/// <summary>
/// The codes are hex. SubWizard jumps from 0x010009 to 0x010010, and no member takes 0x01000a to
/// 0x01000f. Stored codes depend on these exact values, so keep them.
/// </summary>
[Serializable]
public enum eFriendType
{
    None            = 0,            // an empty slot or no pet (FriendInventory stores 0).
    RushFarmer      = 0x010001,     // 농부.
    RushPlumber     = 0x010002,     // 배관공.
    RushLion        = 0x010003,     // 사자.
    ShotHammer      = 0x010004,     // 떡갈나무
    ShotPineapple   = 0x010005,     // 파인애플
    ShotCut         = 0x010006,     // 나팔꽃.
    DefFarmer       = 0x010007,     // 밭.
    DefMonkey       = 0x010008,     // 원숭이.
    DefScare        = 0x010009,     // 허수아비.
    SubWizard       = 0x010010,     // 마법사.
    SubMonkey       = 0x010011,     // 원숭이.
    SubToto         = 0x010012,     // 도로시.
}

[Serializable]
public enum eGaugeType
{
    NoLook,                         // 표시 하지 않음.
    FirstLook,                      // 처음에만 표시.
    AlwaysLooK,                     // 계속 표시.
}

[Serializable]
public enum eItemCoinState
{
    Normal = 0,                     // 플레이어에게 충돌하지 않은 상태.
    ToPlayer,                       // 플레이어에게 충돌한 상태.
    ToFriend,                       // 친구에게 충돌한 상태.
}

/// <summary>
/// 아이템 생성 타입.
/// </summary>
[Serializable]
public enum eItemSpawnType 
{
    Jewel = 0,      // 보석.
    Item,           // 아이템.
    Bonus,          // 보너스.
    JewelItem,      // 보석과 아이템
    JewelBonus,     // 보석과 보너스.
    ItemBonus,      // 아이템과 보너스.
    All,            // 모두 섞은 상태.
}

[Serializable]
public enum eItemboxType
{
    Rush        = 0,
    Panel       = 1,
    Magnet      = 2,
}

/// <summary>
/// 카카오 메시지 타입.
/// </summary>
[Serializable]
public enum eKakaoSendMessageType 
{
    eKSMT_None = 0,         // 기본 값.
    eKSMT_Friend,           // 친구에게 보내기.
    eKSMT_AppFriend,        // 앱프렌드에게 보내기.
    eKSMT_Boast,            // 자랑하기.
}

[Serializable]
public enum eKingState
{
    FindPlayer,         // 타겟 찾기.
    MoveSide,           // 타겟이랑 맞추기.
    Rush,               // 돌진
    Return,             // 돌아가기.
}

[Serializable]
public enum eObstacleFixedType
{
    Mushroom        = 0x01,
    Dolmen          = 0x02,
    Cactus          = 0x03,
    Snowman         = 0x04,
}

[Serializable]
public enum eObstacleType
{
    Normal          = 0x01,                 
    Jump            = 0x02,
    CurveLeft       = 0x03,
    CurveRight      = 0x04,
    Fixed           = 0x05,
    CurveRandom     = 0x06,
    Bomb            = 0x07,
    Track           = 0x08,
}

/// <summary>
/// 판넬 상태.
/// </summary>
[Serializable]
public enum ePanelState {
    Appear,             // 등장.
    Shot,               // 총알.
    Disappear,          // 퇴장.    
}

/// <summary>
/// Leading zeros are still decimal in C#. Codes 1 to 7 equal the eEnemyType values one-for-one, and
/// BonusB to BonusS (34 to 38) are the eBonusBoxType values plus 33.
/// </summary>
[Serializable]
public enum ePatternType
{
    EnemyCard           = 01,
    EnemyKnight         = 02,
    EnemyScythe         = 03,
    EnemyEgg            = 04,
    EnemyFrog           = 05,
    EnemyHat            = 06,
    EnemyJoker          = 07,

    ObstacleNormal      = 11,
    ObstacleFixed       = 12,
    ObstacleCurve       = 13,
    ObstacleJump        = 14,
    ObstacleBomb        = 15,
    ObstacleCurveLeft   = 16,
    ObstacleCurveRight  = 17,
    ObstacleTrack       = 18,

    Item                = 31,
    BonusFind           = 32,
    BonusFull           = 33,
    BonusB              = 34,
    BonusO              = 35,
    BonusN              = 36,
    BonusU              = 37,
    BonusS              = 38,
}

/// <summary>
/// 플레이어 액션 타입.
/// </summary>
[Serializable]
public enum ePlayerActionType 
{
    Lobby = 0,          // 로비에서 날아가는 액션.
    Game,               // 게임 진행 도중 날아가는 액션.
    Out,                // 게임 진행 대중 튕겨나온 타입.
    Change,             // 캐릭터 변신.
    Reborn,             // 튕겨나온 캐릭터 재생.
}

[Serializable]
public enum ePlayerIndicator
{
    Rush = 0,           // 러쉬.
    Magnet,             // 자석.
    Panel,              // 판넬.
    RushLion,           // 사자 러쉬.
    Change,             // 변신.
}

[Serializable]
public enum ePlayerType
{
    None                = 0,            // no character (an unset script or shop entry).
    Normal              = 0x01,         // 일반.
    Rabbit              = 0x02,         // 토끼.
    Elf                 = 0x03,         // 요정.
    Witch               = 0x04,         // 마녀.
    Princess            = 0x05,         // 공주.
}

/// <summary>
/// 러쉬 장애물의 상태.
/// </summary>
[Serializable]
public enum eRushType
{
    Wait = 0,
    ToAttack,
    Attack,
    Return,
    Backdown,
    EventReturn,
    EventWait,
    DisAppear,
}

[Serializable]
public enum eRushTypes
{
    RushWait = 0,
    RushMoveToAttack,
    RushAttack,
    RushReturn,
}

/// <summary>
/// 공격하는 객체의 상태.
/// </summary>
[Serializable]
public enum eShotType
{
    Wait = 0,
    ToPlayer,
    Attack,
    Return,
    Damage,
    EventReturn,
    EventWait,
}

/// <summary>
/// 사운드 bgm 타입.
/// </summary>
[Serializable]
public enum eSouncBGM
{
    Menu = 0,
    Play01,
    Play02,
}

[Serializable]
public enum eSoundEffect
{                
    GetMoney03 = 0,
    /// <summary>
    /// 01 is simply 1.
    /// </summary>
    GetMoney04 = 01,
}

[Serializable]
public enum eStageType
{
    Stage01 = 0x01,
    Stage02 = 0x02,
    Stage03 = 0x03,
    Stage04 = 0x04,
    Stage05 = 0x05,
    Stage06 = 0x06,
    Stage07 = 0x07,
    Stage08 = 0x08,
}

/// <summary>
/// 대시 장애물의 상태.
/// </summary>
[Serializable]
public enum eSubType
{
    Wait = 0,
    ToPlayer,
    Attack,
    Damage,
    Return,
    Gather,
    EventReturn,
    EventWait,
}

[Serializable]
public enum eTutorialState
{
    Info = 0,
    MoveOne,        // 한 칸 옆으로 옮기기.
    MoveLong,       // 두 칸 옆으로 옮기기.
    Bullet,         // 총알 쏘기.
    EnemyOne,       // 한 링의 몬스터
    EnemyThree,     // 세 링의 몬스터.
    CloseCombo,     // 한 칸 몬스터로 콤보..
    Combo,          // 두칸 몬스터로 콤보 두번.
    ObstacleFixed,  // 통과할 수 없는 장애물.
    Obstacle,       // 통과할 수 있는 장애물.
    ItemRush,       // 러시 아이템.
    ItemMagnet,     // 자석 아이템.
    ItemPanel,      // 판넬 아이템.
    UseItemMeteo,   // 몬스터에게 쓰는 유즈아이템.
    UseItemFire,    // 장애물에게 쓰는 유즈아이템.
    Friend,         // 친구 목록 설명.
    Finish,         // 완료.
    Fail,           // 실패.

    // A step of the home tutorial (GotoTutorial), not of this one: the cash popup was opened,
    // between 46 (ClosePopupBtn) and 50 (CashPurchasePanelBuyBtn).
    eES_BUY_CURRENCY_END = 48,
}

[Serializable]
// 사용한 아이템 타입.
public enum eUseItemType
{
    Meteo           = 0x30001,
    Fire            = 0x30002,
    RushLion        = 0x30003,
    IncItemTime     = 0x30004,
    Shield          = 0x30005,
    DecCoolTime     = 0x30006,
    Change          = 0x30007,
    Present         = 0x30008,
}

/// <summary>
/// 웨이브 액션 타입.
/// </summary>
[Serializable]
public enum eWaveActionType
{
    /// <summary>
    /// Loop, PingPong and random take 0 to 2. Jump is fixed at 10, so values 3 to 9 name no action.
    /// </summary>
    Loop = 0,
    PingPong,
    random,
    Jump = 10,
}

/// <summary>
/// 보너스 파티 액션 타입.(쉬운 순서로 ^^)
/// </summary>
[Serializable]
public enum eWaveBonusBoxActionType
{
    /// <summary>
    /// The order runs from easiest to hardest, so any code that compares these values depends on
    /// keeping that order.
    /// </summary>
    Nothing = 0,            // 보너스 파티가 일어나지 않음.
    PerPattern_1_2,         // 패턴당 1/2 확률
    /// <summary>
    /// 1/5 per pattern means about one pattern in five.
    /// </summary>
    PerPattern_1_5,         // 패턴당 1/5 확률.
    PerPattern_100,         // 패턴당 100%
    PerWave_one,            // 한 웨이브에 1번 무조건 발생.
    PerWave_Full,           // 무조건 꽉 찬 보너스.
}
