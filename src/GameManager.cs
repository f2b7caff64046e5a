/*
 * Runs the game scene, the tutorial and the versus mode from one MonoBehaviour whose state is a
 * bit mask in GameSceneInfo.GameSceneType. Update reads that mask every frame and calls the
 * per-state updaters in a fixed order: normal, rush, slow, death, then event. A pause replaces the
 * whole mask and hides the rest behind it. Speed, distance and score live in GameSceneInfo only in
 * JTool-encoded form, so every updater decodes them, does its arithmetic and encodes the result
 * again. ChangeState and the Start* methods enter a state, the Update* methods advance it frame by
 * frame, and the Finish* methods clear its bit and reset the speed adjustments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Other scene objects drive much of this class through its public members. They report tutorial
/// results through AddSuccessCount and AddFailCount, fill the event gauge with AddEventCount, and
/// end a player swap with ChangeFinish. Its own calls out to the player, camera, HUD and managers
/// go mostly through SendMessage, so a receiver is matched only by method name.
/// </summary>
[System.Serializable]
public class GameManager : MonoBehaviour
{
	// 教程状态
	private const int TUTORIAL_INFO = 1;
	private const int TUTORIAL_OBSTACLE = 2;
	private const int TUTORIAL_MONEY = 3;
	private const int TUTORIAL_SLOW = 4;
	private const int TUTORIAL_SHOT = 5;
	private const int TUTORIAL_FRIEND = 6;
	private const int TUTORIAL_DOROTHY = 7;
	private const int TUTORIAL_BOOS = 8;
	private const int TUTORIAL_RUN = 9;
	private const int TUTORIAL_FAIL = 10;

	// 游戏操控
	public float defSpeed;
	/// <summary>
	/// UpdateNormal builds the frame speed as defSpeed plus adjustSpeedRush plus adjustSpeedEvent.
	/// Rush and event logic therefore never write defSpeed; they push these offsets up and down,
	/// and their Finish methods reset them to zero.
	/// </summary>
	public float adjustSpeedRush;
	public float adjustSpeedEvent;
	public float adjustSpeedSlow;

	/// <summary>
	/// This amount is added to defSpeed on each speed-up step. DecPlaySpeedInc can lower it during
	/// play.
	/// </summary>
	public float playSpeedInc;

	/// <summary>
	/// This counts the distance travelled since the last speed-up. It does not grow during an
	/// event, and it is reset to zero whenever defSpeed is raised.
	/// </summary>
	public float speedCheckDistance;
	/// <summary>
	/// This holds the distance before this frame's step, so the per-frame delta is the new distance
	/// minus this value.
	/// </summary>
	public float prevDistance;

	public GameObject player;
		
	public GameObject MainCamera;
	public HUDControl HUDcontrol;
	public StageManager stageManager;
	public EnemyManager enemyManager;
	public ObstacleManager obstacleManager;
	public ItemManager itemManager;

	public RecordManager recordManager;

	// 死亡操控
	public float deathSpeed;
	/// <summary>
	/// This counts seconds in the final death state. Once it exceeds deathTimeMax, UpdateDeathSub
	/// leaves the scene.
	/// </summary>
	public float deathTime;
	/// <summary>
	/// With the default of 3, the scene is left once deathTime first exceeds 3.0, so about three
	/// seconds after the death state begins.
	/// </summary>
	public float deathTimeMax = 3.0f;

	public bool isDead;

	/// <summary>
	/// These Use flags are set by ChangeStartUse. While they are set, the change or restart passive
	/// is skipped and death goes straight to the end-of-game path.
	/// </summary>
	public bool isPassiveChangeUse;
	public bool isPassiveReStartUse;

	public bool isPassiveChangeStart;
	public bool isPassiveReStart;

	/// <summary>
	/// ChangeFinish sets this flag. UpdateDeath1 and UpdateDeath2 then wait changeFinishTime
	/// seconds before they restore speed and clear the death bit.
	/// </summary>
	public bool isChangeFinish;
	public float nowChangeFinishTime;
	public float changeFinishTime = 4.0f;

	// 冲刺(突进）炸弹
	public bool isBoom;

	// 冲刺（突进）操控
	public float rushStartSpeed;
	/// <summary>
	/// This is the distance covered since StartRush. The rush updaters add the frame's distance
	/// delta to it and compare it with rushFinishDistance to decide when slowing down begins.
	/// </summary>
	public float rushNowDistance;
	public float rushFinishDistance;

	public GameObject rushWindEffect;

	// 冲刺（突进）被动
	public bool isPassviveRushEnd;

	// 慢动作操控
	public float slowStartSpeed;
	/// <summary>
	/// This counts seconds since StartSlow. UpdateSlow ends the slow state once it reaches
	/// slowActionTime.
	/// </summary>
	public float slowNowTime;
	public float slowActionTime;
	public float nowDistanceDelta;
	/// <summary>
	/// This cooldown counter counts upward. UpdateNormal adds the frame time to it, and UseSlow
	/// needs it to exceed GameSceneInfo.SlowCoolTime.
	/// </summary>
	public float slowCoolTime;

	// 流星操控
	public bool isMeteo;
	public Transform meteoObject;
	/// <summary>
	/// This works the same way as slowCoolTime, but for UseMeteo. Start seeds it with the full
	/// cooldown, so the first use is not blocked by the cooldown.
	/// </summary>
	public float meteoCoolTime;

	// 暂停操控
	public bool isPause;
	/// <summary>
	/// This is the state mask saved on entering pause. Pause writes it back on resume. Start ORs
	/// the rush bit into it when the scene is still paused, so a rush started under the pause panel
	/// survives the resume.
	/// </summary>
	public int pastType;
	public float pauseSpeed;
	public float pauseDistanceDelta;

	// 活动操控
	public GameObject eventManager;
	public float eventNowDistance;
	/// <summary>
	/// UpdateEvent steers the speed toward this target. SelectEvent and SelectBonusEvent overwrite
	/// it from the EventInfoTable entry of the chosen event.
	/// </summary>
	public float eventSpeedMax = 50.0f;
	public float eventStartSpeed = 10.0f;

	/// <summary>
	/// This counts kills or points toward the next boss event. The gauge shows it as a fraction of
	/// GameSceneInfo.EventCountMax, and it is cleared only when a non-bonus event finishes.
	/// </summary>
	public int eventCount;

	public bool isBonusEvent;
	/// <summary>
	/// This selects the next bonus event. SelectBonusEvent toggles it between 0 and 1 after each
	/// use, so consecutive bonus events alternate.
	/// </summary>
	public int bonusEventType;
	/// <summary>
	/// KeepBonus fills these flags, and ChangeFinish sends them to the newly swapped-in player.
	/// </summary>
	public bool[] bonusCheck;
	
	/// <summary>
	/// Exactly one of the two death updaters is meant to run. UseBaton selects UpdateDeath1, while
	/// UseToken and UseCash select UpdateDeath2. The vsMode field below is separate from
	/// GameSceneInfo.VsMode: StartEvent sets it, FinishEvent clears it, and it only stops UseBaton
	/// and UseToken from re-enabling the HUD.
	/// </summary>
	public bool updateDeath1 = true;
	public bool updateDeath2;
	//VS Mode
	public bool vsMode;

	// 复合模式
	public int nowWaveIndex;
	/// <summary>
	/// This is an index into WaveInfoTable[nowWaveIndex].patternType. It chooses which pattern
	/// GeneratePattern spawns next.
	/// </summary>
	public int nowPatternIndex;
	/// <summary>
	/// This counts the patterns generated in the current wave. When it reaches the wave's count,
	/// FindNextWave moves to the next wave. The ping-pong order in FindNextPattern also reads it.
	/// </summary>
	public int nowPatternCount;
	/// <summary>
	/// This is true only on the call of FindNextWave that switched waves. FindNextPattern and
	/// BonusCheck cases 4 and 5 test it.
	/// </summary>
	public bool changeWave;

	// 智能模式
	public int nowGamePattern;
	/// <summary>
	/// This is the distance since the last pattern was spawned. A new pattern is generated each
	/// time it reaches GameSceneInfo.PatternCheckDistance.
	/// </summary>
	public float patternNowDistance;
	/// <summary>
	/// InitWave turns pattern generation on. The VS boss turns it off for the rest of the run.
	/// </summary>
	public bool isGenerateWave;

	// VS模式boss
	public bool isVsBoss;
	/// <summary>
	/// This prefab is spawned once by GenerateVsBoss, when the score reaches
	/// GameSceneInfo.VsModeScore.
	/// </summary>
	public GameObject vsBoss;

	/// <summary>
	/// While this is true, UpdateNormal watches for the score to pass vsFriendRecord. At that point
	/// it spawns the friend chaser and starts the recheck countdown.
	/// </summary>
	public bool vsFriendAppear;
	/// <summary>
	/// This is an index into MyInfo.gNetworkRankInfoList for the current target, or -1 when there
	/// is none.
	/// </summary>
	public int vsFriendIndex = -1;
	public float vsFriendRecord = -1;
	/// <summary>
	/// After a chaser spawns, this flag makes UpdateNormal count vsNowCheckFriend up to
	/// GameSceneInfo.VsFriendCheckDistance before it picks the next target.
	/// </summary>
	public bool vsCheckFriendRank;
	public float vsNowCheckFriend;
	public bool vsIsMine;

	// 音效操控
	public GameObject soundManager;
	public AudioClip rushSound;
	public AudioClip meteoSound;
	public AudioClip slowSound;
	public AudioClip eventSuccessSound;
	public AudioClip eventStartSound;
	public AudioClip speedUpSound;

	// 教程操控
	public static bool TouchBtnPush;

	/// <summary>
	/// UpdateTutorial runs a step's Init whenever nowState differs from nextState. Start sets
	/// nowState to -1, so the first frame always runs an Init. prevState lets the fail step return
	/// to the step that failed.
	/// </summary>
	public int nowState;
	public int prevState;
	public int nextState;
	/// <summary>
	/// This is the sub-step inside the current tutorial step. Each Init resets it to 0, and each
	/// Update moves it forward on button presses or results.
	/// </summary>
	public int phaseCount;
	
	/// <summary>
	/// These counters are filled through AddSuccessCount and AddFailCount by other objects, and by
	/// FinishRush, FinishRush1 and UseMeteoInTutorial. Each tutorial step reads them to decide
	/// between passing and going to TUTORIAL_FAIL.
	/// </summary>
	public int successCount;
	public int failCount;
	/// <summary>
	/// The tutorial reads this static flag together with TouchBtnPush. A press while it is false
	/// only completes the text through SetDescriptionTextFull, and a press while it is true moves
	/// to the next phase.
	/// </summary>
	public static bool MessageFinish;

	/// <summary>
	/// The tutorial indexes these spawn points directly. UpdateShot uses entries 0 to 4, so at
	/// least five are needed.
	/// </summary>
	public Transform[] appearPoint;

	public GameObject coinGold;
	public GameObject enemy;
	
	/// <summary>
	/// This tutorial timer is compared with enemySpawnTime. Each spawn pushes enemySpawnTime
	/// further ahead instead of resetting the timer.
	/// </summary>
	public float nowTime;
	public float enemySpawnTime = 2.0f;

	public GameObject tFriend;
	public Transform friendPoint;
	
	public GameObject boss;
	
	/// <summary>
	/// StartRush sets this flag, and FinishRush, FinishRush1 and the fail branch of UpdateRunish
	/// clear it. In the tutorial it gates UpdateRush1.
	/// </summary>
	public bool isRush;
	
	public GameObject itemBox;
	public Transform itemPoint;
	
	public GameObject TouchBtn;

	/// <summary>
	/// Awake resets every per-run counter and encoded value before any Update runs. It then reads
	/// the passive items from the inventory and selects the first wave. Missing references are only
	/// logged, and execution continues.
	/// </summary>
	public void Awake()
	{
		GameSceneInfo.GameSceneType = GameSceneInfo.GST_NORMAL;
		
		if( MainCamera == null ) Debug.LogError("GameManager::Awake - MainCamera is null.");
		if( enemyManager == null ) Debug.LogError("GameManager::Awake - enemyManager is null.");
		if( eventManager == null ) Debug.LogError("GameManager::Awake - eventManager is null.");
		if( soundManager == null ) Debug.LogError("GameManager::Awake - soundManager is null.");
		if( HUDcontrol == null ) Debug.LogError("GameManager::Awake - HUDcontrol is null.");

		// This copies the meteor and slow item counts from the inventory into GameSceneInfo. From
		// then on the Use methods work on the GameSceneInfo counters.
		GetUseItemCount();

		patternNowDistance = 0;
		nowWaveIndex = 0;
		nowPatternIndex = 0;
		nowPatternCount = 0;

		// The speed is stored encoded for the game logic, and defSpeed keeps the plain base value
		// that UpdateNormal builds on.
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat(GameSceneInfo.PlaySpeedStart);
		defSpeed = GameSceneInfo.PlaySpeedStart;
		adjustSpeedRush = 0.0f;
		adjustSpeedEvent = 0.0f;
		adjustSpeedSlow = 0.0f;

		playSpeedInc = GameSceneInfo.PlaySpeedInc;

		GameSceneInfo.PlayDistance = JTool.EncryptFloat(0.0f);
		GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(0.0f);
		prevDistance = 0.0f;

		GameSceneInfo.PlayScore = JTool.EncryptInt(0);
		GameSceneInfo.PlayMoney = JTool.EncryptInt(0);

		isDead = false;
		deathTime = 0.0f;

		isChangeFinish = false;
		nowChangeFinishTime = 0.0f;

		// This is a provisional value. Start sets the real rush distance after its two-second
		// wait.
		rushFinishDistance = GameSceneInfo.RushDistance;

		isPause = false;

		eventNowDistance = 0.0f;
		
		eventCount = 0;
		// The event gauge starts empty, and the first boss's killCount sets how many counts fill
		// it.
		HUDcontrol.SetFillAmount( 0.0f );

		isBonusEvent = false;
		bonusEventType = 0;

		GameSceneInfo.BossNowIndex = 0;
		// BossInfoTable[0] must exist here. The gauge target always comes from the boss at
		// BossNowIndex.
		GameSceneInfo.EventCountMax = GameSceneInfo.BossInfoTable[ 0 ].killCount;
		
		// PassiveItemCheck also consumes one of each active passive through AdjustPassiveItem, so
		// it must run exactly once per run.
		PassiveItemCheck();
		InitWave();
		
		isVsBoss = false;

		GameSceneInfo.VsMode = false;

		// In versus mode, the friend's best record becomes the score at which UpdateNormal spawns
		// the VS boss. The record is converted through its string form into a float.
		if ( MyInfo.gGameMode == eGameMode.eGM_Versus ) {
			GameSceneInfo.VsMode = true;
			GameSceneInfo.VsModeScore = float.Parse( MyInfo.gVersusFriendInfo.mBestRecord.ToString() );
			GameSceneInfo.VsBossTexturePath = MyInfo.gVersusFriendInfo.mProfileImageUrl;
		}

		HUDcontrol.SetDescriptionPanel( false );
		HUDcontrol.SetActiveTouchBtn( false );
	}

	// Use this for initialization
	public IEnumerator Start()
	{
		// This is a plain true value used in comparisons with the passive flags.
		bool lionStart = true;
		
		// The scene starts paused behind the panel. Pause saves the state mask and zeroes the
		// speed until the player resumes.
		OpenPresentPanelWhileBoos();
		
		meteoCoolTime = GameSceneInfo.MeteoCoolTime;
		slowCoolTime = GameSceneInfo.SlowCoolTime;
		
		slowActionTime = GameSceneInfo.SlowActionTime;
		// The Witch extends the slow time by PlayerSpecialAbility percent. For example, a base of
		// 5 s with ability 20 gives 5 + 5*20*0.01 = 6 s.
		if( GameSceneInfo.PlayerType == ePlayerType.Witch ) slowActionTime += (GameSceneInfo.SlowActionTime*GameSceneInfo.PlayerSpecialAbility*0.01f);
		
		HUDcontrol.OnGameStart();
		
		HUDcontrol.SetEnable( true );
		// The gauge's boss icon is set only when the current boss entry exists.
		if( GameSceneInfo.BossInfoTable[ GameSceneInfo.BossNowIndex ] != null )
				HUDcontrol.SetGageBossIcon( GameSceneInfo.BossInfoTable[ GameSceneInfo.BossNowIndex ].type );
		
		if ( MyInfo.gGameMode == eGameMode.eGM_GuestLogin ) HUDcontrol.SetActiveVsFriendPanel( false );
		else SetFriendRank();

		// The wait gives the opening panel time before any starting rush begins.
		yield return new WaitForSeconds(2.0f);
		
		// With the rush passive, the run opens with a rush of passiveRushDistance. FinishRush
		// later restores the normal distance with its bonuses. A use counter in PlayerPrefs is
		// also incremented.
		if (GameSceneInfo.passiveRushLion == lionStart)
		{
			rushFinishDistance = GameSceneInfo.passiveRushDistance;
			PlayerPrefs.SetInt("mItemRunsh", PlayerPrefs.GetInt("mItemRunsh", 0) + 1);
			
			StartRush();
			
			// AddState also ORs the rush bit into the current mask. While paused, only pastType
			// matters, because Pause restores it wholesale on resume.
			AddState( GameSceneInfo.GST_RUSH );
			
			// 暂停菜单
			if( (GameSceneInfo.GameSceneType&GameSceneInfo.GST_PAUSE)==GameSceneInfo.GST_PAUSE ) pastType |= GameSceneInfo.GST_RUSH;
		}
		else
		{
			// The bonuses stack on the base. For example, RushDistance 300 with SA_ExtDistanceRush
			// 10 adds 30, Witch ability 20 adds 60, and passiveIncItemTime adds another 300, for
			// 690 in total.
			rushFinishDistance = GameSceneInfo.RushDistance;
			// 装备赤尻城堡
			if( GameSceneInfo.SA_ExtDistanceRush > 0) rushFinishDistance += ((GameSceneInfo.RushDistance*GameSceneInfo.SA_ExtDistanceRush)*0.01f);
			// 装备绯红女爵
			if( GameSceneInfo.PlayerType == ePlayerType.Witch ) rushFinishDistance += ((GameSceneInfo.RushDistance*GameSceneInfo.PlayerSpecialAbility)*0.01f);
			//被动
			if( GameSceneInfo.passiveIncItemTime == lionStart ) rushFinishDistance += GameSceneInfo.RushDistance;
		}
		
		// 教程
		TouchBtnPush = false;
		MessageFinish = false;

		nowState = -1;
		prevState = -1;
		// The tutorial state machine starts at the slow-item step. Its Init runs on the first
		// tutorial frame because nowState is still -1.
		nextState = TUTORIAL_SLOW;
	}
	
	// Update is called once per frame
	public void Update()
	{
		// A pause blocks every other updater, because Pause sets the mask to GST_PAUSE alone.
		if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE ) == GameSceneInfo.GST_PAUSE ) UpdatePause();
		else
		{
			// While mTutorial is set, only the tutorial runs. It keeps the player in MaxShot mode
			// and integrates distance itself instead of using UpdateNormal.
			if( MyInfo.gUserInfo.mTutorial )
			{
				// MaxShot is sent again only when the player has dropped it, not on every frame.
				if( !player.GetComponent<Player>().isMaxShot ) player.SendMessage( "MaxShot", true );
				UpdateTutorial();
			}
			else
			{
				// The order matters. UpdateNormal writes this frame's distance delta first, and
				// UpdateRush then adds that delta to rushNowDistance. The speed offsets changed by
				// the later updaters only take effect in the next frame's UpdateNormal.
				if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_NORMAL ) == GameSceneInfo.GST_NORMAL ) UpdateNormal();
				if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_RUSH ) == GameSceneInfo.GST_RUSH ) UpdateRush();
				if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_SLOW ) == GameSceneInfo.GST_SLOW ) UpdateSlow();
				// Both death updaters test the death bit, and the updateDeath1 and updateDeath2
				// flags decide which of them actually runs.
				if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH ) == GameSceneInfo.GST_DEATH && updateDeath1 == true) UpdateDeath1();
				if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH ) == GameSceneInfo.GST_DEATH && updateDeath2 == true) UpdateDeath2();
				if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT ) == GameSceneInfo.GST_EVENT ) UpdateEvent();
			}
		}
	}

	/// <summary>
	/// This coroutine hides the HUD and pauses at once, then shows the restart panel two seconds
	/// later. The isPause check keeps the toggle-style Pause from resuming a game that is already
	/// paused.
	/// </summary>
	public IEnumerator OpenReStartPanel()
	{
		HUDcontrol.SetEnable( false );
		if( !isPause ) Pause();

		yield return new WaitForSeconds(2.0f);

		HUDcontrol.SetActiveReStartPanel( true );
	}

	/// <summary>
	/// This hides the HUD, shows the present panel and pauses, unless the game is already paused.
	/// </summary>
	public void OpenPresentPanel()
	{
		HUDcontrol.SetEnable( false );
		HUDcontrol.SetActivePresentPanel( true );
		if( !isPause ) Pause();
	}

	/// <summary>
	/// Start calls this first, so every run opens paused behind this panel.
	/// </summary>
	public void OpenPresentPanelWhileBoos()
	{
		HUDcontrol.SetActivePresentPanelWhileBoos( true );
		if( !isPause ) Pause();
	}


	// 使用道具回调
	public void ChangeStartUse()
	{
		// Setting both flags makes StartDeath skip the change and restart passives and end the run
		// directly.
		isPassiveReStartUse = true;
		isPassiveChangeUse = true;
	}

	/// <summary>
	/// This adds num to the stored count of key 196615 and then immediately runs UseBaton, which
	/// spends one of them.
	/// </summary>
	public void AddChang( int num )
	{
		int cnt = 0;
		cnt = MyInfo.gItemInventory.GetItemCnt( 196615 );
		MyInfo.gItemInventory.AddItem( 196615, cnt+num );
		UseBaton();
	}

	/// <summary>
	/// This stores num for key 196614, runs UseToken to spend one, and reports the purchase to an
	/// optional scene object found by name. The value 0 is reported for a single unit and 1 for
	/// anything else.
	/// </summary>
	public void AddToken( int num )
	{
		int cnt = 0;
		cnt = MyInfo.gItemInventory.GetItemCnt( 196614 );
		MyInfo.gItemInventory.AddItem( 196614, num );
		UseToken();
		GameObject talkingData = GameObject.Find("Talkingdata");
		if(num == 1) {
			if (talkingData != null)
				talkingData.SendMessage("BuyItem", 0, SendMessageOptions.DontRequireReceiver);	
		} else {
			if (talkingData != null)
				talkingData.SendMessage("BuyItem", 1, SendMessageOptions.DontRequireReceiver);	
		}
		
	}

	/// <summary>
	/// The inventory and the in-scene MeteoCount are both raised by num, so UseMeteo can fire right
	/// away.
	/// </summary>
	public void AddMeteo( int num )
	{
		int cnt = 0;
		cnt = MyInfo.gItemInventory.GetItemCnt( 196609 );
		MyInfo.gItemInventory.AddItem( 196609, cnt+num );
		GameSceneInfo.MeteoCount += num;
		Debug.Log( GameSceneInfo.MeteoCount );
	}

	/// <summary>
	/// After raising the inventory, GetUseItemCount reloads SlowCount from the inventory. That
	/// replaces the += just above with the inventory value.
	/// </summary>
	public void AddSlow( int num )
	{
		int cnt = 0;
		cnt = MyInfo.gItemInventory.GetItemCnt( 196610 );
		MyInfo.gItemInventory.AddItem( 196610, cnt+num );
		GameSceneInfo.SlowCount += num;
		GetUseItemCount();
	}

	/// <summary>
	/// This switches the death updater to UpdateDeath2 before trying to spend 20 cash. On success,
	/// Pause() toggles, so if the game was paused it resumes. AddToken then buys one unit and
	/// consumes it through UseToken. On failure, the rank UI opens on the cash link.
	/// </summary>
	public void UseCash()
	{
		updateDeath2 = true;
		updateDeath1 = !updateDeath2;
		if( player == null ) 
		{
			player = GameObject.FindGameObjectWithTag( "Player" );
			Debug.Log("GameManager::StartDead() - player is null.");
		}
		if( MyInfo.gUserInfo.SubtractCash( 20 ) )
		{
			Pause();
			AddToken( 1 );
			GameObject talkingData = GameObject.Find("Talkingdata");
			if (talkingData != null)
				talkingData.SendMessage("BuyItem", 2, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// When cash is short, play is not resumed. The UI scene is opened instead.
			UIControl.OpenUIScene( EUIState.eUIS_Rank );
			UIControl.OnLinkCash();
		}
	}
	
	/// <summary>
	/// This grants one unit of key 196614 and consumes it straight away through UseToken.
	/// </summary>
	public void UseRMB()
	{
		int cnt = 0;
		cnt = MyInfo.gItemInventory.GetItemCnt( 196614 );

		MyInfo.gItemInventory.AddItem( 196614, 1 );
		UseToken();
	}
	
	/// <summary>
	/// UseBaton swaps in a replacement player after a death by spending one inventory unit of key
	/// 196615. With none left, it shows the shop tip and pauses, and the death state is never
	/// entered. It selects UpdateDeath1, which later restores speed when ChangeFinish arrives.
	/// </summary>
	public void UseBaton()
	{
		updateDeath1 = true;
		updateDeath2 = false;
		if( player == null ) 
		{
			player = GameObject.FindGameObjectWithTag( "Player" );
			Debug.Log("GameManager::StartDead() - player is null.");
		}
		
		int cnt = 0;
		cnt = MyInfo.gItemInventory.GetItemCnt( 196615 );
		
		// The passive flag is re-derived from the current inventory, so a freshly bought unit
		// enables the swap.
		if( cnt > 0 ) GameSceneInfo.passiveChange = true;
		else
		{
			GameSceneInfo.passiveChange = false;
			HUDcontrol.SetActiveShopTipPanel( true, false, EHudShopMsgItem.eHSM_BOC );
			Pause();
			return;
		}
		
		// If the change passive was already used, or ChangeStartUse was called, the run ends
		// through StartDeathSub instead.
		if( ( GameSceneInfo.passiveChange == true ) &&
			( isPassiveChangeUse == false ) )
		{
			if( isPassiveChangeStart == false )
			{
				// The base speed is saved in deathSpeed and set to zero. UpdateDeath1 puts it back
				// after the swap finishes.
				deathSpeed = defSpeed;
				defSpeed = 0.0f;
				
				GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(0.0f);
				
				player.SendMessage( "ChangePlayer" );
				PlayerPrefs.SetInt("mItemChange", 1);
				
				GameObject playerManager = GameObject.Find( "PlayerManager" );
				if( playerManager != null ) playerManager.SendMessage( "CreatePlayerToChange" );
				else Debug.LogError( "GameManager::StartDead - PlayerManager is null." );

				// The inventory count is decremented directly, and no server report is sent here.
				MyInfo.gItemInventory.SetItem( 196615, (cnt-1) );
			}
		}
		else
		{
			// This is the end-of-run path: the speed becomes zero, the HUD is told the game ended,
			// and the player is told to die.
			StartDeathSub();
		}

		// The HUD stays hidden while an event is running, because StartEvent sets vsMode.
		if( !vsMode ) HUDcontrol.SetEnable( true );
		AddState( GameSceneInfo.GST_DEATH );
	}

	/// <summary>
	/// This mirrors UseBaton for key 196614 and the present passive. It selects UpdateDeath2, asks
	/// PlayerManager for CreatePlayerToLive, and reports the use to the optional named scene
	/// object.
	/// </summary>
	public void UseToken()
	{
		updateDeath1 = false;
		updateDeath2 = true;
		if( player == null ) 
		{
			player = GameObject.FindGameObjectWithTag( "Player" );
			Debug.Log("GameManager::StartDead() - player is null.");
		}
		
		int cnt = 0;
		cnt = MyInfo.gItemInventory.GetItemCnt( 196614 );
		
		// With no units left, the shop tip is shown with its second argument true, and the game
		// pauses without entering the death state.
		if( cnt > 0 ) GameSceneInfo.passivePresent = true;
		else
		{
			GameSceneInfo.passivePresent = false;
			HUDcontrol.SetActiveShopTipPanel( true, true, EHudShopMsgItem.eHSM_BOC );
			Pause();
			return;
		}
		
		if( ( GameSceneInfo.passivePresent == true ) &&
		   ( isPassiveReStartUse == false ) )
		{
			if( isPassiveReStart == false )
			{
				deathSpeed = defSpeed;
				defSpeed = 0.0f;
				
				GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(0.0f);
				
				player.SendMessage( "ChangePlayer" );
				PlayerPrefs.SetInt("mItemRobrn", (PlayerPrefs.GetInt("mItemRobrn")+1));
				
				GameObject playerManager = GameObject.Find( "PlayerManager" );
				if( playerManager != null ) playerManager.SendMessage( "CreatePlayerToLive" );
				else Debug.LogError( "GameManager::StartDead - PlayerManager is null." );
				
				MyInfo.gItemInventory.SetItem( 196614, (cnt-1) );
				
				GameObject talkingData = GameObject.Find("Talkingdata");
				if (talkingData != null)
					talkingData.SendMessage("UseItem", 0, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			StartDeathSub();
		}
		
		if( !vsMode ) HUDcontrol.SetEnable( true );
		AddState( GameSceneInfo.GST_DEATH );
	}

	/// <summary>
	/// This only ever enters pause, and only when the app is being paused and the game is not
	/// already paused. It saves the mask, speed and delta exactly as Pause does and opens the menu
	/// panel. Resuming is left to a Pause() call.
	/// </summary>
	public void OnApplicationPause( bool flag)
	{
		bool pause = true;
		
		if( flag == pause && !isPause )
		{
			isPause = true;

			pastType = GameSceneInfo.GameSceneType;
			GameSceneInfo.GameSceneType = GameSceneInfo.GST_PAUSE;
			
			pauseSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
			GameSceneInfo.PlaySpeed = JTool.EncryptFloat(0.0f);
			
			pauseDistanceDelta = JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
			GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(0.0f);
			
			HUDcontrol.SetActiveMenuPanel( true );
		}
	}

	/// <summary>
	/// A null argument is only logged, and the current player is kept.
	/// </summary>
	public void SetPlayer( GameObject playerObj )
	{
		if ( playerObj == null ) Debug.LogError( "SetPlayer() - playerObj is null." );
		else player = playerObj;
	}

	/// <summary>
	/// This lowers the per-step increment, so later speed-ups add less to defSpeed.
	/// </summary>
	public void DecPlaySpeedInc( float val ) { playSpeedInc -= val; }

	/// <summary>
	/// This is true only when every bit of state is set. For example, with a mask of RUSH|NORMAL,
	/// CheckState(GST_RUSH) is true and CheckState(GST_RUSH|GST_SLOW) is false.
	/// </summary>
	public bool CheckState( int state ) { return ( ( GameSceneInfo.GameSceneType & state ) == state ); }
	public void AddState( int state ) { GameSceneInfo.GameSceneType |= state; }
	public void DelState( int state ) { GameSceneInfo.GameSceneType &= ~state; }

	/// <summary>
	/// This is the entry point for state requests. Each branch runs the Start method before setting
	/// the bit, so the first Update already sees initialised values. A pause request does nothing
	/// here, because pausing goes through Pause.
	/// </summary>
	public void ChangeState( int state )
	{
		// A rush is refused while a rush or an event is running, so starting it twice never resets
		// rushStartSpeed partway through.
		if( state == GameSceneInfo.GST_RUSH )
		{
			// 处于冲线状态不能切换冲刺状态
			if( CheckState( GameSceneInfo.GST_RUSH ) ) return;
			
			// 处于活动状态下不能进入冲刺状态	
			if( CheckState( GameSceneInfo.GST_EVENT ) ) return;
			
			StartRush();
			AddState( GameSceneInfo.GST_RUSH );
		}
		else if( state == GameSceneInfo.GST_SLOW )
		{
			StartSlow();
			AddState( GameSceneInfo.GST_SLOW );
		}
		else if( state == GameSceneInfo.GST_DEATH )
		{
			StartDeath();
			AddState( GameSceneInfo.GST_DEATH );
		}
		else if( state == GameSceneInfo.GST_PAUSE )
		{

		}
		else if( state == GameSceneInfo.GST_EVENT )
		{			
			// An event cancels a running rush first, so adjustSpeedRush is zeroed before the event
			// speed control takes over.
			if( CheckState( GameSceneInfo.GST_RUSH ) ) FinishRush();
			
			StartEvent();
			AddState( GameSceneInfo.GST_EVENT );
		}
	}

	/// <summary>
	/// InitWave skips null entries to find the first wave. A wave with action 10 is a redirect: its
	/// patternCount is used as the index of the wave to jump to. A random wave (action 2) starts on
	/// a random pattern. Pattern generation is turned on here.
	/// </summary>
	public void InitWave()
	{
		isGenerateWave = true;
		nowWaveIndex = 0;
		// The loop stops at the first non-null entry. If all entries are null, it logs and breaks
		// with the index at the table length, and the lookups below use that index.
		while( GameSceneInfo.WaveInfoTable[ nowWaveIndex ] == null )
		{
			nowWaveIndex++;
			if( nowWaveIndex >= GameSceneInfo.WaveInfoTable.Length )
			{
				Debug.LogError( "GameManager::InitWave - WaveInfoTable is nothing." );
				break;
			}
		}
		
		// pattern 이므로 바로 복합으로 이동한다.
		if( GameSceneInfo.WaveInfoTable[ nowWaveIndex ].action == 10 ) nowWaveIndex = GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternCount;
		
		// GetRandom(patternCount - 1) returns an index from 0 to patternCount - 1. For example,
		// patternCount 4 gives 0 to 3.
		nowPatternIndex = 0;
		if( GameSceneInfo.WaveInfoTable[ nowWaveIndex ].action == 2 ) nowPatternIndex = GetRandom( GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternCount - 1 );
	}
	
	/// <summary>
	/// This is called once per generated pattern. It counts patterns in the current wave and, after
	/// the wave's count, moves to the next table entry, following an action-10 redirect there. On
	/// the last entry, the wave stays and keeps cycling its patterns. It then asks FindNextPattern
	/// for the pattern index.
	/// </summary>
	public void FindNextWave()
	{
		int nextWaveIndex = nowWaveIndex;
		changeWave = false;
		
		// 下一个wave的方式并不是pattern的概念而是wave和pattern的概念.
		// nowPatternCount 复合的时候是指定进入下个wave的pattern数量
		// 只有复合的时候需要.
		nowPatternCount++;
		// For example, with count 5, the wave changes on the fifth call, and nowPatternCount
		// restarts at 0.
		if( nowPatternCount >= GameSceneInfo.WaveInfoTable[ nowWaveIndex ].count )
		{
			nowPatternCount = 0;
			if( nowWaveIndex + 1 < GameSceneInfo.WaveInfoTable.Length )
			{
				// 这个部分 应该是数据设置的错误或pattern转移到wave.
				if( GameSceneInfo.WaveInfoTable[ nowWaveIndex + 1 ].action == 10 ) nextWaveIndex = GameSceneInfo.WaveInfoTable[ nowWaveIndex + 1 ].patternCount;
				else nextWaveIndex = nowWaveIndex + 1;
								
				// changeWave tells FindNextPattern to restart the pattern order. BonusCheck also
				// reads it to spawn wave-end bonuses.
				changeWave = true;
			}
			else Debug.Log( "GameManager::FindNextWavePattern - nowWaveIndex is Last(Loop)." );
		}
		
		// When no wave change happens, nextWaveIndex is still the current index, so only the
		// pattern index moves.
		nowWaveIndex = nextWaveIndex;
		nowPatternIndex = FindNextPattern( changeWave, nowPatternIndex, nowWaveIndex );
	}
	
	/// <summary>
	/// This picks the next pattern index by the wave's action. On a wave change, actions 0 and 1
	/// restart at 0 and action 2 picks at random. Within a wave, action 0 cycles forward, action 1
	/// walks forward and back, and action 2 picks at random. Any other action keeps the current
	/// index.
	/// </summary>
	public int FindNextPattern( bool changeWave, int nowPatternIndex, int waveIndex )
	{
		bool toggle = true;
		
		int nextPattern = nowPatternIndex;
		// Wave changes restart the order so that a new wave never continues from the previous
		// wave's pattern index.
		if( changeWave == toggle )
		{
			// 单一或轮回 从头开始..
			if( GameSceneInfo.WaveInfoTable[ waveIndex ].action == 0 || 
			   GameSceneInfo.WaveInfoTable[ waveIndex ].action == 1 ){ nextPattern = 0; }
			else if ( GameSceneInfo.WaveInfoTable[ waveIndex ].action == 2 ){ nextPattern = GetRandom( GameSceneInfo.WaveInfoTable[ waveIndex ].patternCount - 1 ); }
		}
		else
		{
			// For example, with patternCount 3, the sequence runs 0, 1, 2, 0, 1 and so on.
			if( GameSceneInfo.WaveInfoTable[ waveIndex ].action == 0 ){ if( nowPatternIndex + 1 >= GameSceneInfo.WaveInfoTable[ waveIndex ].patternCount ) nextPattern = 0; else nextPattern = nowPatternIndex + 1; }
			else if( GameSceneInfo.WaveInfoTable[ waveIndex ].action == 1 )
			{
				int div = 0;
				int isEven = 0;
				
				// The direction flips every patternCount patterns. With patternCount 3, counts 1
				// and 2 give div 0 and step forward (0 to 1 to 2), and counts 3 to 5 give div 1
				// and step back (2 to 1 to 0). Results outside 0 to patternCount-1 are clamped
				// below, with a log.
				if( GameSceneInfo.WaveInfoTable[ waveIndex ].patternCount > 0 && nowPatternCount > 0 ) div = nowPatternCount / GameSceneInfo.WaveInfoTable[ waveIndex ].patternCount;
				if( div > 0 ) isEven = div % 2;
				if( isEven == 0 ) nextPattern = nowPatternIndex + 1;
				else nextPattern = nowPatternIndex - 1;
				
				if( nextPattern < 0 ) 
				{
					nextPattern = 0;
					Debug.LogError( "GameManager::FindNextPattern - nextPattern < 0" );
				}
				else if( nextPattern >= GameSceneInfo.WaveInfoTable[ waveIndex ].patternCount ) { 
					nextPattern = GameSceneInfo.WaveInfoTable[ waveIndex ].patternCount - 1;
					Debug.LogError( "GameManager::FindNextPattern - nextPattern > max" );
				}
			}
			else if ( GameSceneInfo.WaveInfoTable[ waveIndex ].action == 2 ){ nextPattern = GetRandom( GameSceneInfo.WaveInfoTable[ waveIndex ].patternCount - 1 ); }
		}
		return nextPattern;
	}

	/// <summary>
	/// The tutorial frame runs a step's Init once whenever nextState changes, then that step's
	/// Update. It finally integrates distance from the unchanged speed, because UpdateNormal does
	/// not run in the tutorial. Step methods change steps only by setting nextState, so the switch
	/// always happens on the following frame.
	/// </summary>
	public void UpdateTutorial()
	{
		float inDecSpeed = 0.0f;
		float tempDistance = 0.0f;
		float tempDistanceDelta = 0.0f;
		
		// 처음 한번 실행되는 루틴.
		if( nowState != nextState )
		{
			// Saving the outgoing step lets UpdateFail send the player back to the step that
			// failed.
			prevState = nowState;
			nowState = nextState;
			switch(nowState)
			{
			case TUTORIAL_INFO:
				InitInfo();
				break;
			case TUTORIAL_OBSTACLE:
				InitObstacle();
				break;
			case TUTORIAL_MONEY:
				InitMoney();
				break;
			case TUTORIAL_SLOW:
				InitSlow();
				break;
			case TUTORIAL_SHOT:
				InitShot();
				break;
			case TUTORIAL_FRIEND:
				InitFriend();
				break;
			case TUTORIAL_DOROTHY:
				InitDorothy();
				break;
			case TUTORIAL_BOOS:
				InitBoos();
				break;
			case TUTORIAL_RUN:
				InitRunish();
				break;
			case TUTORIAL_FAIL:
				InitFail();
				break;
			default:
				break;
			}
		}
		
		// 실행구문.
		switch( nowState )
		{
		case TUTORIAL_INFO:
				UpdateInfo();
				break;
		case TUTORIAL_OBSTACLE:
				// The obstacle and money updates are coroutines, and a new one starts each frame.
				// Only the run that consumes TouchBtnPush gets past the button check, so the waits
				// inside do not repeat.
				StartCoroutine(UpdateObstacle());
				break;
		case TUTORIAL_MONEY:
				StartCoroutine(UpdateMoney());
				break;
		case TUTORIAL_SLOW:
				UpdateSlowItem();
				break;
		case TUTORIAL_SHOT:
				UpdateShot();
				break;
		case TUTORIAL_FRIEND:
				UpdateFriend();
				break;
		case TUTORIAL_DOROTHY:
				UpdateDorothy();
				break;
		case TUTORIAL_BOOS:
				UpdateBoos();
				break;
		case TUTORIAL_RUN:
				UpdateRunish();
				break;
		case TUTORIAL_FAIL:
				UpdateFail();
				break;
		default:
			break;
		}
		
		// The speed is decoded and re-encoded unchanged. Only distance and delta move. For
		// example, speed 20 at 0.02 s per frame adds 0.4 to the distance and sets the delta to
		// 0.4.
		inDecSpeed = JTool.DecryptFloat( GameSceneInfo.PlaySpeed );
		tempDistance = JTool.DecryptFloat( GameSceneInfo.PlayDistance );
		tempDistanceDelta = JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		
		prevDistance = tempDistance;
		tempDistance += inDecSpeed * Time.deltaTime;
		tempDistanceDelta = tempDistance - prevDistance;
		
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat( inDecSpeed );
		GameSceneInfo.PlayDistance = JTool.EncryptFloat( tempDistance );
		GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat( tempDistanceDelta );
	}

	/// <summary>
	/// This prepares the final item-box step. The rush speed and distance are captured now, because
	/// UpdateRush1 returns to rushStartSpeed when the rush ends. Enemies spawn every 0.5 s during
	/// the rush.
	/// </summary>
	public void InitRunish()
	{
		phaseCount = 0;
		
		HUDcontrol.SetDescriptionText("游戏中还会出现带问号的宝箱.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262.0f, -100.0f ) );
		
		successCount = 0;
		failCount = 0;
		nowTime = 0.0f;
		enemySpawnTime = 0.5f;
		
		isRush = false;
		rushStartSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		rushFinishDistance = GameSceneInfo.RushDistance;
		
		player.SendMessage( "SetBullet", false, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// These are the final tutorial phases. Phases 0 to 2 page through the text and then place a
	/// stationary item box. Phase 3 waits for a rush, runs it with UpdateRush1, and sprays enemies.
	/// Phase 4 finishes the tutorial and saves that it is done.
	/// </summary>
	public void UpdateRunish()
	{		
		bool toggle = true;
		
		GameObject obj;
		int i, closed;
		GameObject enemyObj;
		
		GameObject[] enemys;
		
		int tempValue;
		
		
		// Every text phase follows the same pattern: a press first completes the text, and the
		// next press advances the phase.
		if( phaseCount == 0 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionText("游戏中获取宝箱，会随机触发各种效果" );
				}
			}
		}
		else if( phaseCount == 1 )
		{
			successCount = 0;
			failCount = 0;
			
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionText("比如突进；双倍攻击；磁铁等。" );
				}
			}
		}
		else if( phaseCount == 2 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					
					// The box is made stationary so the player can reach it. Starting the rush is
					// left to whatever picks the box up and sets isRush.
					obj = (GameObject)Instantiate(itemBox, itemPoint.transform.position, Quaternion.identity);
					obj.SendMessage( "SetMoveEnable", false );
				}
			}
		}
		else if( phaseCount == 3 )
		{
			// While rushing, ten enemies spawn every enemySpawnTime seconds at random appear
			// points, and none of them counts toward success.
			if( isRush == toggle )
			{
				UpdateRush1();
				
				if( nowTime >= enemySpawnTime )
				{
					for( i=0; i<10;i ++)
					{						
						closed = JTool.GetRandom( 4 );
						
						enemyObj = (GameObject)Instantiate(enemy, appearPoint[closed].transform.position, Quaternion.identity);
						enemyObj.SendMessage("SetSuccessCheck", false);
					}
					
					nowTime = 0.0f;
				}
				nowTime += Time.deltaTime;
			}
			
			//적 다 날리기,출현 정지.
			tempValue = successCount + failCount;
			// The phase ends on the first recorded result. FinishRush1 sets successCount to 1 when
			// the rush completes, and any failure ends the rush and sends the player to
			// TUTORIAL_FAIL.
			if( tempValue >= 1 )
			{
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj2 in enemys ) enemyObj2.SendMessage( "OutAwayDefault" );
				
				if( successCount >= 1 )
				{
					phaseCount = 4;
					HUDcontrol.SetDescriptionPanel( true );
					HUDcontrol.SetActiveTouchBtn( true );
					
					HUDcontrol.SetDescriptionText("做得很好,\n教程结束了，现在让我们正式进入爱丽丝的奇幻世界吧" );
					
					player.SendMessage( "SetBullet", true, SendMessageOptions.DontRequireReceiver );
				}
				else if( failCount >= 1 )
				{
					// The rush is undone by hand, because FinishRush1 would also record a success.
					isRush = false;
					player.SendMessage( "SetRushMode", 0 );
					
					GameSceneInfo.PlaySpeed = JTool.EncryptFloat(rushStartSpeed);

					rushWindEffect.gameObject.SetActive(false);
					
					MainCamera.SendMessage( "SetNextState", ECameraState.eCS_Normal );
					nextState = TUTORIAL_FAIL;
				}
			}
		}
		else if( phaseCount == 4 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					
					// 설정 저장.
					MyInfo.gUserInfo.mTutorial = false;
					
					// This clears the distance and score gathered during the tutorial, so the real
					// run starts from zero.
					GameSceneInfo.PlayDistance = JTool.EncryptFloat(0.0f);
					GameSceneInfo.PlayScore = JTool.EncryptFloat(0);
					
					// These PlayerPrefs keys persist the tutorial's completion. mTutorial is also
					// cleared in memory, so Update switches to normal play on the next frame.
					PlayerPrefs.SetInt("NeedTeach", 1 );
					PlayerPrefs.SetInt("mTutorial", 0 );
					
					HUDcontrol.SetEnable(true);
					
					player.SendMessage( "MaxShot", false );
				}
			}
		}
	}

	/// <summary>
	/// The boss step moves the player to appearPoint[2], the same point where the boss will appear,
	/// and disables shooting until the fight starts.
	/// </summary>
	public void InitBoos()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionPanel( true );
		HUDcontrol.SetActiveTouchBtn( true );
		HUDcontrol.SetDescriptionText("恐怖的女王来了");
		
		player.SendMessage( "SetMoveTo", appearPoint[2].transform.position.x, SendMessageOptions.DontRequireReceiver );
		
		successCount = 0;
		failCount = 0;
		
		player.SendMessage( "SetBullet", false, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// The boss step is two pages of text, then the boss spawns and shooting resumes. One success
	/// moves on to TUTORIAL_RUN. The fail branch needs more than one failure, and on failure the
	/// boss object is found by its clone name and destroyed.
	/// </summary>
	public void UpdateBoos()
	{
		bool toggle = true;
		
		int tempValue;
		
		GameObject[] enemys;
		GameObject enemyObj;
		
		if( phaseCount == 0 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionText("击败她吧" );
				}
			}
		}
		else if( phaseCount == 1 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					player.SendMessage( "SetBullet", true, SendMessageOptions.DontRequireReceiver );

					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					
					// The boss is spawned without keeping a reference. The fail branch finds it
					// later by its instance name "BossQueen(Clone)".
					Instantiate( boss, appearPoint[2].transform.position, Quaternion.identity );
				}
			}
		}
		else if( phaseCount == 2 )
		{
			// With exactly one failure and no success, neither branch fires, and the fight keeps
			// running.
			tempValue = successCount + failCount;
			if( tempValue >= 1 )
			{
				if( successCount >= 1 )
				{
					phaseCount = 3;
					HUDcontrol.SetDescriptionPanel( true );
					HUDcontrol.SetActiveTouchBtn( true );
					HUDcontrol.SetDescriptionText("做得很好.");
					
					enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
					foreach( GameObject enemyObj3 in enemys ) enemyObj3.SendMessage( "OutAwayDefault", SendMessageOptions.DontRequireReceiver );
					
					nextState = TUTORIAL_RUN;
				}
				else if( failCount > 1 ) // fail
				{
					enemyObj = GameObject.Find( "BossQueen(Clone)" );
					Destroy( enemyObj );
					
					enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
					foreach( GameObject enemyObj2 in enemys ) enemyObj2.SendMessage( "OutAwayDefault", SendMessageOptions.DontRequireReceiver );
					
					nextState = TUTORIAL_FAIL;
				}
			}
		}
	}

	/// <summary>
	/// The character step resets the spawn timer so that the first spawn comes after 1 s.
	/// </summary>
	public void InitDorothy()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("穿越时空而来的爱丽丝及其小伙伴们\n开始轮番上阵！");
		
		player.SendMessage( "SetMoveTo", appearPoint[2].transform.position.x, SendMessageOptions.DontRequireReceiver );
		
		successCount = 0;
		failCount = 0;
		
		nowTime = 0.0f;
		enemySpawnTime = 1.0f;
	}

	/// <summary>
	/// The character step shows each playable character for about ten seconds of enemies, switching
	/// through ChangeDorothy with types 4, 5 and then 1. After the last, it changes the player back
	/// and moves on to the boss step. The timer runs in every phase, but ChangeDorothy resets it.
	/// </summary>
	public void UpdateDorothy()
	{
		bool toggle = true;
		
		int closed;
		GameObject enemyObj;
		
		GameObject[] enemys;
		
		// The timer advances even in text phases. ChangeDorothy and the end of each fighting phase
		// reset it.
		nowTime += Time.deltaTime;
		
		if(phaseCount == 0)
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionText("第一个爱丽丝登场——巫师爱丽丝");
				}
			}
		}
		else if(phaseCount == 1)
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					
					// ChangeDorothy resets nowTime and enemySpawnTime, so the spawns in phase 2
					// are timed from this press.
					ChangeDorothy( 4 );
				}
			}
		}
		else if( phaseCount == 2 )
		{
			// Each spawn moves the next spawn time 0.3 s later, starting from 1.0 s. The
			// ten-second end is checked only on frames with no spawn due. For example, nowTime
			// 10.05 with the next spawn at 10.3 ends the phase.
			if( nowTime >= enemySpawnTime )
			{
				closed = JTool.GetRandom( 4 );
				
				enemyObj = (GameObject)Instantiate(enemy, appearPoint[closed].transform.position, Quaternion.identity);
				enemyObj.SendMessage("SetSuccessCheck", false);
				
				enemySpawnTime += 0.3f;
			}
			else if( nowTime > 10.0f)
			{
				phaseCount++;
				HUDcontrol.SetDescriptionPanel( true );
				HUDcontrol.SetActiveTouchBtn( true );
				
				HUDcontrol.SetDescriptionText("第二个爱丽丝登场——公主爱丽丝");
				
				nowTime = 0.0f;
				
				//적 다 날리기,출현 정지.
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj2 in enemys ) enemyObj2.SendMessage( "OutAwayDefault" );
			}
		}
		else if(phaseCount == 3)
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					ChangeDorothy( 5 );
				}
			}
		}
		else if( phaseCount == 4 )
		{
			if( nowTime >= enemySpawnTime )
			{
				closed = JTool.GetRandom( 4 );
				
				enemyObj = (GameObject)Instantiate(enemy, appearPoint[closed].transform.position, Quaternion.identity);
				enemyObj.SendMessage("SetSuccessCheck", false);
				
				enemySpawnTime += 0.3f;
			}
			else if( nowTime > 10.0f)
			{
				phaseCount++;
				HUDcontrol.SetDescriptionPanel( true );
				HUDcontrol.SetActiveTouchBtn( true );
				
				HUDcontrol.SetDescriptionText("让我们原来的爱丽丝重新回来吧");
				
				nowTime = 0.0f;
				
				//적 다 날리기,출현 정지.
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj2 in enemys ) enemyObj2.SendMessage( "OutAwayDefault" );
			}
		}
		else if( phaseCount == 5 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					ChangeDorothy( 1 );
				}
			}
		}
		else if( phaseCount == 6 )
		{
			if( nowTime >= enemySpawnTime )
			{
				closed = JTool.GetRandom( 4 );
				
				enemyObj = (GameObject)Instantiate(enemy, appearPoint[closed].transform.position, Quaternion.identity);
				enemyObj.SendMessage("SetSuccessCheck", false);
				
				enemySpawnTime += 0.3f;
			}
			else if( nowTime > 10.0f)
			{		
				//적 다 날리기,출현 정지.
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj2 in enemys ) enemyObj2.SendMessage( "OutAwayDefault" );
				
				// The player is sent ChangeFinish so the step ends on the original character. The
				// boss step begins on the next frame.
				nextState = TUTORIAL_BOOS;
				player.SendMessage("ChangeFinish");
			}
		}
	}

	/// <summary>
	/// This swaps the player for character type `type`. PlayerManager must exist in the scene, or
	/// only an error is logged. The tutorial spawn timer restarts at 1 s.
	/// </summary>
	public void ChangeDorothy( int type )
	{
		player.SendMessage( "ChangePlayer" );
		
		GameObject playerManager = GameObject.Find( "PlayerManager" );
		if( playerManager != null ) playerManager.SendMessage( "CreatePlayerTozShow", type );
		else Debug.LogError( "GameManager::StartDead - PlayerManager is null." );
		
		nowTime = 0.0f;
		enemySpawnTime = 1.0f;
	}

	/// <summary>
	/// The pet step starts enemy spawns 1 s after its fighting phase begins.
	/// </summary>
	public void InitFriend()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("爱丽丝有各种宠物，\n可以在游戏中帮助爱丽丝");
		
		player.SendMessage( "SetMoveTo", appearPoint[2].transform.position.x, SendMessageOptions.DontRequireReceiver );
		
		successCount = 0;
		failCount = 0;
		
		nowTime = 0.0f;
		enemySpawnTime = 1.0f;
	}

	/// <summary>
	/// The pet step spawns one pet at friendPoint and enemies every second for ten seconds. It then
	/// removes the pet and clears the enemies. Ten failures send the player to TUTORIAL_FAIL.
	/// </summary>
	public void UpdateFriend()
	{
		bool toggle = true;
		
		GameObject friendObj;
		
		GameObject[] enemys;
		GameObject enemyObj;
		
		int closed;
		
		if( phaseCount == 0 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionText("他们来了，让他一起和爱丽丝并肩作战吧" );
				}
			}
		}
		else if( phaseCount == 1 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					
					Instantiate( tFriend, friendPoint.transform.position, Quaternion.identity );
				}
			}				
		}
		else if( phaseCount == 2 )
		{
			// The ten-second timer advances only in phase 2, because nowTime is increased at the
			// end of this branch.
			if( nowTime >= 10.0f )
			{
				//친구 제거
				friendObj = GameObject.FindGameObjectWithTag("Friend");
				Destroy( friendObj );
				
				//적 다 날리기,출현 정지.
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj3 in enemys ) enemyObj3.SendMessage( "OutAwayDefault" );
				
				phaseCount = 3;
				HUDcontrol.SetDescriptionPanel( true );
				HUDcontrol.SetActiveTouchBtn( true );
				HUDcontrol.SetDescriptionText("一次游戏最多携带两个宠物." );
			}
			
			//버그 막기용
			if( failCount >= 10 )
			{
				//친구 제거
				friendObj = GameObject.FindGameObjectWithTag("Friend");
				// Ten failures also remove the pet and the enemies before the fail step starts.
				Destroy( friendObj );
				
				//적 다 날리기,출현 정지.
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj2 in enemys ) enemyObj2.SendMessage( "OutAwayDefault" );
				
				nextState = TUTORIAL_FAIL;
			}
			
			// Spawning is checked after the end tests, so one more enemy may appear on the frame
			// the phase ends.
			if( nowTime >= enemySpawnTime )
			{
				closed = JTool.GetRandom( 4 );
				
				enemyObj = (GameObject)Instantiate(enemy, appearPoint[closed].transform.position, Quaternion.identity);
				enemyObj.SendMessage("SetSuccessCheck", false);
				
				enemySpawnTime += 1.0f;
			}

			nowTime += Time.deltaTime;
		}
		else if( phaseCount == 3 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = TUTORIAL_DOROTHY;
				}
			}
		}
	}

	/// <summary>
	/// The shooting step moves the player to the centre point and holds fire until the goal text
	/// has been shown.
	/// </summary>
	public void InitShot()
	{
		phaseCount = 0;
		
		HUDcontrol.SetDescriptionText("敌人出现了.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262.0f, -100.0f ) );

		player.SendMessage( "SetMoveTo", appearPoint[2].transform.position.x, SendMessageOptions.DontRequireReceiver );
		
		successCount = 0;
		failCount = 0;
		
		player.SendMessage( "SetBullet", false, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// The shooting step spawns five enemies at appearPoint 0 to 4 and passes once three are
	/// killed. Any failure before that goes to TUTORIAL_FAIL.
	/// </summary>
	public void UpdateShot()
	{
		bool toggle = true;
		
		GameObject[] enemys;
		
		if( phaseCount == 0 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionText("至少杀死三名敌人" );
					
					successCount = 0;
					
					player.SendMessage( "SetBullet", true, SendMessageOptions.DontRequireReceiver );
				}
			}
		}
		else if( phaseCount == 1 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					
					// Five enemies are placed at once, while the goal is three kills, so the
					// player can miss two.
					Instantiate(enemy, appearPoint[0].transform.position, Quaternion.identity);
					Instantiate(enemy, appearPoint[1].transform.position, Quaternion.identity);
					Instantiate(enemy, appearPoint[2].transform.position, Quaternion.identity);
					Instantiate(enemy, appearPoint[3].transform.position, Quaternion.identity);
					Instantiate(enemy, appearPoint[4].transform.position, Quaternion.identity);
					
					phaseCount++;
				}
			}
		}
		else if( phaseCount == 2 )
		{
			// Success is checked before failure, so three kills pass even if a failure is recorded
			// in the same frame.
			if( successCount >= 3 )
			{
				phaseCount++;
				
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj2 in enemys ) enemyObj2.SendMessage( "OutAwayDefault" );
				
				HUDcontrol.SetDescriptionText("做得很好.");
				HUDcontrol.SetDescriptionPanel( true );
				HUDcontrol.SetActiveTouchBtn( true );
			}
			else if( failCount >= 1 )
			{
				nextState = TUTORIAL_FAIL;
			}
		}
		else if( phaseCount == 3 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = TUTORIAL_FRIEND;
				}
			}
		}
	}

	/// <summary>
	/// The item step is the first tutorial step. It shows the description panel, hides the normal
	/// HUD, and destroys all leftover enemies. Shooting is disabled so that only the item can
	/// score.
	/// </summary>
	public void InitSlow()
	{
		phaseCount = 0;
		
		HUDcontrol.SetDescriptionPanel( true );
		HUDcontrol.SetActiveTouchBtn( true );
		HUDcontrol.SetEnable(false );
		
		GameObject[] enemys;
		
		// 남은건 다 지워.
		enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
		// Enemies are destroyed outright here, while other steps send OutAwayDefault and let them
		// leave.
		foreach( GameObject enemyObj2 in enemys ) Destroy( enemyObj2 );
		
		HUDcontrol.SetDescriptionText("在商店购买的道具可在游戏中使用.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262.0f, -100.0f ) );
		
		successCount = 0;
		failCount = 0;
		
		nowTime = 0.0f;
		
		enemySpawnTime = 0.5f;
		
		player.SendMessage( "SetBullet", false, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// The item step pages through three texts, then enables the tutorial HUD and the item button
	/// and spawns enemies every second. It passes when UseMeteoInTutorial reports success. It also
	/// moves on to the pet step after 20 s even without a success.
	/// </summary>
	public void UpdateSlowItem()
	{
		bool toggle = true;
		
		int closed;
		GameObject enemyObj;
		
		GameObject[] enemys;
		
		int tempValue;
		
		if( phaseCount == 0 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					
					HUDcontrol.SetDescriptionText("其中一个是流星道具、向前方发射流星炮轰敌人."  );
				}
			}
			
			// Results are cleared on every frame of phase 0, so anything reported before the fight
			// is ignored.
			successCount = 0;
			failCount = 0;
		}
		else if( phaseCount == 1 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
				
					HUDcontrol.SetDescriptionText("点击左侧方向盘上方的图标."  );
				}
			}
		}
		else if( phaseCount == 2 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
					// SetEnableInTutorial and TouchBtn expose the item button that leads to
					// UseMeteoInTutorial.
					HUDcontrol.SetEnableInTutorial(true);
					
					TouchBtn.SetActive(true);
				}
			}
		}
		else if( phaseCount == 3 )
		{
			if( nowTime >= enemySpawnTime )
			{
				closed = JTool.GetRandom( 4 );
				
				enemyObj = (GameObject)Instantiate(enemy, appearPoint[closed].transform.position, Quaternion.identity);
				enemyObj.SendMessage("SetSuccessCheck", false);
				
				enemySpawnTime += 1.0f;
			}
			nowTime += Time.deltaTime;
			
			
			// After 20 s, the step moves to the pet step regardless of the result, with shooting
			// restored and the button hidden.
			if( nowTime >= 20.0f )
			{
				nextState = TUTORIAL_FRIEND;
				
				player.SendMessage( "SetBullet", true, SendMessageOptions.DontRequireReceiver );
				
				HUDcontrol.SetDescriptionPanel( true );
				HUDcontrol.SetActiveTouchBtn( true );
				HUDcontrol.SetEnable(false );
				TouchBtn.SetActive(false);
				
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj4 in enemys ) enemyObj4.SendMessage( "OutAwayDefault" );
			}
			
			// On the first result, the enemies are cleared and the tutorial HUD is disabled. A
			// success shows the "well done" page, and a failure goes to TUTORIAL_FAIL.
			tempValue = successCount + failCount;
			if( tempValue >= 1 )
			{
				//적 다 날리기,출현 정지.
				enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
				foreach( GameObject enemyObj2 in enemys ) enemyObj2.SendMessage( "OutAwayDefault" );
				
				HUDcontrol.SetEnableInTutorial(false );
				
				if( successCount >= 1 )
				{
					phaseCount = 4;
					TouchBtn.SetActive(false);
					HUDcontrol.SetDescriptionPanel( true );
					HUDcontrol.SetActiveTouchBtn( true );
					HUDcontrol.SetTouchBtnPos( new Vector2( 262.0f, -100.0f ) );
					HUDcontrol.SetDescriptionText("做得很好.");
				}
				else if( failCount >= 1 )
				{
					TouchBtn.SetActive(false);
					nextState = TUTORIAL_FAIL;
				}
			}
		}
		else if( phaseCount == 4 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = TUTORIAL_FRIEND;
					
					player.SendMessage( "SetBullet", true, SendMessageOptions.DontRequireReceiver );
				}
			}
		}
	}

	/// <summary>
	/// The coin step resets its counters and shows its first text.
	/// </summary>
	public void InitMoney()
	{
		phaseCount = 0;
		
		HUDcontrol.SetDescriptionText("游戏中会出现金币.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262.0f, -100.0f ) );
		
		successCount = 0;
		failCount = 0;
	}
	
	/// <summary>
	/// This coroutine starts anew every frame. Phase 1 spawns ten coins behind this object's
	/// position and waits 3 s before it moves to phase 2. Phase 2 checks the coin result on every
	/// frame and chooses between moving on to the slow step and failing.
	/// </summary>
	public IEnumerator UpdateMoney()
	{
		int i;
		Vector3 pos;
		
		int tempValue;
		
		bool toggle = true;
		
		
		if( phaseCount == 0 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					
					HUDcontrol.SetDescriptionText("操作爱丽丝至少吃到一枚金币."  );
				}
			}
		}
		else if( phaseCount == 1 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
		
					// The coins are placed 5 units apart along negative z. For example, i from 0
					// to 9 gives offsets of 0 to -45.
					for( i=0; i<10; i++ )
					{
						pos = new Vector3( this.transform.position.x, this.transform.position.y, this.transform.position.z - (i*5) );
						Instantiate( coinGold, pos, Quaternion.identity );
					}
					
					// TouchBtnPush was cleared before this wait, so the runs started in later
					// frames do not pass the button check again while this one waits.
					yield return new WaitForSeconds(3.0f);
					
					phaseCount++;
				}
			}
		}
		else if( phaseCount == 2 )
		{
			// A success moves on to TUTORIAL_SLOW. The else branch sets TUTORIAL_FAIL on any frame
			// where no result has been recorded yet.
			tempValue = successCount + failCount;
			if( tempValue >= 1 )
			{
				if( successCount >= 1 )
				{
					phaseCount = 3;
					HUDcontrol.SetDescriptionPanel( true );
					HUDcontrol.SetActiveTouchBtn( true );
					
					HUDcontrol.SetDescriptionText("做得很好.");
					
					nextState = TUTORIAL_SLOW;
				}
			}
			else
			{
				nextState = TUTORIAL_FAIL;
			}
		}
	}

	/// <summary>
	/// The obstacle step resets its counters and shows its first text.
	/// </summary>
	public void InitObstacle()
	{
		phaseCount = 0;
		
		HUDcontrol.SetDescriptionText("在游戏中会出现各种需要躲避的障碍物.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262.0f, -100.0f ) );
		
		successCount = 0;
		failCount = 0;
	}
	
	/// <summary>
	/// This coroutine starts anew every frame. Phase 1 spawns three rounds of two obstacles, half a
	/// second apart, through ObstacleManager. Phase 2 waits for six results in total and needs all
	/// six to be successes.
	/// </summary>
	public IEnumerator UpdateObstacle()
	{
		bool toggle = true;
		
		if( phaseCount == 0 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionText("通过左右按钮，避开障碍物."  );
				}
			}
		}
		else if( phaseCount == 1 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					
					HUDcontrol.SetDescriptionPanel( false );
					HUDcontrol.SetActiveTouchBtn( false );
				
					// 무조건 위아래로만 나가게.
					obstacleManager.SpawnObstacleByType( 0, 5 );
					obstacleManager.SpawnObstacleByType( 1, 5 );
					
					// These waits space out the rounds without stopping the frame. During them,
					// phaseCount is already 2 and results are being read.
					yield return new WaitForSeconds(0.5f);
					
					obstacleManager.SpawnObstacleByType( 0, 5 );
					obstacleManager.SpawnObstacleByType( 1, 5 );
					
					yield return new WaitForSeconds(0.5f);
					
					obstacleManager.SpawnObstacleByType( 0, 5 );
					obstacleManager.SpawnObstacleByType( 1, 5 );
				}
			}	
		}
		else if( phaseCount == 2 )
		{
			int tempValue;
			
			tempValue = successCount + failCount;
			// Three rounds of two make six obstacles. For example, five successes and one failure
			// reach six results and fail the step.
			if( tempValue >= 6 )
			{			
				if( successCount >= 6 )
				{
					phaseCount = 3;
					HUDcontrol.SetDescriptionPanel( true );
					HUDcontrol.SetActiveTouchBtn( true );
					
					HUDcontrol.SetDescriptionText("做得很好.");
				}
				else
				{
					GameObject[] obstacles = GameObject.FindGameObjectsWithTag( "Obstacle" );
					foreach( GameObject obstacle in obstacles ) obstacle.SendMessage( "OutAwayDefault" );
					
					nextState = TUTORIAL_FAIL;
				}
			}
		}
		else if( phaseCount == 3 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = TUTORIAL_MONEY;
				}
			}
		}
	}

	/// <summary>
	/// The welcome step shows its first text and destroys any enemies left over.
	/// </summary>
	public void InitInfo()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("欢迎来到爱丽丝的奇妙世界，\n让我们先简单学习下如何畅游仙境。");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262.0f, -100.0f ) );
		
		GameObject[] enemys = GameObject.FindGameObjectsWithTag( "Enemy" );
		foreach( GameObject enemyObj in enemys ) Destroy( enemyObj );
	}

	/// <summary>
	/// The welcome step is two pages of text, then it moves on to the obstacle step.
	/// </summary>
	public void UpdateInfo()
	{
		bool toggle = true;
		
		if( phaseCount == 0 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount++;
					HUDcontrol.SetDescriptionText("屏幕中央看见的是\n爱丽丝，操纵他\n开始进行游戏." );
				}
			}
		}
		else if( phaseCount == 1 )
		{
			if( TouchBtnPush == toggle )
			{
				TouchBtnPush = false;
				if( !MessageFinish )
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = TUTORIAL_OBSTACLE;
				}
			}
		}
	}

	/// <summary>
	/// The fail step shows its message and stops the player from shooting.
	/// </summary>
	public void InitFail()
	{
		phaseCount = 0;
		
		HUDcontrol.SetDescriptionPanel( true );
		HUDcontrol.SetActiveTouchBtn( true );
		HUDcontrol.SetTouchBtnPos( new Vector2( 262.0f, -100.0f ) );
		
		HUDcontrol.SetDescriptionText("好遗憾失败了.\n再试一次");
		
		player.SendMessage( "SetBullet", false, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// After the player confirms the fail message, the step that failed runs again from its Init.
	/// That works because prevState holds that step and UpdateTutorial sees nowState change.
	/// </summary>
	public void UpdateFail()
	{
		bool toggle = true;
		
		if( phaseCount == 0 && TouchBtnPush == toggle )
		{
			TouchBtnPush = false;
			if( !MessageFinish )
			{
				HUDcontrol.SetDescriptionTextFull();
			}
			else
			{
				// The fail step does not clear successCount or failCount. The Init of the step
				// that runs again resets them.
				nextState = prevState;
				player.SendMessage( "SetBullet", true, SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	/// <summary>
	/// Other objects call these counters to report tutorial results. They only add; each step's
	/// Init resets them.
	/// </summary>
	public void AddSuccessCount( int count ) { successCount = successCount + count; }
	public void AddFailCount( int count ) { failCount = failCount + count; }

	/// <summary>
	/// This is the main per-frame play logic. It spawns the next pattern every
	/// PatternCheckDistance, raises defSpeed every PlaySpeedIncDistance, and builds this frame's
	/// speed from defSpeed and the rush and event offsets. It then integrates distance and runs the
	/// versus checks and cooldowns. Everything is written back encoded at the end.
	/// </summary>
	public void UpdateNormal()
	{
		bool toggle = true;
		
		float decSpeed;
		float tempDistance;
		float tempDistanceDelta;
		
		decSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		tempDistance = JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		tempDistanceDelta = JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		
		// For example, with PatternCheckDistance 50 and 0.4 travelled per frame, a pattern spawns
		// about every 125 frames, and its distance counter restarts from zero.
		if( isGenerateWave == toggle && patternNowDistance >= GameSceneInfo.PatternCheckDistance )
		{
			patternNowDistance = 0;
			
			if( CheckWaveIndex() ) GeneratePattern( GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternType[ nowPatternIndex ] );
			else Debug.LogError( "GameManager::UpdateNomal - ERROR wave: " + nowWaveIndex + " patter: " + nowPatternIndex );
			
			FindNextWave();
		}
		
		// The cap compares the decoded speed from the last frame with PlaySpeedMax. One step can
		// push defSpeed past the cap, after which further steps stop.
		if( decSpeed < GameSceneInfo.PlaySpeedMax )
		{
			if( speedCheckDistance >= GameSceneInfo.PlaySpeedIncDistance)
			{
				HUDcontrol.OnSpeedUp();
				
				defSpeed += playSpeedInc;
				speedCheckDistance = 0.0f;
				
				soundManager.SendMessage( "PlaySoundEffect", speedUpSound );
			}
		}
		
		// While dead, only defSpeed counts, and StartDeath or StartDeathSub has set it to zero.
		// The speed therefore drops to zero even if rush or event offsets are still set.
		if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH ) == GameSceneInfo.GST_DEATH )
		{
			decSpeed = defSpeed;
		}
		else
		{
			decSpeed = defSpeed + adjustSpeedRush + adjustSpeedEvent;
		}
		
		// For example, prev 100, speed 20 and deltaTime 0.02 give a distance of 100.4 and a delta
		// of 0.4.
		prevDistance = tempDistance;
		tempDistance += decSpeed * Time.deltaTime;
		tempDistanceDelta = tempDistance - prevDistance;
		
		// During events, neither patterns nor speed-ups advance, so both counters resume from
		// where they were after the event.
		if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT ) != GameSceneInfo.GST_EVENT )
		{
			patternNowDistance += tempDistanceDelta;
			speedCheckDistance += tempDistanceDelta;
		}
		
		// The boss spawns once, when the score reaches the friend's record outside an event. Wave
		// generation and all spawners stop for good, and pets receive StartEvent.
		if( GameSceneInfo.VsMode == toggle )
		{
			if( !isVsBoss )
			{
				if( JTool.DecryptInt( GameSceneInfo.PlayScore ) >= GameSceneInfo.VsModeScore )
				{
					if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT ) != GameSceneInfo.GST_EVENT )
					{
						GenerateVsBoss();
						isVsBoss = true;
						isGenerateWave = false;
						enemyManager.CloseSpawnEnemy();
						obstacleManager.CloseSpawnObstacle();
						
						GameObject[] friends = null;
						friends = GameObject.FindGameObjectsWithTag( "Friend" );
						
						foreach( GameObject friend in friends ) friend.SendMessage( "StartEvent" );
					}
				}
			}
		}
		
		// The chaser spawns once the score passes the target's record. SetFriendRank picks a new
		// target only after VsFriendCheckDistance more distance.
		if( vsFriendAppear == toggle )
		{
			// 만약 점수가 상대방 기록 넘어 섰으면.
			if( JTool.DecryptInt( GameSceneInfo.PlayScore ) > vsFriendRecord )
			{
				// 플래그 끄고.
				vsFriendAppear = false;

				// 추격자 생성.
				enemyManager.SpawnVsFriend( MyInfo.gNetworkRankInfoList[ vsFriendIndex ].mProfileImageUrl );
				
				// 초기화
				vsCheckFriendRank = true;
				vsNowCheckFriend = 0.0f;
			}
		}
		
		// The counter is compared before it is increased, so the recheck happens one frame after
		// the distance passes the limit.
		if( vsCheckFriendRank == toggle)
		{
			// 일정 거리 감시해서 다시 기록 복귀할지 안할지 봄.
			if( vsNowCheckFriend > GameSceneInfo.VsFriendCheckDistance )
			{
				// 초기화
				vsCheckFriendRank = false;
				vsNowCheckFriend = 0.0f;
				
				SetFriendRank();
			}
			
			vsNowCheckFriend += tempDistanceDelta;
		}
		
		// Both cooldowns grow only while UpdateNormal runs, so they do not advance during the
		// tutorial or a pause.
		meteoCoolTime += Time.deltaTime;
		slowCoolTime += Time.deltaTime;
		
		// The speed stored back is this frame's composed speed. The next frame's cap test and rush
		// logic read it.
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat( decSpeed );
		GameSceneInfo.PlayDistance = JTool.EncryptFloat( tempDistance );
		GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat( tempDistanceDelta );
	}
	
	/// <summary>
	/// This validates the current wave and pattern before the table is indexed. The checks go in
	/// order: wave index range, wave entry, pattern index range, pattern entry. Each failure logs
	/// its reason and returns false, and UpdateNormal then skips the spawn but still advances.
	/// </summary>
	public bool CheckWaveIndex()
	{
		bool result;
		if( nowWaveIndex < 0 || nowWaveIndex >= GameSceneInfo.WaveInfoTable.Length ) {
			Debug.LogError( "GameManager::CheckWaveIndex - nowWaveIndex range is out." );
			result = false;
		}
		else if( GameSceneInfo.WaveInfoTable[ nowWaveIndex ] == null ) {
			Debug.LogError( "GameManager::CheckWaveIndex - GameSceneInfo.WaveInfoTable[nowWaveIndex] is null." );
			result = false;
		}
		else if( nowPatternIndex < 0 || nowPatternIndex >= GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternType.Length ) {
			Debug.LogError( "GameManager::CheckWaveIndex - nowPatternIndex range is out." );
			result = false;
		}
		else if( GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternType[ nowPatternIndex ] == null ) {
			Debug.LogError( "GameManager::CheckWaveIndex - GameSceneInfo.WaveInfoTable[nowWaveIndex].patternType[nowPatternIndex] is null." );
			result = false;
		}
		else result = true;
		
		return result;
	}
	
	/// <summary>
	/// GeneratePattern maps a pattern number to its PatternInfoTable row and sends the row's type,
	/// batchType and the wave's weight to the manager that handles that type range. Enemies are
	/// types 1 to 7, obstacles 11 to 18, items 31, and bonuses 32 to 38. Other types do nothing.
	/// </summary>
	public void GeneratePattern( int patternType ) // patternIndex = patternType(번호)
	{
		int mod;
		int patternIndex;
		
		// 패턴이 없으면 리턴.
		if ( patternType == 0 ) return;
		
		// An unknown pattern number only logs, and nothing spawns.
		patternIndex = FindPatternIndex( patternType );
		if( patternIndex < 0 ) Debug.LogError( "GameManager::GeneratePattern - Do not exist patternType. "+ patternType );
		else
		{
			// The row's type picks the manager and is also passed on as the pattern type.
			mod = GameSceneInfo.PatternInfoTable[ patternIndex ].type;
			switch( mod )
			{
			// enemy
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			
				enemyManager.SetItem( GameSceneInfo.WaveInfoTable[ nowWaveIndex ].coinRate, 
					GameSceneInfo.WaveInfoTable[ nowWaveIndex ].itemRate,GameSceneInfo.WaveInfoTable[ nowWaveIndex ].itemSpawnType );
					
				enemyManager.SetPatternEnemy( GameSceneInfo.PatternInfoTable[ patternIndex ].type,
										 GameSceneInfo.PatternInfoTable[ patternIndex ].batchType, 
										 GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternWeight );
				break;
				
			// obstacle
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
				
				// 주의: itemManager 도 섞여 있음.
				obstacleManager.SetPatternObstacle( GameSceneInfo.PatternInfoTable[ patternIndex ].type,
										 GameSceneInfo.PatternInfoTable[ patternIndex ].batchType, 
										 GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternWeight );
				
				// Obstacle waves take the item rate and spawn type, but not the coin rate that
				// enemy waves receive.
				obstacleManager.SetItem( GameSceneInfo.WaveInfoTable[ nowWaveIndex ].itemRate, GameSceneInfo.WaveInfoTable[ nowWaveIndex ].itemSpawnType );
				
				break;
				
			// item
			case 31:
				itemManager.SetPatternItem( GameSceneInfo.PatternInfoTable[ patternIndex ].type,
										 	GameSceneInfo.PatternInfoTable[ patternIndex ].batchType, 
										 	GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternWeight );
				break;
			
			// bonus
			case 32:
			case 33:
			case 34:
			case 35:
			case 36:
			case 37:
			case 38:
				itemManager.SetPatternBonus( GameSceneInfo.PatternInfoTable[ patternIndex ].type,
										 GameSceneInfo.PatternInfoTable[ patternIndex ].batchType, 
										 GameSceneInfo.WaveInfoTable[ nowWaveIndex ].patternWeight );
				break;

			default :
				break;
			}
		}
	}
	
	/// <summary>
	/// This is a linear search for the first row whose index equals patternType. It returns -1 if
	/// there is none.
	/// </summary>
	public int FindPatternIndex( int patternType ) // return patternIndex
	{
		int count = GameSceneInfo.PatternInfoTable.Length;
		int i, result;
		result = -1;
		for( i=0; i<count; i++ ) if( patternType == GameSceneInfo.PatternInfoTable[ i ].index )
		{
			result = i;
			break;
		}
			
		return result;
	}

	/// <summary>
	/// This returns an integer from 0 to maxValue by drawing on a tenfold scale and dividing by 10.
	/// For example, maxValue 3 gives Random.Range(0, 39), so 0 to 38, which divided by 10 is 0 to
	/// 3.
	/// </summary>
	public int GetRandom( int maxValue )
	{
		int result = 0;
		int temp;
		int theMax = (maxValue+1) * 10;
		temp = Random.Range( 0, theMax-1 );
		if( temp > 0 ) result = temp / 10;
		
		return result;
	}
	
	/// <summary>
	/// The tenfold scale works the same way here. For example, (2, 4) draws from Random.Range(20,
	/// 50), so 20 to 49, which divided by 10 is 2 to 4.
	/// </summary>
	public int GetRandomRange( int minValue, int maxValue )
	{
		int result = 0;
		int temp;		
		int min = minValue * 10;
		int max = (maxValue+1) * 10;
		temp = Random.Range( min, max );
		if(temp > 0) result = temp / 10;
		
		return result;
	}

	/// <summary>
	/// This picks one element at random. For example, three elements give Random.Range(0, 30), so 0
	/// to 29, which divided by 10 is an index from 0 to 2.
	/// </summary>
	public int GetRandomSet( int[] numArray )
	{
		int result = 0;
		int temp;

		int num = numArray.Length * 10;
		temp = Random.Range( 0, num );
		if( temp > 0 ) temp = temp / 10;
		
		if( numArray[ temp ] != null ) result = numArray[ temp ];
		else Debug.LogError( "GameManager::GetRandomSet - random is over range. " + temp );
		
		return result;
	}

	/// <summary>
	/// The draw is 0 to 99 and a box spawns when rate is at least the draw. For example, rate 30
	/// spawns on 31 of 100 draws.
	/// </summary>
	public void ItemCheck( int rate )
	{
		int result = Random.Range( 0, 100 );
		
		if( rate >= result) itemManager.SpawnItemBox();
	}
	
	/// <summary>
	/// This spawns the bonus for the given type. Types 1 to 3 fire on every call, types 4 and 5
	/// only on the call that follows a wave change, and other types do nothing.
	/// </summary>
	public void BonusCheck( int type )
	{
		bool toggle = true;

		switch( type )
		{
		case 1:
			itemManager.SpawnBonusPerPattern_1_2();
			break;
			
		case 2:
			itemManager.SpawnBonusPerPattern_1_5();
			break;
			
		case 3:
			itemManager.SpawnBonusPerPattern_100();
			break;
		
		case 4:
			if( changeWave == toggle ) itemManager.SpawnBonusPerWaveOne();
			break;
			
		case 5:
			if( changeWave == toggle ) itemManager.SpawnBonusPerFull();
			break;
		}		
	}
	
	/// <summary>
	/// SetFriendRank chooses the versus target. Among other players with a positive record above
	/// the current score, it takes the lowest record. If there is none, it falls back to the
	/// player's own record when that is above the score. The target's HUD fields are filled, and
	/// UpdateNormal is armed through vsFriendAppear.
	/// </summary>
	public void SetFriendRank()
	{
		int max = MyInfo.gNetworkRankInfoList.Count;
		int i,targetValue, targetIndex;
		int score;

		vsFriendIndex = -1;
		vsFriendRecord = -0.1f;
		vsIsMine = false;
		
		HUDcontrol.SetActiveVsFriendPanel( false );
		
		// With an empty ranking list, the target stays cleared and the panel stays hidden.
		if( max <= 0 ) return;
		
		targetValue = 0;
		targetIndex = -1;
		
		score = JTool.DecryptInt( GameSceneInfo.PlayScore );
		
		// For example, a score of 500 with other records of 800, 600 and 400 selects 600. The 400
		// record is already passed, and 800 is not the nearest.
		for( i=0; i < max; i++ )
		{
			if( MyInfo.gUserInfo.mUserID == MyInfo.gNetworkRankInfoList[ i ].mUserID )
			{
				continue;
			}
			
			// The first record that qualifies seeds the search. Later ones replace it only when
			// they are lower and still above the score.
			if( targetIndex < 0 )
			{
				if( MyInfo.gNetworkRankInfoList[ i ].mBestRecord > 0 )
				if( MyInfo.gNetworkRankInfoList[ i ].mBestRecord > score )
				{
					targetValue = MyInfo.gNetworkRankInfoList[ i ].mBestRecord;
					targetIndex = i;
				}
			}
			else
			{
				if( MyInfo.gNetworkRankInfoList[ i ].mBestRecord > 0 )
				if( MyInfo.gNetworkRankInfoList[ i ].mBestRecord < targetValue && MyInfo.gNetworkRankInfoList[ i ].mBestRecord > score )
				{
					targetValue = MyInfo.gNetworkRankInfoList[ i ].mBestRecord;
					targetIndex = i;
				}
			}
		}
		
		// 못찾은 경우 나 자신이 타겟이 됨
		if( targetIndex < 0 )
		{
			// The player's own record is used only when no one else is ahead, and only if it beats
			// the current score.
			for( i=0; i < max; i++ )
			{
				if( MyInfo.gUserInfo.mUserID == MyInfo.gNetworkRankInfoList[ i ].mUserID )
				{
					if( MyInfo.gNetworkRankInfoList[ i ].mBestRecord > 0 )
					if( MyInfo.gNetworkRankInfoList[ i ].mBestRecord > score ) targetIndex = i;

					break;
				}
			}
		}
		
		if( targetIndex < 0 ) { Debug.Log( "GameManager::SetFriendRank - Do not Find FriendRankInfo" ); return; }
		
		if ( MyInfo.gNetworkRankInfoList[ targetIndex ] == null ) { Debug.LogError( "GameManager::SetFriendRank - MyInfo.gNetworkRankInfoList is null." ); return; }
	
		// rank set.
		vsFriendAppear = true;
		// vsFriendRecord is what UpdateNormal compares the score against to spawn the chaser.
		vsFriendIndex = targetIndex;
		vsFriendRecord = MyInfo.gNetworkRankInfoList[ targetIndex ].mBestRecord;
		
		HUDcontrol.SetActiveVsFriendPanel( false );
		HUDcontrol.SetVsFriendName( MyInfo.gNetworkRankInfoList[ targetIndex ].mNickname );
		HUDcontrol.SetVsFriendRank( MyInfo.gNetworkRankInfoList[ targetIndex ].mRank );
		HUDcontrol.SetVsFriendScore( MyInfo.gNetworkRankInfoList[ targetIndex ].mBestRecord );
		HUDcontrol.SetVsFriendImg( MyInfo.gNetworkRankInfoList[ targetIndex ].mProfileImageUrl );
	}

	/// <summary>
	/// StartRush begins a rush. It records the speed to return to, clears the rush offset and
	/// distance, and switches the player, camera, wind effect and sound into rush mode. isBoom is
	/// cleared so that the slowdown can fire one explosion again.
	/// </summary>
	public void StartRush()
	{
		isBoom = false;
		isRush = true;
		// While paused, PlaySpeed is zero, so the speed saved in pauseSpeed is used. Otherwise the
		// rush would return to zero speed.
		rushStartSpeed = isPause ? pauseSpeed : JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		
		adjustSpeedRush = 0.0f;
		
		rushNowDistance = 0.0f;
		
		if( player == null ) 
		{
			player = GameObject.FindGameObjectWithTag( "Player" );
			Debug.Log("GameManager::StartRush() - player is null.");
		}
		
		player.SendMessage( "SetRushMode", 1 );
		
		MainCamera.SendMessage( "SetNextState", ECameraState.eCS_Run );
		
		rushWindEffect.gameObject.SetActive(true);	
		
		soundManager.SendMessage( "PlaySoundEffect", rushSound );			
	}

	/// <summary>
	/// This is the tutorial rush. It writes PlaySpeed directly, because UpdateNormal does not run
	/// in the tutorial. The speed rises by RushSpeedInc per frame until RushSpeedMax, and after
	/// rushFinishDistance it falls by RushSpeedDec per frame until it is back at rushStartSpeed.
	/// </summary>
	public void UpdateRush1()
	{
		float decSpeed;
		
		decSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		// 일정거리가 되면
		if( rushNowDistance > rushFinishDistance )
		{
			// On the way down, the first frame that comes within 5 of the start speed sets off the
			// one-time explosion. For example, a start of 10 and a speed of 14.5 gives 4.5, so it
			// fires.
			if( decSpeed > rushStartSpeed )
			{
				decSpeed = decSpeed - GameSceneInfo.RushSpeedDec;
				
				// 종료하기전에 일정속도로 도달하면 폭탄
				if( decSpeed - rushStartSpeed < 5.0f && isBoom == false )
				{
					isBoom = true;
				
					// Boom!!
					player.SendMessage( "AttackBoom" );
					MainCamera.SendMessage( "SetNextState", ECameraState.eCS_Normal );
					
					rushWindEffect.gameObject.SetActive(false);
				}
			}
			else
			{
				FinishRush1();
			}
		}
		else
		{
			// The camera switches to follow once two thirds of the base rush distance is covered.
			// For example, RushDistance 300 switches after 200.
			if( rushNowDistance > (GameSceneInfo.RushDistance/1.5f) )
			{
				MainCamera.SendMessage( "SetNextState", ECameraState.eCS_Follow, SendMessageOptions.DontRequireReceiver );
			}
			
			// 지속썹의 움직임.
			if( decSpeed < GameSceneInfo.RushSpeedMax )
			{
				decSpeed = decSpeed + GameSceneInfo.RushSpeedInc;
			}
		}

		// The delta read here is the one written by the previous UpdateTutorial frame.
		rushNowDistance += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);

		GameSceneInfo.PlaySpeed = JTool.EncryptFloat( decSpeed );
	}

	/// <summary>
	/// This ends the tutorial rush. It restores rushStartSpeed, turns off the effect and camera
	/// state and records a success, which UpdateRunish reads as the step passing.
	/// </summary>
	public void FinishRush1()
	{
		isRush = false;
		
		// 실제 스피드 원위치.
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat(rushStartSpeed);
		
		// 실제 급출 이펙트 OFF.
		rushWindEffect.gameObject.SetActive(false);
		
		// 맵 정상으로
		MainCamera.SendMessage( "SetNextState", ECameraState.eCS_Normal );
		
		player.SendMessage( "SetRushMode", 0 );
		
		// This is the only success signal the run step gets, so reaching it ends the tutorial.
		successCount = 1;
	}

	/// <summary>
	/// This is the in-game rush. It only moves adjustSpeedRush, which UpdateNormal adds on the next
	/// frame. The offset rises by RushSpeedInc per frame while the speed is below RushSpeedMax and
	/// falls by RushSpeedDec per frame after rushFinishDistance. When the speed is no longer above
	/// rushStartSpeed, FinishRush runs. rushNowDistance grows by this frame's delta.
	/// </summary>
	public void UpdateRush()
	{
		float decSpeed;
		
		decSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		
		// 일정거리가 되면
		if( rushNowDistance > rushFinishDistance )
		{
			// 일정속도로 도달하면 종료
			if( decSpeed > rushStartSpeed )
			{
				// 종료하기전에 일정속도로 감속
				adjustSpeedRush -= GameSceneInfo.RushSpeedDec;
				
				// 종료하기전에 일정속도로 도달하면 폭탄
				if( decSpeed - rushStartSpeed < 5.0f && isBoom == false )
				{
					isBoom = true;
				
					player.SendMessage( "AttackBoom" );
					MainCamera.SendMessage( "SetNextState", ECameraState.eCS_Normal );
					rushWindEffect.gameObject.SetActive(false);
				}
			}
			else
			{
				FinishRush();
			}
		}
		else
		{
			// 지속썹의 움직임.
			if( rushNowDistance > (GameSceneInfo.RushDistance/1.5f) )
			{
				MainCamera.SendMessage( "SetNextState", ECameraState.eCS_Follow, SendMessageOptions.DontRequireReceiver );
			}
			
			if( decSpeed < GameSceneInfo.RushSpeedMax )
			{
				// Each frame adds RushSpeedInc again, so the offset climbs steadily until the
				// composed speed reaches RushSpeedMax.
				adjustSpeedRush += GameSceneInfo.RushSpeedInc;
			}
		}
		
		// 공통.
		rushNowDistance += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
	}

	/// <summary>
	/// FinishRush clears the rush bit and offset and restores the player and camera. After the
	/// opening passive rush, it also resets rushFinishDistance to the normal distance with its
	/// equipment, Witch and passive bonuses, and it does this only once. successCount is set to 1
	/// in normal play as well.
	/// </summary>
	public void FinishRush()
	{
		bool toggle = true;
		
		isRush = false;
		
		DelState( GameSceneInfo.GST_RUSH );
		
		// 실제 급출 이펙트 OFF.
		rushWindEffect.gameObject.SetActive(false);
		
		// 맵 정상으로
		MainCamera.SendMessage( "SetNextState", ECameraState.eCS_Normal );
		
		// 돌진 속도 해제
		adjustSpeedRush = 0.0f;
		
		// 캐릭터 원상복귀
		player.SendMessage( "SetRushMode", 0 );
		
		// 패시브
		if( GameSceneInfo.passiveRushLion == toggle && isPassviveRushEnd == false )
		{
			// This flag also opens up AddEventCount, which ignores kills while the rush passive is
			// active and this flag is false.
			isPassviveRushEnd = toggle;
			
			// 패시브 없이 상태 초기화
			rushFinishDistance = GameSceneInfo.RushDistance;
			
			// 착용시 돌진시간 증가
			if( GameSceneInfo.SA_ExtDistanceRush > 0) rushFinishDistance += ((GameSceneInfo.RushDistance*GameSceneInfo.SA_ExtDistanceRush)*0.01f);
			if( GameSceneInfo.PlayerType == ePlayerType.Witch ) rushFinishDistance += ((GameSceneInfo.RushDistance*GameSceneInfo.PlayerSpecialAbility)*0.01f);
			if( GameSceneInfo.passiveIncItemTime == toggle ) rushFinishDistance += GameSceneInfo.RushDistance;
		}
		// Setting successCount here has no effect outside the tutorial steps that read it.
		successCount = 1;
	}


	/// <summary>
	/// StartSlow resets the slow timer and offset and tells the player to ExplodeFang. The caller
	/// sets the slow bit.
	/// </summary>
	public void StartSlow()
	{
		slowNowTime = 0.0f;

		// 원위치
		adjustSpeedSlow = 0.0f;

		if( player == null ) 
		{
			player = GameObject.FindGameObjectWithTag( "Player" );
			Debug.Log("GameManager::StartSlow() - player is null.");
		}
		
		// 발화.
		player.SendMessage( "ExplodeFang" );
		
		soundManager.SendMessage( "PlaySoundEffect", slowSound );			
	}
	
	/// <summary>
	/// Until slowActionTime has passed, this lowers adjustSpeedSlow by SlowSpeedDec per frame while
	/// the speed is above SlowSpeed. After that, FinishSlow clears the state. The timer is
	/// increased after the check, so the last frame is the one after the time has passed.
	/// </summary>
	public void UpdateSlow()
	{
		if(slowNowTime>= slowActionTime)
		{	
			FinishSlow();
		}
		else
		{
			if( JTool.DecryptFloat(GameSceneInfo.PlaySpeed) > GameSceneInfo.SlowSpeed )
			{
				adjustSpeedSlow -= GameSceneInfo.SlowSpeedDec;
			}
		}

		slowNowTime += Time.deltaTime;
	}

	/// <summary>
	/// Clearing the bit stops UpdateSlow, and the offset returns to zero.
	/// </summary>
	public void FinishSlow()
	{		
		DelState( GameSceneInfo.GST_SLOW );
		
		// 원위치.
		adjustSpeedSlow = 0.0f;
	}

	/// <summary>
	/// This runs every paused frame in place of all other updaters, and it does nothing, so the
	/// scene stays frozen.
	/// </summary>
	public void UpdatePause()
	{
		
	}
	
	/// <summary>
	/// Pause toggles. Entering saves the mask, speed and delta and zeroes speed and delta. Leaving
	/// restores all three. Callers that only want to pause check isPause first; BuyMetor, BuySolt,
	/// BuyFail and UseCash call it unconditionally and so resume from the pause set by the shop
	/// path.
	/// </summary>
	public void Pause()
	{
		bool toggle = true;
		
		if ( ! isPause )
		{
			// 포즈 온
			
			isPause = toggle;
			
			// The whole mask is replaced, so Update runs only UpdatePause until the mask is
			// restored.
			pastType = GameSceneInfo.GameSceneType;
			GameSceneInfo.GameSceneType = GameSceneInfo.GST_PAUSE;
			
			pauseSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
			GameSceneInfo.PlaySpeed = JTool.EncryptFloat(0.0f);
			
			pauseDistanceDelta = JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
			GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(0.0f);
		}
		else
		{
			// 포즈 오프.
			
			isPause = false;
			
			// A state added while paused is lost on resume unless it was also ORed into pastType,
			// as Start does for the rush.
			GameSceneInfo.GameSceneType = pastType;

			// 초기값 재지정.
			GameSceneInfo.PlaySpeed = JTool.EncryptFloat( pauseSpeed );
			GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat( pauseDistanceDelta );
		}
	}

	/// <summary>
	/// StartDeath handles a death. The change passive takes priority over the present passive.
	/// Either one, if unused and not yet started, freezes the base speed and asks PlayerManager for
	/// a replacement player. A used passive, or no passive at all, ends the run through
	/// StartDeathSub. The Start flags make the replacement happen at most once per passive.
	/// </summary>
	public void StartDeath()
	{
		bool passiveON = true;
		
		if( player == null ) 
		{
			player = GameObject.FindGameObjectWithTag( "Player" );
			Debug.Log("GameManager::StartDead() - player is null.");
		}
		
		// Unlike UseBaton and UseToken, this path takes no inventory unit. It relies on the flags
		// PassiveItemCheck set at the start of the run.
		if( GameSceneInfo.passiveChange == passiveON )
		{
			if( isPassiveChangeUse == false )
			{
				if( isPassiveChangeStart == false )
				{
					isPassiveChangeStart = true;
					
					// deathSpeed keeps the base speed so that UpdateDeath1 or UpdateDeath2 can
					// restore it after ChangeFinish.
					deathSpeed = defSpeed;
					defSpeed = 0.0f;
					
					GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(0.0f);
					
					player.SendMessage( "ChangePlayer" );
					
					GameObject playerManager = GameObject.Find( "PlayerManager" );
					if( playerManager != null ) playerManager.SendMessage( "CreatePlayerToChange" );
					else Debug.LogError( "GameManager::StartDead - PlayerManager is null." );
				}
			}
			else
			{
				StartDeathSub();
			}
		}
		else if( GameSceneInfo.passivePresent == passiveON )
		{
			if( isPassiveReStartUse == false )
			{
				if( isPassiveReStart == false )
				{
					isPassiveReStart = true;
					
					deathSpeed = defSpeed;
					defSpeed = 0.0f;
					
					GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(0.0f);

					player.SendMessage( "ChangePlayer" );
					
					GameObject playerManager = GameObject.Find( "PlayerManager" );
					if( playerManager != null ) playerManager.SendMessage( "CreatePlayerToLive" );
					else Debug.LogError( "GameManager::StartDead - PlayerManager is null." );
				}
			}
			else
			{
				StartDeathSub();
			}
		}
		else
		{
			StartDeathSub();
		}
	}

	/// <summary>
	/// This is the end of the run. HUD and player are notified, and UpdateDeathSub later leaves the
	/// scene.
	/// </summary>
	public void StartDeathSub()
	{
		// Both values become zero, so a later restore from deathSpeed could not restart movement.
		defSpeed = 0.0f;
		deathSpeed = defSpeed;
		deathTime = 0.0f;

		HUDcontrol.OnGameEnd();
		
		player.SendMessage( "PlayerDead" );
	}

	/// <summary>
	/// This is the death frame for the change passive. The delta is held at zero. If the passive is
	/// spent, or there is none, the run ends through UpdateDeathSub. Otherwise, once ChangeFinish
	/// has been received and changeFinishTime has passed, defSpeed is restored and the death bit is
	/// cleared.
	/// </summary>
	public void UpdateDeath1()
	{
		bool passiveON = true;
		
		// A zero delta every frame keeps distance-driven counters, such as the rush distance, from
		// advancing while dead.
		GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(0.0f);
		
		if( GameSceneInfo.passiveChange == passiveON )
		{
			if( isPassiveChangeUse == passiveON )
			{
				UpdateDeathSub();
			}
			else
			{
				// With the default of 4, play resumes on the first frame where more than 4 s have
				// passed since ChangeFinish.
				if( isChangeFinish == passiveON )
				{
					if( nowChangeFinishTime > changeFinishTime )
					{
						// 게임 진행 원위치.
						isChangeFinish = false;
						
						defSpeed = deathSpeed;
						DelState( GameSceneInfo.GST_DEATH );
					
						player.SendMessage( "ChangeFinish" );
					}
					
					nowChangeFinishTime += Time.deltaTime;
				}
			}
		}
		else
		{
			UpdateDeathSub();
		}
	}

	/// <summary>
	/// This mirrors UpdateDeath1 for the present passive, but it does not zero the distance delta
	/// each frame.
	/// </summary>
	public void UpdateDeath2()
	{
		bool passiveON = true;

		if( GameSceneInfo.passivePresent == passiveON )
		{
			if( isPassiveReStartUse == passiveON )
			{
				UpdateDeathSub();
			}
			else
			{
				if( isChangeFinish == passiveON )
				{
					if( nowChangeFinishTime > changeFinishTime )
					{
						// 게임 진행 원위치.
						isChangeFinish = false;
						
						defSpeed = deathSpeed;
						DelState( GameSceneInfo.GST_DEATH );
					
						player.SendMessage( "ChangeFinish" );
					}
					
					nowChangeFinishTime += Time.deltaTime;
				}
			}
		}
		else
		{
			UpdateDeathSub();
		}
	}

	/// <summary>
	/// After deathTimeMax, the mask is reset to normal and the scene is left. Guests restart at
	/// home, and everyone else reports the result and loads HomeScene with the result screen
	/// selected. deathTime keeps growing afterwards, so this can run on more frames before the load
	/// completes.
	/// </summary>
	public void UpdateDeathSub()
	{
		if( deathTime > deathTimeMax )
		{
			// 타이머 리셋.
			GameSceneInfo.GameSceneType = GameSceneInfo.GST_NORMAL;

			// Guests skip recordManager entirely, so no result is reported for them.
			if ( MyInfo.gGameMode == eGameMode.eGM_GuestLogin ) UIControl.RestartHomeScene();
			else {
				recordManager.ReportResult();
				UIControl.StartUIState = EUIState.eUIS_Result;
				Application.LoadLevel( "HomeScene" );
			}
		}
		
		deathTime += Time.deltaTime;
	}

	/// <summary>
	/// The player side calls this when a swap has finished. It starts the resume timer read by
	/// UpdateDeath1 and UpdateDeath2 and sends the saved bonus flags to the new player.
	/// </summary>
	public void ChangeFinish()
	{
		// 타임 초기화
		isChangeFinish = true;
		nowChangeFinishTime = 0.0f;	
		
		player.SendMessage( "RecieveBonus", bonusCheck );
	}
	
	/// <summary>
	/// This copies the first bonusCheck.Length flags. A shorter array is only logged and nothing is
	/// copied, while extra flags are ignored.
	/// </summary>
	public void KeepBonus( bool[] flags )
	{
		// 길이가 다르면 버그
		int targetLength;
		int i;
		targetLength = bonusCheck.Length;
		if( flags.Length < targetLength ) {
			Debug.LogError( "GameManager::KeepBonus - flags is less range." );
		}
		else {
			for( i=0; i<targetLength; i++ ) bonusCheck[ i ] = flags[ i ];
		}
	}

	/// <summary>
	/// This clamps the gauge into 0 to 1. For example, 1.3 shows as full and -0.2 as empty.
	/// </summary>
	public void SetEventGage( float gage )
	{
		if( gage < 0 ) HUDcontrol.SetFillAmount( 0.0f );
		else if( gage > 1 ) HUDcontrol.SetFillAmount( 1.0f );
		else HUDcontrol.SetFillAmount( gage );
	}

	/// <summary>
	/// AddEventCount adds to the event gauge outside events. While the rush passive is active,
	/// counts only add after its opening rush has ended. The gauge shows count over max, and
	/// reaching max starts the boss event through ChangeState.
	/// </summary>
	public void AddEventCount( int addCount )
	{
		bool powerLion = true;
		
		float tempGage;
		
		if( GameSceneInfo.passiveRushLion == powerLion )
		{
			if( isPassviveRushEnd == true && ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT ) != GameSceneInfo.GST_EVENT )
			{
				eventCount = eventCount + addCount;
				
				// Both values are converted through strings to get float division. For example, 15
				// of 60 gives a gauge of 0.25.
				tempGage = float.Parse(eventCount.ToString()) / float.Parse(GameSceneInfo.EventCountMax.ToString());
				HUDcontrol.SetFillAmount( tempGage );
			}
		}
		else
		{
			if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT ) != GameSceneInfo.GST_EVENT )
			{
				eventCount = eventCount + addCount;
				
				tempGage = float.Parse(eventCount.ToString()) / float.Parse(GameSceneInfo.EventCountMax.ToString());
				HUDcontrol.SetFillAmount( tempGage );
			}
		}
		
		// The threshold is checked even when no count was added, so a count already at max starts
		// the event on the next call outside an event.
		if( eventCount >= GameSceneInfo.EventCountMax )
		{
				if( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT ) != GameSceneInfo.GST_EVENT )
				{
					ChangeState( GameSceneInfo.GST_EVENT );
				}
		}
	}

	/// <summary>
	/// StartEvent begins a boss event. It zeroes the event offset, picks the boss event, clears the
	/// field with AttackBoom, stops enemy and obstacle spawning, and tells the pets. It also
	/// removes bonus boxes, hides the HUD and lights the gauge. ChangeState sets the event bit
	/// afterwards.
	/// </summary>
	public void StartEvent()
	{
		eventNowDistance = 0.0f;
		adjustSpeedEvent = 0.0f;
		
		SelectEvent();
		
		if( player == null ) 
		{
			player = GameObject.FindGameObjectWithTag( "Player" );
			Debug.LogError("GameManager::StartEvent() - player is null.");
		}
		
		player.SendMessage( "AttackBoom" );
		enemyManager.CloseSpawnEnemy();
		obstacleManager.CloseSpawnObstacle();
		
		GameObject[] friends = null;
		friends = GameObject.FindGameObjectsWithTag( "Friend" );
		
		foreach( GameObject friend in friends ) friend.SendMessage( "StartEvent" );
		
		ClearAllBonusBox();
		
		// This sets the local vsMode flag, not GameSceneInfo.VsMode. It only stops the death paths
		// from re-enabling the HUD during the event.
		vsMode = true;

		HUDcontrol.SetEnable(false);
		HUDcontrol.SetGageFire(true);
		
		soundManager.SendMessage( "PlaySoundEffect", eventStartSound );
	}

	/// <summary>
	/// UpdateEvent moves adjustSpeedEvent by one EventSpeedInc per frame toward eventSpeedMax, with
	/// a dead band of twice the increment. For example, with an increment of 1 and a target of 50,
	/// a speed of 47 gains 1, while a speed of 49 is left alone.
	/// </summary>
	public void UpdateEvent()
	{
		float inDecSpeed;
		
		inDecSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		
		if( inDecSpeed < eventSpeedMax )
		{
			if( eventSpeedMax - inDecSpeed > GameSceneInfo.EventSpeedInc*2.0f )
				adjustSpeedEvent += GameSceneInfo.EventSpeedInc;
		}
		else if( inDecSpeed > eventSpeedMax )
		{
			if( inDecSpeed - eventSpeedMax > GameSceneInfo.EventSpeedInc*2.0f )
				adjustSpeedEvent -= GameSceneInfo.EventSpeedInc;
		}
	}

	/// <summary>
	/// FinishEvent ends any event. A bonus event only clears the bonus HUD and asks the player to
	/// check bonuses. A boss event empties the gauge and moves to the next boss, whose killCount
	/// becomes the new target. Pets, HUD and StageManager are notified in both cases.
	/// </summary>
	public void FinishEvent()
	{
		bool toggle = true;
		GameObject[] friends = null;
		
		DelState( GameSceneInfo.GST_EVENT );
		adjustSpeedEvent = 0.0f;
		
		// A bonus event keeps eventCount, so any progress toward the next boss is kept across it.
		if( isBonusEvent == toggle )
		{
			isBonusEvent = false;

			HUDcontrol.ClearBonus();

			player.SendMessage( "CheckBonus" );
		}
		// 바로연결 안되게.
		// 어차피 활성화 실패가 가능하니깐.
		else
		{
			eventCount = 0;
			HUDcontrol.SetFillAmount( 0.0f );
			HUDcontrol.SetGageFire(false);
			
			// The boss index wraps. For example, with four bosses, index 3 goes to 4 and then back
			// to 0.
			GameSceneInfo.BossNowIndex++;
			if( GameSceneInfo.BossNowIndex >= GameSceneInfo.BossInfoTable.Length ) GameSceneInfo.BossNowIndex = 0;
			GameSceneInfo.EventCountMax = GameSceneInfo.BossInfoTable[ GameSceneInfo.BossNowIndex ].killCount;
			
			HUDcontrol.SetGageBossIcon( GameSceneInfo.BossInfoTable[ GameSceneInfo.BossNowIndex ].type );
		}
		
		friends = GameObject.FindGameObjectsWithTag( "Friend" );
		
		foreach( GameObject friend in friends ) friend.SendMessage( "FinishEvent" );
		
		vsMode = false;
		
		HUDcontrol.SetEnable(true);
		stageManager.SendMessage( "FinishEvent" );
	}
	
	/// <summary>
	/// SelectEvent maps the current boss type to an EventInfoTable row: type 0 to 2, 1 to 3, 2 to
	/// 4, and 3 to 5, with any other type using 2. It sets the target speed from that row, has the
	/// event manager load it, and shows the boss alerts.
	/// </summary>
	public void SelectEvent()
	{
		if( GameSceneInfo.BossNowIndex >= GameSceneInfo.BossInfoTable.Length || GameSceneInfo.BossInfoTable[ GameSceneInfo.BossNowIndex ] == null )
		{
			Debug.LogError( "GameManager::SelectEvent - GameSceneInfo.BossNowIndex is null." );
		}
		else
		{
			int nowIndex;
			int bossType;
			
			// This is the default row when the boss type is not in 0 to 3.
			nowIndex = 2;
			bossType = GameSceneInfo.BossInfoTable[ GameSceneInfo.BossNowIndex ].type;
			if( bossType == 0 ) nowIndex = 2;
			else if( bossType == 1 ) nowIndex = 3;
			else if( bossType == 2 ) nowIndex = 4;
			else if( bossType == 3 ) nowIndex = 5;

			// 스피드 체크
			eventSpeedMax = GameSceneInfo.EventInfoTable[ nowIndex ].speed;
			
			// 이벤트 정보를 초기화 한다
			eventManager.SendMessage( "InitEventInfo", nowIndex );
		
			// Rows 2 to 5 show the boss alerts. The row-6 branch handles the timed bonus start.
			switch( nowIndex )
			{
			// 2,3,4,5: Event = 보스
			case 2:
			case 3:
			case 4:
			case 5:
				HUDcontrol.OnEventBossAlert();
				HUDcontrol.OnEventBoss();
				break;
				
			// 6: Event = 차코타이틀 코인폭탄
			case 6:
				HUDcontrol.OnBonusTimeStart();
				HUDcontrol.OnEventTimeAttack();
				break;
			}
		}
	}

	/// <summary>
	/// These relay the event result to the HUD. Only success plays a sound.
	/// </summary>
	public void EventMsgSuccess()
	{
		HUDcontrol.OnEventSuccess();
		soundManager.SendMessage( "PlaySoundEffect", eventSuccessSound );
	}
	
	public void EventMsgFail()
	{
		HUDcontrol.OnEventFail();
	}

	/// <summary>
	/// StartBonusEvent starts a bonus event directly. It sets the event bit itself, records the
	/// entry speed, ends any rush, and picks the bonus type. It then clears the field, stops
	/// spawns, tells the pets and removes bonus boxes. FinishEvent later sees isBonusEvent and
	/// keeps the boss gauge.
	/// </summary>
	public void StartBonusEvent()
	{
		bool toggle = true;
		
		AddState( GameSceneInfo.GST_EVENT );
		adjustSpeedEvent = 0.0f;
		
		isBonusEvent = toggle;
		eventNowDistance = 0.0f;
		
		// eventStartSpeed is recorded here, and the speed target comes from SelectBonusEvent.
		eventStartSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		
		// The rush is ended before the event speed control takes over, so the two offsets do not
		// stack.
		if( CheckState( GameSceneInfo.GST_RUSH ) ) FinishRush();
		SelectBonusEvent();
		
		player.SendMessage( "AttackBoom" );
		enemyManager.CloseSpawnEnemy();
		obstacleManager.CloseSpawnObstacle();
		
		GameObject[] friends = null;
		friends = GameObject.FindGameObjectsWithTag( "Friend" );
		
		foreach( GameObject friend in friends ) friend.SendMessage( "StartEvent" );
		
		ClearAllBonusBox();
		
		HUDcontrol.SetEnable(false);

		soundManager.SendMessage( "PlaySoundEffect", eventStartSound );
	}
	
	/// <summary>
	/// The current bonusEventType selects both the EventInfoTable row and the HUD intro. Row 0 is
	/// the coin rush and row 1 the coin box. The type is then flipped, so the next bonus event uses
	/// the other one.
	/// </summary>
	public void SelectBonusEvent()
	{
		// 스피드 체크
		eventSpeedMax = GameSceneInfo.EventInfoTable[ bonusEventType ].speed;

		// 이벤트 정보를 초기화 한다
		eventManager.SendMessage( "InitEventInfo", bonusEventType );
	
		switch( bonusEventType )
		{
		// 0: Event = 코인폭탄
		case 0:
			HUDcontrol.OnBonusTimeStart();
			HUDcontrol.OnEventCoinRush();
			break;
			
		// 1: Event = 크리스탈 러쉬
		case 1:
			HUDcontrol.OnBonusTimeStart();
			HUDcontrol.OnEventCoinBox();
			break;
		}
		
		// Only 0 and 1 alternate. Any other value stays as it is.
		if( bonusEventType == 0 ) bonusEventType = 1;
		else if( bonusEventType == 1) bonusEventType = 0;
	}

	public void ClearBonus()
	{
		HUDcontrol.ClearBonus();
	}
	
	public void BonusOn( int type )
	{
		HUDcontrol.BonusOn( type );
	}
	
	// BonusEvent에서나 FinishEvent시에만 호출
	public void ClearAllBonusBox()
	{
		// Every object tagged BonusBox is destroyed, so no box remains to be picked up during an
		// event.
		GameObject[] boxes = null;
		boxes = GameObject.FindGameObjectsWithTag( "BonusBox" );
		
		foreach( GameObject box in boxes ) Destroy( box.gameObject );
	}
	
	/// <summary>
	/// The boss spawns at the child named bossAppearPoint under eventManager. That child must
	/// exist, because its transform is used directly.
	/// </summary>
	public void GenerateVsBoss()
	{
		Transform tran;
		tran = eventManager.transform.Find( "bossAppearPoint" );
		
		GameObject bossObj = (GameObject)Instantiate(vsBoss, tran.transform.position, Quaternion.identity);
		if(bossObj == null) Debug.LogError("GameManager::GenerateVsBoss - bossObj is null.");
	}
	
	/// <summary>
	/// FinishVsBoss ends a versus run. It resets the mask, reports the result and loads HomeScene
	/// with the rank screen selected, whether the fight was won or lost.
	/// </summary>
	public void FinishVsBoss()
	{
		// 성공실패은 어차피 모든 적은 사라짐.
		GameSceneInfo.GameSceneType = GameSceneInfo.GST_NORMAL;
		
		recordManager.ReportResult();
		UIControl.StartUIState = EUIState.eUIS_Rank;
		Application.LoadLevel( "HomeScene" );
	}

	/// <summary>
	/// A win is recorded separately through VsBossWin before FinishVsBoss reports the run.
	/// </summary>
	public void FinishVsBossSuccess()
	{	
		HUDcontrol.OnEventSuccess();
		recordManager.VsBossWin();
	}
	
	public void FinishVsBossFail()
	{
		HUDcontrol.OnEventFail();
	}
	
	/// <summary>
	/// This reloads both in-scene counters from the inventory. It overwrites any increments made
	/// directly to GameSceneInfo.
	/// </summary>
	public void GetUseItemCount()
	{
		{
			GameSceneInfo.MeteoCount = MyInfo.gItemInventory.GetItemCnt( 196609 );
			GameSceneInfo.SlowCount = MyInfo.gItemInventory.GetItemCnt( 196610 );
		}
	}

	/// <summary>
	/// This is the tutorial version of the meteor. It has no cooldown and no inventory change.
	/// After 3 s it sets successCount to 1, which UpdateSlowItem treats as passing. With a count
	/// below 1, nothing happens.
	/// </summary>
	public IEnumerator UseMeteoInTutorial()
	{
		// 사용할 아이템 개수가 있으면
		if( GameSceneInfo.MeteoCount >= 1 )
		{
			// 터치버튼을 감춘다
			HUDcontrol.SetActiveTouchBtn(false);
			Instantiate(meteoObject, new Vector3(0.0f,0.0f,-15.0f), Quaternion.identity);
			GameSceneInfo.MeteoCount--;
			
			soundManager.SendMessage( "PlaySoundEffect", meteoSound );
			
			// 처리 완료후 다음 스텝으로
			yield return new WaitForSeconds(3.0f);
			successCount = 1;
		}
	}
	
	/// <summary>
	/// UseMeteo fires a meteor when one is held and the cooldown has passed. It spends both the
	/// in-scene count and the inventory, restarts the cooldown and counts the use in PlayerPrefs.
	/// It also reports the use to the server when networking is on. With a count of exactly zero,
	/// it reports to the optional named scene object and pauses for the shop.
	/// </summary>
	public void UseMeteo()
	{
		bool toggle = true;
		
		if( GameSceneInfo.MeteoCount > 0 )
		{
			// The cooldown test is strict. For example, with MeteoCoolTime 5, a meteor fired at
			// time 0 allows the next one only once more than 5 s have passed in UpdateNormal.
			if( meteoCoolTime > GameSceneInfo.MeteoCoolTime )
			{
				Instantiate(meteoObject, new Vector3(0.0f,0.0f,-15.0f), Quaternion.identity);
				GameSceneInfo.MeteoCount--;
				meteoCoolTime = 0.0f;
				
				soundManager.SendMessage( "PlaySoundEffect", meteoSound );
				
				int itemCount;
				itemCount = MyInfo.gItemInventory.GetItemCnt( 196609 );
				
				// The inventory is reduced from its own count, not from MeteoCount, so the two
				// stay separate values.
				MyInfo.gItemInventory.SetItem( 196609, itemCount-1 );
				
				PlayerPrefs.SetInt("mItemMeteo", (PlayerPrefs.GetInt("mItemMeteo", 0) + 1));
				if( MyInfo.gUseNetwork == toggle ) MyInfo.gPacketProcess.send_CS_R_USE_ITEM( 196609, 1 );
			}
		}
		else if( GameSceneInfo.MeteoCount == 0 )
		{
			GameObject talkingData = GameObject.Find("Talkingdata");
			if (talkingData != null)
				talkingData.SendMessage("BuyCoin", 8, SendMessageOptions.DontRequireReceiver);	
			// This Pause is the first half of the toggle. BuyMetor or BuyFail call Pause again to
			// resume.
			Pause();
		}
	}
	
	/// <summary>
	/// UseSlow checks the count and the cooldown together. On success, it spends one unit and
	/// restarts the cooldown. It sends MaxShot to the player and records the use like UseMeteo.
	/// With a count of exactly zero, it reports and pauses.
	/// </summary>
	public void UseSlow()
	{
		bool toggle = true;
		
		if( GameSceneInfo.SlowCount > 0 && slowCoolTime > GameSceneInfo.SlowCoolTime )
		{
			GameSceneInfo.SlowCount--;
			
			slowCoolTime = 0.0f;
			
			// This does not enter GST_SLOW. Its effect comes from the player's MaxShot mode.
			player.SendMessage( "MaxShot", true );
			
			int itemCount;
			itemCount = MyInfo.gItemInventory.GetItemCnt( 196610 );
			
			MyInfo.gItemInventory.SetItem( 196610, itemCount-1 );
			
			PlayerPrefs.SetInt("mItemSlow", (PlayerPrefs.GetInt("mItemSlow", 0) + 1));
			if( MyInfo.gUseNetwork == toggle ) MyInfo.gPacketProcess.send_CS_R_USE_ITEM( 196610, 1 );
		}
		else if( GameSceneInfo.SlowCount == 0 )
		{
			GameObject talkingData = GameObject.Find("Talkingdata");
			if (talkingData != null)
				talkingData.SendMessage("BuyCoin", 9, SendMessageOptions.DontRequireReceiver);	
			Pause();
		}
	}
	
	/// <summary>
	/// Pause() here resumes the pause set when UseMeteo ran out. Three meteors are then added to
	/// the inventory and scene count, and the transaction is recorded.
	/// </summary>
	public void BuyMetor()
	{
		Pause();
		AddMeteo( 3 );
		TransactionInfo.AddTransactionInfo( 10 );
	}

	/// <summary>
	/// This works like BuyMetor, but for slow items: it resumes, adds three, and records the
	/// transaction.
	/// </summary>
	public void BuySolt()
	{
		Pause();
		AddSlow( 3 );
		TransactionInfo.AddTransactionInfo( 12 );
	}
	
	/// <summary>
	/// This resumes play after a failed purchase without granting anything.
	/// </summary>
	public void BuyFail()
	{
		Pause();
	}

	/// <summary>
	/// PassiveItemCheck sets each passive flag from whether its inventory key has any units. The
	/// cooldown passive also needs at least one pet slot type set. In the tutorial, the rush,
	/// item-time and shield passives are forced off. AdjustPassiveItem then consumes the passives
	/// that are still active.
	/// </summary>
	public void PassiveItemCheck()
	{
		int targetCount;
		
		{
			targetCount = 0;
			GameSceneInfo.passiveRushLion = false;
			targetCount = MyInfo.gItemInventory.GetItemCnt( 196611 );
			Debug.Log( "RushLion :" + targetCount );
			if( targetCount > 0 ) GameSceneInfo.passiveRushLion = true;
			
			targetCount = 0;
			GameSceneInfo.passiveIncItemTime = false;
			targetCount = MyInfo.gItemInventory.GetItemCnt( 196612 );
			Debug.Log( "IncItemTime :" + targetCount );
			if( targetCount > 0 ) GameSceneInfo.passiveIncItemTime = true;
			
			targetCount = 0;
			GameSceneInfo.passiveShield = false;
			targetCount = MyInfo.gItemInventory.GetItemCnt( 196613 );
			Debug.Log( "Shield :" + targetCount );
			if( targetCount > 0 ) GameSceneInfo.passiveShield = true;
			
			int maxSlot;
			int inCount;
			// The slot types are summed, so any non-zero slot makes the sum positive.
			maxSlot = MyInfo.gFriendInventory.GetMaxSlot();
			inCount = 0;
			
			for( int i=0; i<maxSlot; i++ ) inCount = inCount + MyInfo.gFriendInventory.GetSlotType( i );
			targetCount = 0;
			GameSceneInfo.passiveDecCoolTime = false;
			
			if( inCount > 0 )
			{
				targetCount = MyInfo.gItemInventory.GetItemCnt( 196614 );
				Debug.Log( "DecCoolTime :" + targetCount );
				if( targetCount > 0 ) GameSceneInfo.passiveDecCoolTime = true;
			}							
			
			targetCount = 0;
			GameSceneInfo.passiveChange = false;
			targetCount = MyInfo.gItemInventory.GetItemCnt( 196615 );
			Debug.Log( "Change :" + targetCount );
			if( targetCount > 0 ) GameSceneInfo.passiveChange = true;
			
			targetCount = 0;
			GameSceneInfo.passivePresent = false;
			targetCount = MyInfo.gItemInventory.GetItemCnt( 196614 );
			Debug.Log( "Present :" + targetCount );
			if( targetCount > 0 ) GameSceneInfo.passivePresent = true;
			
			// This runs before AdjustPassiveItem, so the tutorial does not consume these three
			// passives.
			if( MyInfo.gUserInfo.mTutorial )
			{
				GameSceneInfo.passiveRushLion = false;
				GameSceneInfo.passiveIncItemTime = false;
				GameSceneInfo.passiveShield = false;
			}
			
			// The change and present passives are only flagged here, not consumed. They are spent
			// later through UseBaton and UseToken.
			AdjustPassiveItem();
		}
	}

	/// <summary>
	/// AdjustPassiveItem consumes one unit of each active rush, item-time and shield passive at the
	/// start of the run. Each use is reported to the server only when networking is on and the
	/// player is not a guest.
	/// </summary>
	public void AdjustPassiveItem()
	{
		bool toggle = true;
		
		int itemCount;
		
		// 신수의 돌진 적용
		if( GameSceneInfo.passiveRushLion == toggle )
		{
			itemCount = MyInfo.gItemInventory.GetItemCnt( 196611 );
					
			MyInfo.gItemInventory.SetItem( 196611, itemCount-1 );
			
			// Guests have their local inventory reduced, but no use packet is sent.
			if (( MyInfo.gUseNetwork == toggle ) && ( MyInfo.gGameMode != eGameMode.eGM_GuestLogin )) MyInfo.gPacketProcess.send_CS_R_USE_ITEM( 196611, 1 );
		}
		
		// 클로버 시간 증가
		if( GameSceneInfo.passiveIncItemTime == toggle )
		{
			itemCount = MyInfo.gItemInventory.GetItemCnt( 196612 );
					
			MyInfo.gItemInventory.SetItem( 196612, itemCount-1 );
			
			if (( MyInfo.gUseNetwork == toggle ) && ( MyInfo.gGameMode != eGameMode.eGM_GuestLogin )) MyInfo.gPacketProcess.send_CS_R_USE_ITEM( 196612, 1 );
		}
		
		// 실드
		if( GameSceneInfo.passiveShield == toggle )
		{
			itemCount = MyInfo.gItemInventory.GetItemCnt( 196613 );
					
			MyInfo.gItemInventory.SetItem( 196613, itemCount-1 );
			
			if (( MyInfo.gUseNetwork == toggle ) && ( MyInfo.gGameMode != eGameMode.eGM_GuestLogin )) MyInfo.gPacketProcess.send_CS_R_USE_ITEM( 196613, 1 );
		}
	}
	
	/// <summary>
	/// This relays the shield state to the HUD.
	/// </summary>
	public void SetPassiveShield( bool flag )
	{
		HUDcontrol.SetPassiveShield( flag );
	}
	
	/// <summary>
	/// This relays a warning to the HUD.
	/// </summary>
	public void MsgWarning()
	{
		HUDcontrol.OnWarning();
	}
}
