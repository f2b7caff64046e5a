/*
 * Drives a coin box that slides along x, reacts to bullets and drops coins, with behaviour picked
 * by coinBoxType each frame. Update sends control to one of three per-type routines,
 * OnTriggerEnter handles hits, and both share nowTime, coinBoxCount and the move fields. A hit can
 * lower coinBoxCount through TakeDamage, update the gauge, spawn coins via HitCoin and SpawnCoin,
 * and play a shoot animation. When the count reaches zero, the box plays its death animation,
 * hides the gauge and reports to the object named EventManager. The per-type Update routine then
 * takes over the post-death coin drops. InitParam must run before use, and it does so on Start and
 * on every OnEnable.
 */
using UnityEngine;

//==========================================================================
// CoinBox
//==========================================================================
[System.Serializable]
public class CoinBox : MonoBehaviour
{
		/// <summary>
		/// Chosen in the inspector or by SetCoinBoxType. Any value other than the three handled
		/// types leaves the box idle and immune to hits apart from the hit effect.
		/// </summary>
		public eCoinBoxType coinBoxType;
	public GameObject model = null;
	public bool    hitAniCheck;	
	public int     point;
	public float   tempGauge;
			
	// 연관객체
	public GameObject gaugePanel = null;				// 체력 게이지바
	public GameObject eventManager	= null;				// 이벤트 매니저
	
	// effect
	public GameObject coinGold = null;
	public GameObject coinSilver = null;
	public GameObject coinBronze = null;
	public GameObject hitEffect = null;
	
	// 내부변수
	public int coinBoxCount;			// 코인박스 체력
	public int coinBoxCountMax;
	public bool moveIsLeft;			// 왼쪽 이동중인가
	public float moveSpeed;					// 이동 속도
	/// <summary>
	/// Shared clock: it times direction changes while alive and, after it is reset to zero at
	/// death, the delay before post-death coin drops.
	/// </summary>
	public float nowTime;						// 타이머
	public float changeTime;				// 방향 전환 시간
	public bool isSpawnCoin;		// 코인생성 완료
	public bool finishEvent;		// 이벤트 종료
	public float coinSpawnTime;	// 코인 생성 완료대기
	
	//-----
	// constructor
	//-----
	public CoinBox() {
		// These are defaults only; InitParam overwrites moveSpeed, but coinSpawnTime keeps 2.1
		// seconds.
		moveSpeed 		= 3;
		coinSpawnTime 	= 2.1f;
	}
		
	//-----
	// initialize :  초기화
	//-----
	public void Awake() {
		if (model == null) {
			Debug.LogError("CoinBox::Awake - model is null.");
		}
		
		// Replaces any inspector value with a scene lookup by name; a missing object is only
		// logged, so a later death would fail on SendMessage.
		eventManager = GameObject.Find("EventManager");
		if(eventManager == null) {
			Debug.LogError("CoinBox::Awake - eventManager is null");
		}
	}
	
	//-----
	// start :  초기화	2
	//-----
	public void Start() {
		InitParam();
	}
	
	public void OnEnable() {
		// Re-enabling restores full health and clears the spawn and finish flags, so the box can
		// be reused.
		InitParam();
	}
		
	//-----
	// update : 갱신
	//-----
	public void Update () {
		switch(coinBoxType) {
		case eCoinBoxType.HitCrush:
			UpdateCoinBoxHitCrush();
			break;
		case eCoinBoxType.Hit:
			UpdateCoinBoxHit();
			break;
		case eCoinBoxType.Crush:
			UpdateCoinBoxCrush();
			break;
		}
	}
		
