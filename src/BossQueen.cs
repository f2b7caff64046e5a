/*
 * A Unity boss component that moves forward along z until it reaches a point found under the event
 * manager, then strafes sideways, spawns frog enemies on a timer and loses HP to objects tagged
 * "Bullet". Stats come from GameSceneInfo tables in SetScriptData, called from Awake, so they are
 * in place before Start resets the state flags and shows the gauge. Update runs UpdateQueen unless
 * the scene is paused or in death state. A lethal hit sets isDead, and an EventFinished message
 * sets isUndead. Later frames wait for the matching animation to stop, report to the managers
 * once, and destroy the object. All contact with other managers goes through SendMessage on
 * objects found by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossQueen : MonoBehaviour {

	public eBossType	bossType;					// 보스 타입
	public int			HP;							// 보스의 HP
	public int			MaxHP;						// 보스의 최대 HP
	public int			Point;						// 보스를 잡았을 때 획득 점수
	public int			Level;						// 보스 레벨
	public GameObject	gameManager;				// 게임 매니져
	public GameObject	eventManager;				// 이벤트 매니져
	public GameObject	model;						// 보스 모델 오브젝트.
	public Transform	bossPoint;					// 보스가 등장하고 가만히 서있는 포인트
	public bool			isAction;					// 등장했는지를 체크.
	public bool			isDead;						// 이벤트가 끝나서 퇴장중 이면 true.
	public bool			isUndead;					// 이벤트가 실패해서 퇴장중이 이면 true.
	public float		nowTime;					// 동작 체크용 시간 (등장 후 패턴 소환 등)
	public bool			eventFinish;				// 이벤트 종료 체크.
	public float		tempGage;					// 임시 게이지가 필요할 경우 여기.
	public GameObject	gaugePanel;					// 게이지 패널 오브젝트.
	public GameObject	coinGold;					// 죽으면 나올 코인
	public GameObject	coinSilver;					// 죽으면 나올 코인
	public GameObject	coinBronze;					// 죽으면 나올 코인
	public float		moveTimeNow;				// 이동 체크용 시간
	public float		moveChangeTime;				// 이동 체크용 시간
	public float		moveSpeed;					// 이동 스피드
	public bool			moveIsLeft;					// 선 이동 방향을 체크.
	public GameObject	recordManager;				// 기록용 매니져 오브젝트
	
	/// <summary>
	/// Used only if the level row has no "summon_time" entry.
	/// </summary>
	public float		summonTime = 0.8f;			// 몹 소환 타이밍.
	public GameObject[]	frogTypes;					// 개구리 배열
	public int			frogHP;						// 개구리 HP
	public int			frogMin;					// 개구리 소환 랜덤 민수치
	public int			frogMax;					// 개구리 소환 랜덤 맥스수치
	public GameObject	appearEffect;				// 등장 이펙트
	public Transform	effectHit;					// 타격 시 이펙트
	public Transform	effectDie;					// 피니시 이펙트
	public GameObject	soundManager;				// 사운드 매니져
	public AudioClip	appearSound;				// 등장할 때 소리
	public AudioClip	hitSound;					// 타격당할 때 소리
	/// <summary>
	/// nowHitSoundTime starts above hitSoundTime, so the first hit plays a sound; later hits within
	/// 0.5 seconds of the last sound stay silent.
	/// </summary>
	public float		hitSoundTime = 0.5f;		// 타격 시 사운드 발생 주기
	public float		nowHitSoundTime = 1.0f;		// 타격 시 사운드 발생 주기

	public virtual void Awake() {

		if ( model == null ) Debug.LogError( "Boss::Awake - model is null." );

		gameManager = GameObject.Find( "GameManager" );
		if ( gameManager == null ) Debug.LogError( "Boss::Awake - gameManager is null." );
		eventManager = GameObject.Find( "EventManager" );
		if ( eventManager == null ) Debug.LogError( "Boss::Awake - eventManager is null." );
		
		// bossPoint is a child of the event manager, and its z value ends the approach phase in
		// UpdateQueen.
		bossPoint = eventManager.transform.Find( "bossPoint" );
		if ( bossPoint == null ) Debug.LogError( "Boss::Awake() - bossPoint is NULL!" );
		
		recordManager = GameObject.Find( "RecordManager" );
		if ( recordManager == null ) Debug.LogError( "BossQueen::Awake() - recordManger is null." );
		soundManager = GameObject.Find( "SoundManager" );
		if ( soundManager == null ) Debug.LogError( "BossQueen::Awake() - soundManager is NULL!" );

		// Runs in Awake so HP, MaxHP and the frog settings are set before Start.
		SetScriptData();
	}

	public virtual void Start() {

		nowTime = 0;
		eventFinish = false;
		isDead = false;
		isUndead = false;

		model.animation.CrossFade( "run", 0.1f );

		// The gauge is reset and then set to full, matching HP equal to MaxHP.
		gaugePanel.SendMessage( "SetGaugeNow", 0.0f );
		gaugePanel.SendMessage( "SetGauge", 1.0f );

		soundManager.SendMessage( "PlaySoundEffect", appearSound );
	}

	public virtual void Update() {

		// Either the pause bit or the death bit stops all boss logic, including the timers
		// advanced in UpdateQueen.
		if ( ( GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE ) == GameSceneInfo.GST_PAUSE ||
			( GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH ) == GameSceneInfo.GST_DEATH )
		    return;

		UpdateQueen();
	}

	/// <summary>
	/// Written as a coroutine so the death branch can wait two seconds before opening the present
	/// panel.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter( Collider other ) {

		bool boolTrue = true;

		// Damage counts only after the boss has arrived (isAction) and before either exit state.
		if ( other.tag == "Bullet" && isAction == boolTrue &&
			isDead == false && isUndead == false ) {
			
			model.animation.CrossFade( "hit", 0.1f );

			Instantiate( effectHit, other.transform.position, Quaternion.identity );

			HP = HP - GameSceneInfo.BulletDamage;

			// Both values are turned into floats, so the ratio is fractional; for example HP 150
			// and MaxHP 300 give 0.5.
			tempGage = float.Parse( HP.ToString() ) / float.Parse( MaxHP.ToString() );

			gaugePanel.SendMessage( "SetGauge", tempGage );
			if ( nowHitSoundTime > hitSoundTime ) {

				nowHitSoundTime = 0;
				soundManager.SendMessage( "PlaySoundEffect", hitSound );
			}
		}

		// This check is outside the bullet branch, so any trigger entry while HP is zero or less
		// spawns the die effect. The success steps below run once because isDead guards them.
		if ( HP <= 0 ) {

			Instantiate( effectDie, other.transform.position, Quaternion.identity );

			if ( isDead == false ) {
				isDead = true;
				nowTime = 0;
				model.animation.CrossFade( "dead" );
				gaugePanel.SetActive( false );
				gameManager.SendMessage( "AddSuccessCount", 1 );
				AddGameScore( Point );
				gameManager.SendMessage( "EventMsgSuccess" );
				eventManager.SendMessage( "SendEventResult", true );
				recordManager.SendMessage( "BossSuccessQueen" );
				yield return new WaitForSeconds( 2 );
				// DontRequireReceiver keeps the call from logging an error when nothing handles
				// the message.
				gameManager.SendMessage( "OpenPresentPanelWhileBoos", SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	public virtual void AddGameScore( int point ) {

		recordManager.SendMessage( "AddScoreBoss", point );
	}

	public virtual void SetScriptData() {

		// On a bad index the method returns early, and every stat keeps its inspector value.
		if ( GameSceneInfo.BossNowIndex >= GameSceneInfo.BossInfoTable.Length || GameSceneInfo.BossInfoTable[GameSceneInfo.BossNowIndex] == null ) {

			Debug.LogError( "BossQueen::SetScriptData - NowBossIndex is error." );
			return;

		} else {

			Level = (int)GameSceneInfo.BossInfoTable[GameSceneInfo.BossNowIndex].level;

			var tableInfoCount = GameSceneInfo.BossLevelInfoTable.Length;
			var findIndex = -1;

			// Boss Table 돌면서 해당 레벨 찾기.
			for ( var i = 0; i < tableInfoCount; i++ ) {

				// Only rows of type 0 are searched, and the first row whose level matches is used.
				if ( 0 == GameSceneInfo.BossLevelInfoTable[i].type ) {

					if ( Level == (int)GameSceneInfo.BossLevelInfoTable[i].level ) {

						findIndex = i;

						break;
					}
				}
			}

			if ( findIndex < 0 ) {

				Debug.LogError( "BossQueen::SetScriptData - level index range is error." );
				return;

			} else if ( GameSceneInfo.BossLevelInfoTable[findIndex] == null ) {

				Debug.LogError( "BossQueen::SetScriptData - GameSceneInfo.BossLevelInfoTable[findIndex] is null." );
				return;

			} else {

				if ( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey( "hp" ) ) {

					MaxHP = System.Convert.ToInt32( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["hp"] );

					// In the tutorial, HP is halved with integer division; for example 301 becomes
					// 150.
					if ( MyInfo.gUserInfo.mTutorial == true )
						MaxHP /= 2;

					HP = MaxHP;
				}

				if ( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey( "point" ) )
					Point = System.Convert.ToInt32( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["point"] );

				if ( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey( "enemy_hp" ) )
					frogHP = System.Convert.ToInt32( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["enemy_hp"] );

				if ( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey( "summon_time" ) )
					summonTime = System.Convert.ToSingle( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["summon_time"] );

				// frogMin and frogMax are later used by GetRandomRange to pick an index into
				// frogTypes.
				if ( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey( "min_level" ) )
					frogMin = System.Convert.ToInt32( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["min_level"] );

				if ( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey( "max_level" ) )
					frogMax = System.Convert.ToInt32( GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["max_level"] );
			}
		}
	}

	public virtual void UpdateQueen() {

		bool boolTrue = true;

		// During the approach, z grows by the decrypted PlayDistanceDelta each frame, without
		// Time.deltaTime, until it reaches or passes bossPoint.
		if ( isAction == false ) {

			if ( transform.position.z < bossPoint.position.z ) {

				Vector3 tempSelfPosition = this.transform.position;
				tempSelfPosition.z = transform.position.z + JTool.DecryptFloat( GameSceneInfo.PlayDistanceDelta );
				this.transform.position = tempSelfPosition;

				// On arrival the boss switches to the action phase and picks its first movement
				// interval, speed and direction.
				if ( transform.position.z >= bossPoint.position.z ) {

					isAction = true;

					model.animation.CrossFade( "idle" );

					Instantiate( appearEffect, this.transform.position, Quaternion.identity );

					if ( GameSceneInfo.UseVibrate == boolTrue )
						Handheld.Vibrate();

					moveTimeNow = 0;
					moveChangeTime = Random.Range( 1.5f, 4.0f );
					moveSpeed = Random.Range( 1.0f, 3.0f );

					// The integer range gives 0 to 19, so values 11 to 19 choose left: 9 chances
					// in 20.
					if ( Random.Range( 0, 20 ) > 10 )
						moveIsLeft = true;
					else
						moveIsLeft = false;
				}
			}
		} else {

			if ( isDead == boolTrue ) {

				// Once the dead animation ends, the success follow-up runs once; eventFinish
				// blocks a repeat in the same frame.
				if ( model.animation.IsPlaying( "dead" ) == false && eventFinish == false ) {

					eventManager.SendMessage( "PreFinishEvent" );
					eventManager.SendMessage( "SpawnEffect", this.transform.position );

					eventFinish = true;

					// Coins are spawned only outside the tutorial.
					if ( MyInfo.gUserInfo.mTutorial == false )
						SpawnCoinAfterDead();

					Destroy( this.gameObject );
				}
			} else if ( isUndead == boolTrue ) {

				if ( model.animation.IsPlaying( "undead" ) == false && eventFinish == false ) {

					gameManager.SendMessage( "EventMsgFail" );
					eventManager.SendMessage( "SpawnEffect", this.transform.position );
					recordManager.SendMessage( "BossFailQueen" );

					eventFinish = true;
					
					Destroy( this.gameObject );
				}
			} else {

				// Returns to idle after the hit, turn or action animations end.
				if ( model.animation.isPlaying == false )
					model.animation.CrossFade( "idle" );

				moveTimeNow += Time.deltaTime;

				if ( moveTimeNow > moveChangeTime ) {

					moveTimeNow = 0;
					moveChangeTime = Random.Range( 1.5f, 4.0f );
					moveSpeed = Random.Range( 1.0f, 3.0f );

					if ( Random.Range( 0, 20 ) > 10 )
						moveIsLeft = true;
					else
						moveIsLeft = false;
				}

				// 좌우 이동.
				if ( this.transform.position.x > 3.5f )
					moveIsLeft = false;

				if ( this.transform.position.x < -3.5f )
					moveIsLeft = true;

				// moveIsLeft moves toward positive x, and its opposite toward negative x.
				if ( moveIsLeft == boolTrue ) {

					Vector3 tempSelfPosition = this.transform.position;
					tempSelfPosition.x = this.transform.position.x + ( moveSpeed * Time.deltaTime );
					this.transform.position = tempSelfPosition;
				} else {

					Vector3 tempSelfPosition = this.transform.position;
					tempSelfPosition.x = this.transform.position.x - ( moveSpeed * Time.deltaTime );
					this.transform.position = tempSelfPosition;
				}

				// 몹(및개구리) 소환 시작부분.
				if ( nowTime > summonTime ) {

					nowTime = nowTime - summonTime;

					if ( Random.Range( 0, 20 ) > 10 ) {
						model.animation.CrossFade( "turn", 0.1f );
					} else {
						model.animation.CrossFade( "action01", 0.1f );
					}

					var randomValue = GetRandomRange( frogMin, frogMax );

					var randomPosition = new Vector3();
					randomPosition = transform.position;
					// Frogs appear at a random x within ±4.2, two units ahead of the boss in z.
					randomPosition.x = Random.Range( -4.2f, 4.2f );
					randomPosition.z = randomPosition.z + 2.0f;

					// randomValue must be a valid index into frogTypes, so the table's min and max
					// levels must fit that array.
					var tempObj = Instantiate( frogTypes[(int)randomValue], randomPosition, Quaternion.identity ) as GameObject;
					EnemyFrog tempFrog = (EnemyFrog)tempObj.GetComponent( typeof( EnemyFrog ) );
					tempFrog.HP = frogHP;
				}
			}

			// The timers also advance while dead or undead, but only after arrival.
			nowTime += Time.deltaTime;
			nowHitSoundTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// If the event ends before the boss is killed, it enters the undead exit; UpdateQueen reports
	/// the failure once that animation ends.
	/// </summary>
	public virtual void EventFinished() {

		if ( isDead == false ) {
			isUndead = true;
			model.animation.CrossFade( "undead" );
		}
	}

	// 죽었을 때 코인 생성.
	public virtual void SpawnCoinAfterDead() {

		// The integer Random.Range excludes its maximum, so gold gives 8 or 9 coins and silver and
		// bronze give 10 to 14 each.
		var tempNumber = Random.Range( 8, 10 );
		SpawnCoin( coinGold, tempNumber );

		tempNumber = Random.Range( 10, 15 );
		SpawnCoin( coinSilver, tempNumber );

		tempNumber = Random.Range( 10, 15 );
		SpawnCoin( coinBronze, tempNumber );
	}

	// 코인 생성해서, 입력된 범위값 세팅해주기.
	public virtual void SpawnCoin( GameObject coinObj, int count ) {

		var tempPosition = new Vector3();
		GameObject tempObj;

		// A higher play speed pushes the bound further back; speed 5 gives a z between -9 and -19.
		var tempInt = JTool.DecryptFloat( GameSceneInfo.PlaySpeed );

		for ( var i = 0; i < count; i++ ) {

			tempPosition.x = Random.Range( (float)0, 10 );
			tempPosition.z = ( tempInt * -1.8f ) - Random.Range( (float)0, 10 );

			// Every coin spawns at the boss position and gets its own random bound through
			// SetBound.
			tempObj = Instantiate( coinObj, transform.position, Quaternion.identity ) as GameObject;
			tempObj.SendMessage( "SetBound", tempPosition );
		}
	}

	// 개구리 몹 소환 시, 소환할 개구리 인덱스를 랜덤으로 구하는 함수.
	public virtual int GetRandomRange( int minValue, int maxValue ) {

		var tempFloat = 0;

		// The range is scaled by 10 and then divided back, which gives an even integer from
		// minValue to maxValue. For example, 1 and 3 give 10 to 39, which becomes 1 to 3. Results
		// that are not positive return 0.
		var randomValue = Random.Range( minValue * 10, ( maxValue + 1 ) * 10 );
		if ( randomValue > 0 ) {
			tempFloat = randomValue / 10;
		}
		return tempFloat;
	}
}
