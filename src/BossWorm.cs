// BossWorm.cs
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossWorm : MonoBehaviour
{	
	public eBossType bossType;	// 보스 종류
	
	// (체력 계열)
	public int 	HP;				// 현재 체력
	public int 	MaxHP;			// 최대 체력

	// (점수 계열)
	public int 	Point;			// 이벤트 성공/실패 판단 점수.
	
	public int 	Level;			// 보스 레벨

	// (GameObject 계열)
	public GameObject gameManager;		// 전역 게임 매니저
	public GameObject eventManager;		// 이벤트 매니저
	public GameObject model;			// 모델 (적이 애니메이션을 주기 위해 가지고 있음)
	public Transform bossPoint;			// 출현 과정에서의 최종 도착 지점
	
	// 플래그
	public bool isAction;
	public bool isDead;
	public bool isUndead;
	public float nowTime;
	
	public bool  eventFinish;
	public float tempGage;
	
	public GameObject gaugePanel;		// 체력 UI
	
	public GameObject coinGold;
	public GameObject coinSilver;
	public GameObject coinBronze;
	
	// (이동 계열)
	public float moveTimeNow;			
	public float moveChangeTime;
	public float moveSpeed;				// 이동 속도
	public bool  moveIsLeft;
	
	public GameObject appearEffect;
	
	// 기록
	public GameObject recordManager;
	
	/* (추가됨) 보스의 위협 공격 계열 */
	public float 	summonTime;			// 공격 쿨타임
	public GameObject overeatObstacle;	// 공격 대상
	public Transform  spawnPoint;		// 공격 지점
	
	/* (추가됨) 이펙트 계열 */
	public Transform effectHit;
	public Transform effectDie;
	
	/* 사운드 */
	public GameObject 	soundManager;
	public AudioClip	appearSound;
	public AudioClip	hitSound;
	
	public float		hitSoundTime;
	public float		nowHitSoundTime;
	
	public BossWorm()
	{
		summonTime 	 = 2.0f;
		hitSoundTime = 0.7f;
		nowHitSoundTime = 1.0f;
	}

	public virtual void Awake ()
	{
		// (중요) 모델이 없을 경우 사용할 방법이 없음.
		if(model == null) Debug.LogError("BossWorm::Awake - model is null.");
		
		gameManager = GameObject.Find("GameManager");
		if(gameManager == null) Debug.LogError("Boss::Awake - gameManager is null.");

		eventManager = GameObject.Find("EventManager");
		if(eventManager == null) Debug.LogError("Boss::Awake - eventManager is null.");
		
		// (필요함) 보스 포인트
		bossPoint = eventManager.transform.Find("bossPoint");
		if(bossPoint == null) Debug.LogError("Boss::Awake() - bossPoint is NULL!");

		/* 기록 */
		recordManager = GameObject.Find("RecordManager");
		if(recordManager == null) Debug.LogError("BossWorm::Awake() - recordManger is null.");
		
		soundManager = GameObject.Find("SoundManager");
		if(soundManager == null) Debug.LogError("BossWorm::Awake() - soundManager is NULL!");
		
		SetScriptData();
	}

	public virtual void Start ()
	{
		nowTime	 	= 0;
		eventFinish = false;		

		isDead 		= false;
		isUndead 	= false;
			
		model.animation.CrossFade("run", 0.1f);
		
		gaugePanel.SendMessage("SetGaugeNow", (float)0);
		gaugePanel.SendMessage("SetGauge", 1.0f);	
		
		soundManager.SendMessage("PlaySoundEffect", appearSound);
	}

	public virtual void Update ()
	{
		// 씬이 PAUSE(일시정지) 상태 혹은 DEATH(죽은 모습) 상태일 경우 Update를 호출하지 않는다.
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE || (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH) 
			return;	
		
		UpdateWorm();		
	}

	public virtual IEnumerator OnTriggerEnter (Collider other)
	{
		var checkActiveCharacter 	= true;

		// 유저가 쏜 총알에 충돌하였고, 보스가 출현중이며, 보스가 죽은 상황이 아닐 때,
		if(other.tag == "Bullet" && isAction == checkActiveCharacter && isDead == false && isUndead == false)
		{		
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			HP = HP - GameSceneInfo.BulletDamage;
			
			// Integer division would floor every partial value to 0, so both operands are cast;
			// with HP 30 of MaxHP 120 the gauge gets 0.25. HP can go below zero here, which sends
			// a negative ratio.
			tempGage = (float)HP / (float)MaxHP;
			gaugePanel.SendMessage("SetGauge", tempGage);
			
			// 타격 소리
			if(!(nowHitSoundTime <= hitSoundTime))
			{
				nowHitSoundTime = 0;
				soundManager.SendMessage("PlaySoundEffect", hitSound);
			}
		}
		
		// 체력이 0 이하일 경우 (사망판정)
		if(HP <= 0)
		{
			Instantiate(effectDie, other.transform.position, Quaternion.identity);
			
			if(isDead == false)
			{
				isDead   = true;
				nowTime  = 0;
				
				model.animation.CrossFade("dead");
					
				gaugePanel.SetActive(false);
				
				AddGameScore(Point);
				gameManager.SendMessage("EventMsgSuccess");
				
				eventManager.SendMessage("SendEventResult", true);
				
				// 기록
				recordManager.SendMessage("BossSuccessWorm");
				// Because OnTriggerEnter returns IEnumerator, Unity runs it as a coroutine, so
				// this wait delays only the present panel and not the frame.
				yield return new WaitForSeconds(2.0f);
		
				// ---------------------- //
				//		계산된 기물 팝업
				// ---------------------- //	
				gameManager.SendMessage("OpenPresentPanelWhileBoos", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/* ---------------------- 추가 되는 곳 --------------------- */
	/* 이부분은 추가적으로 생성되는 메소드 부분입니다. */

	public virtual void AddGameScore (int point)
	{
		recordManager.SendMessage("AddScoreBoss", point);
	}
	
	// 스크립트 자료형 설정
	public virtual void SetScriptData()
	{
		// 보스의 종류를 알 수 없는 경우 
		if(GameSceneInfo.BossNowIndex >= GameSceneInfo.BossInfoTable.Length || GameSceneInfo.BossInfoTable[GameSceneInfo.BossNowIndex] == null)
		{
			Debug.LogError("BossQueen::SetScriptData - NowBossIndex is error.");
			return;
		}
		
		// 현재 보스 인덱스를 지닌 보스 레벨
		Level = GameSceneInfo.BossInfoTable[GameSceneInfo.BossNowIndex].level;
	
		// 보스 생성시 보스 종류를 알 수 없을 경우 확인 //
		int tempTableLen =  GameSceneInfo.BossLevelInfoTable.Length;	// 테이블 길이
		int  findIndex   = -1;											// 찾은 인덱스
		
		for(int i = 0; i< tempTableLen; i++)
		{
			// 보스가 Worm일 경우, 가지고 있는 보스의 레벨
			if((int)eBossType.Worm == GameSceneInfo.BossLevelInfoTable[i].type && Level == GameSceneInfo.BossLevelInfoTable[i].level)
			{
				findIndex = i;
				break;
			}
		}
		
		// 없을 경우
		if(findIndex < 0)
		{
			Debug.LogError("BossQueen::SetScriptData - level index range is error.");
			return;
		}
		else if(GameSceneInfo.BossLevelInfoTable[findIndex] == null)
		{
			Debug.LogError("BossQueen::SetScriptData - GameSceneInfo.BossLevelInfoTable[findIndex] is null.");
			return;
		}
		////////////////////////////////////////////////////
		// ----------------------------------------- // 
		// 체력 
		// ----------------------------------------- //
		if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("hp") == true)
		{
			MaxHP = System.Convert.ToInt32(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["hp"]);
			HP = MaxHP;
		}
		
		// ----------------------------------------- // 
		// 포인트(EventManager 쪽에서의 이벤트 성공 점수)
		// ----------------------------------------- //
		if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("point") == true)
			Point = System.Convert.ToInt32(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["point"]);		
		
		// ----------------------------------------- // 
		// 이동 속도
		// ----------------------------------------- //
		if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("move_speed") == true)
			moveSpeed = System.Convert.ToSingle(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["move_speed"]);		

		// ----------------------------------------- // 
		// 공격 쿨타임
		// ----------------------------------------- //
		if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("summon_time") == true)
			summonTime = System.Convert.ToSingle(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["summon_time"]);		
		
	}

	// 애니메이션 등 이동 계열 // 
	public virtual void UpdateWorm ()
	{
		var checkActiveCharacter 	= true;

		// 현재 등장중
		if(isAction == false)
		{
			// 도착지점에 도착하지 못한 경우
			if(transform.position.z < bossPoint.position.z )
			{
				// 정해진 연출(이동)을 함
				transform.position = transform.position + new Vector3(0, 0, JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta));
				
				// 도착지점에 도착한 경우
				if(transform.position.z >= bossPoint.position.z)
				{				
					// 보스 출현
					isAction = true;
				
					model.animation.CrossFade("idle");
				
					// 이펙트 
					Instantiate(appearEffect, transform.position, Quaternion.identity);
					
					if(GameSceneInfo.UseVibrate == checkActiveCharacter)
						Handheld.Vibrate();
					
					// 이 다음의 과정은 (isAction == true)에서 처리됨.
					
					// 이동 초기화
					moveTimeNow = 0;
					moveChangeTime = Random.Range(1.5f, 4.0f);
					
					// Random.Range with ints excludes the upper bound, so the value falls in 0..19
					// and 9 of those 20 values choose moveIsLeft (a 45% chance).
					if(Random.Range(0, 20) > 10) moveIsLeft = true;
					else 					 	 moveIsLeft = false;				
				}		
			}
		}
		else	// 등장 완료
		{	
			if(isDead == checkActiveCharacter)
			{
				// The object is destroyed only after the "dead" clip has finished. eventFinish
				// stops the finish messages from being sent twice in the frame before Destroy
				// takes effect.
				if(!model.animation.IsPlaying("dead") && !eventFinish)
				{
					eventManager.SendMessage("PreFinishEvent");
					eventManager.SendMessage("SpawnEffect", transform.position);
					
					eventFinish = true;
					
					// 코인 생성 //
					SpawnCoinAfterDead();					
					
					Destroy(gameObject);
				}			
			}
			else if(isUndead == checkActiveCharacter)
			{
				// 퇴장 연출 마침
				if(!model.animation.IsPlaying("undead") && !eventFinish)
				{						
					// EventManager : 이벤트 마침				
					gameManager.SendMessage("EventMsgFail");				
					eventManager.SendMessage("SpawnEffect", transform.position);
					
					// 기록
					recordManager.SendMessage("BossFailWorm");
					
					eventFinish = true;
					
					Destroy(gameObject);
				}
			}
			else	// 보스 : 현역
			{
				// 보스 현역 상태
				if(!model.animation.isPlaying)  model.animation.CrossFade("idle");

				moveTimeNow += Time.deltaTime;

				// 이동 방향 초기화 체크
				if(moveTimeNow > moveChangeTime)
				{
					moveTimeNow = 0;
					moveChangeTime = Random.Range(1.5f, 4.0f);
					
					if(Random.Range(0, 20) > 10) moveIsLeft = true;
					else 					 	 moveIsLeft = false;				
				}			
				
				// 이동제한 확인
				if(transform.position.x > 3.5f) moveIsLeft = false;
				if(transform.position.x < -3.5f) moveIsLeft = true;
				
				// 이동
				if(moveIsLeft == checkActiveCharacter)
					transform.position = new Vector3(transform.position.x + (moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);
				else 
					transform.position = new Vector3(transform.position.x - (moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);

				// 공격 계열
				if(nowTime > summonTime)
				{
					// Subtracting instead of resetting to zero carries the overshoot forward,
					// which keeps the average spacing of attacks at summonTime even when frames
					// are uneven.
					nowTime -= summonTime;
					
					if(Random.Range(0, 100) > 50)
						model.animation.CrossFade("action00");		// 발로 차기
					else 
						model.animation.CrossFade("action01");		// 운석 떨구기
					
					
					// 공격 생성	
					Instantiate(overeatObstacle, spawnPoint.transform.position, Quaternion.identity);
				}
			}
			
			// 타이머 증가
			nowTime += Time.deltaTime;
			nowHitSoundTime += Time.deltaTime;
		}
	}
	
	/* 이벤트 이펙트가 끝난 후 EventManager 에서 보스 스크립트로 이벤트 마침을 알림. */
	
	public virtual void EventFinished ()
	{
		// An escape is only started when the boss is not already dying, so a kill and a timeout
		// cannot both report a result.
		if(isDead == false)
		{
			isUndead = true;
			model.animation.CrossFade("undead");
		}
	}
	
	public virtual void SpawnCoinAfterDead () 
	{
		// 금
		var spawnCount = Random.Range(8, 10);
		SpawnCoin(coinGold, spawnCount);

		// 은
		spawnCount = Random.Range(10, 15);
		SpawnCoin(coinSilver, spawnCount);		

		// 동	
		spawnCount = Random.Range(10, 15);
		SpawnCoin(coinBronze, spawnCount);		
	}

	public virtual void SpawnCoin (GameObject coinObj, int count)
	{
		var spawnPos = new Vector3 ();
		GameObject spawnObject = null;
		var sceneSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);

		// A count of zero or less spawns no coins.
		for(var i = 0; i < count; i++)
		{
			spawnPos.x = Random.Range(0f, 10f);
			// Each coin is offset further back in z as the play speed rises, plus up to 10 extra
			// units of scatter. The coin itself receives this as its bound target through
			// SetBound.
			spawnPos.z = (sceneSpeed * -1.8f) - Random.Range(0f, 10f);
					
			spawnObject = Instantiate(coinObj, transform.position, Quaternion.identity) as GameObject;
			spawnObject.SendMessage("SetBound", spawnPos);
		}
	}
		
	public virtual void Main()
	{	
	}
}