	//-----
	// onTrigger : 충돌 처리
	//-----
	public void OnTriggerEnter(Collider other) {
		// Both bullet tags take identical paths. In each, HitCrush loses health and drops coins,
		// Hit only drops coins and never dies, and Crush loses health without dropping coins until
		// it dies.
		if(other.tag == "Bullet") {
			if(coinBoxType == eCoinBoxType.HitCrush) {
				TakeDamage();
				if(coinBoxCount>0) {
					HitCoin();
					CoinBoxHitAni();
				} else if(coinBoxCount == 0) {
					// Restarting the clock here makes the post-death Update logic wait
					// coinSpawnTime before it finishes the event or drops the first batch.
					nowTime = 0;
					model.animation.CrossFade("death",0.1f);
					gaugePanel.SetActive(false);
					eventManager.SendMessage("SendEventResult", true);
				}
			}else if(coinBoxType == eCoinBoxType.Hit) {
				HitCoin();
				CoinBoxHitAni();
			}else if(coinBoxType == eCoinBoxType.Crush) {
				TakeDamage();
				if(coinBoxCount>0) {
					CoinBoxHitAni();
				} else if(coinBoxCount == 0) {
					nowTime = 0;
					model.animation.CrossFade("death",0.1f);
					gaugePanel.SetActive(false);
					eventManager.SendMessage("SendEventResult", true);
				}
			}
			// The hit effect spawns at the bullet's position for every bullet hit, including hits
			// after death.
			Instantiate(hitEffect, other.transform.position, Quaternion.identity);
		}else if(other.tag == "FriendBullet") {
			if(coinBoxType == eCoinBoxType.HitCrush) {
				TakeDamage();
				if(coinBoxCount>0) {
					HitCoin();
					CoinBoxHitAni();
				} else if(coinBoxCount == 0) {
					nowTime = 0;
					model.animation.CrossFade("death",0.1f);
					gaugePanel.SetActive(false);
					eventManager.SendMessage("SendEventResult", true);
				}
			}else if(coinBoxType == eCoinBoxType.Hit) {
				HitCoin();
				CoinBoxHitAni();
			}else if(coinBoxType == eCoinBoxType.Crush) {
				TakeDamage();
				if(coinBoxCount>0) {
					CoinBoxHitAni();
				} else if(coinBoxCount == 0) {
					nowTime = 0;
					model.animation.CrossFade("death",0.1f);
					gaugePanel.SetActive(false);
					eventManager.SendMessage("SendEventResult", true);
				}
			}
			Instantiate(hitEffect, other.transform.position, Quaternion.identity);
		}
	}
	
	//-----
	// CoinBoxHitAni : 코인 박스 모션
	//-----
	public void CoinBoxHitAni() {
		// Alternates shoot_A and shoot_B, starting with A. The flag flips only when a clip
		// actually starts, so a hit that lands during either clip is ignored and does not skip the
		// alternation.
		if(hitAniCheck == true) {
			if(!model.animation.IsPlaying("shoot_A") &&
			!model.animation.IsPlaying("shoot_B")){
				model.animation.CrossFade("shoot_A", 0.1f);
				hitAniCheck = false;
			}
		}else {
			if(!model.animation.IsPlaying("shoot_A") &&
			!model.animation.IsPlaying("shoot_B")){
				model.animation.CrossFade("shoot_B", 0.1f);
				hitAniCheck = true;
			}
		}
	}
	
	public void SetCoinBoxType(int type) {
		coinBoxType = (eCoinBoxType)type;
	}
	
	//-----
	// initParam : 파라미터 초기화
	//-----
	public void InitParam() {
		nowTime				= 0;
		// Random.Range(int 0,20) gives 0 to 19, so "> 10" picks true for 9 of 20 values (45%).
		changeTime 			= Random.Range(4f,6f);
		moveSpeed			= Random.Range(0f,7f);
		if(Random.Range(0,20) > 10) {
			moveIsLeft = true;
		}else {
			moveIsLeft = false;
		}
		
		coinBoxCount 		= GameSceneInfo.EventCoinBoxCount;
		coinBoxCountMax		= GameSceneInfo.EventCoinBoxCount;
		hitAniCheck 		= true;
		isSpawnCoin			= false;
		finishEvent			= false;
	}
	
	//-----
	// takeDamage : 데미지 받음
	//-----
	public void TakeDamage() {
		coinBoxCount--;
		if(gaugePanel.active == true) {
			// Ratio after the decrement: count 5 of max 10 becomes 4, so 0.4 is sent. The gauge is
			// updated only while its panel is active.
			tempGauge = (float.Parse(coinBoxCount.ToString()) / float.Parse(coinBoxCountMax.ToString()));
			gaugePanel.SendMessage("SetGauge", tempGauge);
		}
	}
	
	//-----
	// addGameScore : 게임 스코어 추가
	//-----
	public void AddGameScore(int point) {
	}
	
	//-----
	// hitCoin : 박스치면 코인이 나옴
	//-----
	public void HitCoin() {
		// An integer from 0 to 99 falls into five 20-wide bands, each equally likely: gold,
		// silver, bronze, gold plus bronze, or two silver.
		int randomNum = Random.Range(0,100);
		if(randomNum>=0 && randomNum<20) {
			SpawnCoin(coinGold, 1);
		}else if(randomNum>=20 && randomNum<40) {
			SpawnCoin(coinSilver, 1);
		}else if(randomNum>=40 && randomNum<60) {
			SpawnCoin(coinBronze, 1);
		}else if(randomNum>=60 && randomNum<80) {
			SpawnCoin(coinGold, 1);
			SpawnCoin(coinBronze, 1);
		}else if(randomNum>=80 && randomNum<=100) {
			SpawnCoin(coinSilver, 2);
		}
	}
	
	//-----
	// spawnCoin : 코인 생성
	//-----
	public void SpawnCoin(GameObject coinObj, int count) {
		
		Vector3 pos = new Vector3();
		GameObject tempCoin = null;

		// The z offset grows with play speed. For example, speed 5 gives z = -9 minus 0 to 10, so
		// z lies in [-19, -9]; x is 0 to 10.
		float speed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);

		for(int i=0;i<count;i++) {
			pos.x		= Random.Range(0f,10f);
			pos.z		= speed*(-1.8f) - Random.Range(0f,10f);
			
			// Each coin spawns at the box and receives its scatter vector through SetBound.
			tempCoin = Instantiate(coinObj, transform.position, Quaternion.identity) as GameObject;
			tempCoin.SendMessage("SetBound",pos);
		}
	}
	
	public void UpdateCoinBoxHitCrush() {
		if(coinBoxCount > 0) {
			if(!model.animation.isPlaying) 
				model.animation.CrossFade("idle", 0.1f);
			
			if(nowTime > changeTime) {
				nowTime = 0;
				changeTime = Random.Range(3f,6f);
				moveSpeed = Random.Range(2f,6f);
				if(Random.Range(0,20) > 10) {
					moveIsLeft = true;
				}else {
					moveIsLeft = false;
				}
			}

			// Clamping direction at plus or minus 4 keeps the box within that x band. A true
			// moveIsLeft increases x and a false one decreases it.
			if(transform.position.x > 4) moveIsLeft = false;
			if(transform.position.x < -4) moveIsLeft = true;

			if(moveIsLeft == true) {
				float t = transform.position.x + moveSpeed * Time.deltaTime;
				Vector3 tempPos = transform.position;
				tempPos.x = t;
				transform.position = tempPos;
			}else {
				float t = transform.position.x - moveSpeed * Time.deltaTime;
				Vector3 tempPos = transform.position;
				tempPos.x = t;
				transform.position = tempPos;
			}
			
		}else {
			if(!model.animation.isPlaying) 
				model.animation.CrossFade("death_idle", 0.1f);
			
			// isSpawnCoin is reset in InitParam, so a re-enabled box spills the big burst again
			// on its next death.
			if(!isSpawnCoin) {
				isSpawnCoin = true;
				SpawnCoinAfterHitCrush();
			}
			
			// The finishEvent flag makes PreFinishEvent go out once, about coinSpawnTime seconds
			// after death, because nowTime was reset to zero when the box died.
			if(nowTime > coinSpawnTime && finishEvent == false) {
				finishEvent = true;
				GameObject temp = GameObject.Find("EventManager");
				temp.SendMessage("PreFinishEvent");
			}
		}
		nowTime += Time.deltaTime;
	}
	
	public void SpawnCoinAfterHitCrush() {
		int count = 0;
		// The integer Random.Range excludes its upper bound, so the burst is 8 or 9 gold coins
		// plus 10 to 14 silver and 10 to 14 bronze.
		count = Random.Range(8,10);		
		SpawnCoin(coinGold, count);
		count = Random.Range(10,15);		
		SpawnCoin(coinSilver, count);
		count = Random.Range(10,15);		
		SpawnCoin(coinBronze, count);
	}
	
	/// <summary>
	/// The Hit type has no death state, so it always wanders and never ends the event itself.
	/// </summary>
	public void UpdateCoinBoxHit() {
		if(!model.animation.isPlaying) 
			model.animation.CrossFade("idle", 0.1f);
		
		if(nowTime > changeTime) {
			nowTime = 0;
			changeTime = Random.Range(4f,6f);
			moveSpeed = Random.Range(2f,6f);
			if(Random.Range(0,20) > 10) {
				moveIsLeft = true;
			}else {
				moveIsLeft = false;
			}
		}

		if(transform.position.x > 4) moveIsLeft = false;
		if(transform.position.x < -4) moveIsLeft = true;
		
		if(moveIsLeft == true) {
			float t = transform.position.x + moveSpeed * Time.deltaTime;
			Vector3 tempPos = transform.position;
			tempPos.x = t;
			transform.position = tempPos;
		}else {
			float t = transform.position.x - moveSpeed * Time.deltaTime;
			Vector3 tempPos = transform.position;
			tempPos.x = t;
			transform.position = tempPos;
		}

		nowTime += Time.deltaTime;
	}
	
	public void UpdateCoinBoxCrush() {
		if(!model.animation.isPlaying) 
			model.animation.CrossFade("idle", 0.1f);
		
		if(coinBoxCount > 0) {
			if(nowTime > changeTime) {
				nowTime = 0;
				changeTime = Random.Range(4f,6f);
				moveSpeed = Random.Range(2f,6f);
				if(Random.Range(0,20) > 10) {
					moveIsLeft = true;
				}else {
					moveIsLeft = false;
				}
			}
	
			if(transform.position.x > 4) moveIsLeft = false;
			if(transform.position.x < -4) moveIsLeft = true;
			
			if(moveIsLeft == true) {
				float t = transform.position.x + moveSpeed * Time.deltaTime;
				Vector3 tempPos = transform.position;
				tempPos.x = t;
				transform.position = tempPos;
			}else {
				float t = transform.position.x - moveSpeed * Time.deltaTime;
				Vector3 tempPos = transform.position;
				tempPos.x = t;
				transform.position = tempPos;
			}
			nowTime += Time.deltaTime;

		} else {
			if(!model.animation.isPlaying) 
				model.animation.CrossFade("death_idle", 0.1f);

			// Unlike HitCrush, a dead Crush box keeps dropping a small batch every coinSpawnTime
			// seconds for as long as it stays active.
			if(nowTime > coinSpawnTime) {
				nowTime = 0;
				SpawnCoinAfterCrush();
			}
			nowTime += Time.deltaTime;
		}
	}	
	
	public void SpawnCoinAfterCrush() {
		int count = 0;
		// With exclusive upper bounds this yields exactly 1 gold, 1 or 2 silver, and exactly 2
		// bronze.
		count = Random.Range(1,2);		
		SpawnCoin(coinGold, count);
		count = Random.Range(1,3);		
		SpawnCoin(coinSilver, count);
		count = Random.Range(2,3);		
		SpawnCoin(coinBronze, count);
	}
}
