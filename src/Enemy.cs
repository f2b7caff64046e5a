/*
 * Drives one enemy that walks toward +z each frame, at a speed scaled by the decrypted play speed,
 * and can sidestep in 2-unit hops. Passing the checkpoint's z reports a fail and destroys it.
 * Trigger contacts either lower HP through TakeDamage, halve its speed, or knock it away through
 * OutAwayDefault. Knocking it away sets isOut, after which Update times item drops and
 * destruction. AddGameScore scores every kill or knockout, applying the multipliers whose z
 * thresholds CheckCloseCombo computes in Start. The manager objects are looked up by name in Awake
 * and addressed only through SendMessage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemy : MonoBehaviour {
	
	public int type;                // 0:Non Level Enemy	-	1:Electric	-	2:Mushroom	-	3:Rainbow
	public int level;
	/// <summary>
	/// Lowered by TakeDamage; OnTriggerEnter runs the death branch once this reaches zero or below.
	/// </summary>
	public int HP = 50;
	/// <summary>
	/// Divisor for the gauge fraction; a zero value makes the float division give infinity or NaN
	/// rather than throw.
	/// </summary>
	public int maxHP = 50;
	public int Point;
	
	public Transform model;
	/// <summary>
	/// Only its z position is used, as the line whose crossing counts as a fail.
	/// </summary>
	public Transform checkPoint;
	
	public float moveSpeed = 1.0f;
	public float sideSpeed = 0.5f;		// Side Move Speed
	
	/// <summary>
	/// Forward distance for the current frame; it also feeds sideWalkNow, so sidesteps are
	/// triggered by distance walked, not by time.
	/// </summary>
	public float moveTemp;
	
	public bool isOut = false;
	private bool isDead;
	public float outTime = 0.7f;
	/// <summary>
	/// Randomized in Awake and multiplied by outPower in OutAwayDefault; for example outDir
	/// (0,6,-6) with power 90 gives force (0,540,-540).
	/// </summary>
	public Vector3 outDir;
	public float outPower;
	public float outItemTime = 0.5f;			// 몬스터가 죽은 후 0.5초 지나고 아이템 스폰
	public bool isOutItemSpawn = false;			// 아이템 스폰여부
	
	public bool isSlow = false;
	public bool isSlowHit = false;				// 슬로우 상태로 바뀐 경우 한번 더 애니메이션을 넣어주기 위해
	
	public Transform effectHit;
	public Transform effectDie;
	public GameObject effectSlow;
	public GameObject effectChange;      // 개구리 이펙트 
	
	/// <summary>
	/// HP divided by maxHP; goes negative once HP drops below zero.
	/// </summary>
	public float tempGauge;
	
	
	public GameObject gaugePanel;
	
	
	
	public GameObject itemCoinGold;
	public GameObject itemCoinSilver;
	public GameObject itemCoinBronze;
	
	public GameObject itemJewelRuby;
	public GameObject itemJewelEmerald;
	public GameObject itemJewelSapphire;
	public GameObject itemJewelDiamond;
	
	public GameObject itemManager;
	
	
	// Drop Items
	public int coinRate; // 0 ~ 100 % : 해당 값 확률로 Coin 획득 
	public int itemRate; // 0 ~ 100 % : 해당 값 확률로 Item 획득 (companion or card)
	public int itemSpawnType; // 0 : COMPANION 1 : CARD
	
	
	// Closecombo
	public float nowTime;
	public bool isSideWalk = false;			// 몬스터 움직임 부여 여부 (if isSideWalk == true 좌우무빙, else 직선 무빙)
	public float sideWalkChange = 30f;		// 좌우무빙 변경 조건
	public float sideWalkNow;				// 좌우무빙 이동 누적량 (변경 조건에 다다르면 초기화)
	public bool isSideMove = false;			// 좌우무빙 체크 (else 기존 무빙)
	public float sideMoveToX;				// 좌우무빙 이동할 x좌표
	public float sideTemp;					// 좌우무빙 이동 예외처리
	
	public GameObject recordManager;
	
	/// <summary>
	/// z thresholds for the 1.5x and 2x score bonus, filled in by CheckCloseCombo.
	/// </summary>
	public float closeCombo15;
	public float closeCombo2;
	
	public GameObject bonusEffect15;
	public GameObject bonusEffect2;
	
	// Sound
	public GameObject soundManager;
	
	public GameObject gameManager;
	
	
	public AudioClip[] bulletHitSounds;
	public AudioClip[] deadSounds;
	public AudioClip[] outSounds;
	public AudioClip[] rushSounds;
	
	
	public  void Awake () {
		GameObject em = GameObject.Find("EnemyManager");
		checkPoint = em.transform.Find("CheckPoint");
		if(checkPoint == null){
			Debug.LogError("Enemy::Awake() - checkPoint is NULL!");
		}
		
		itemManager = GameObject.Find("ItemManager");
		if(itemManager == null){
			Debug.LogError("Enemy::Awake() - itemManager is NULL!");
		}
		
		recordManager = GameObject.Find("RecordManager");
		if(recordManager == null){
			Debug.LogError("Enemy::Awake() - recordManager is NULL!");
		}
		
		// Sound
		soundManager = GameObject.Find("SoundManager");
		if(soundManager == null){
			Debug.LogError("Enemy::Awake() - soundManager is NULL!");
		}
		
		gameManager = GameObject.Find("GameManager");
		if(gameManager == null){
			Debug.LogError("Enemy::Awake() - gameManager is NULL!");
		}
		
		// The x spread is sideways, y lifts the body, and the negative z throws it back against
		// the walking direction.
		outDir.x = Random.Range(-3f,3f);
		outDir.y = Random.Range(4f,8f);
		outDir.z = Random.Range(-8f,-4f);
		
		outPower = Random.Range(80f,100f);
		
		nowTime = 0;
	}
	
	// Use this for initialization
	public  void Start () {
		if(model == null){
			Debug.LogError("Enemy::Start() model is NULL!");
		}
		
		CheckCloseCombo();
	}
	
	// Update is called once per frame
	public  void Update () {
		// PAUSE와 DEATH면 그냥 리턴
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE ||  (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH ) {
			return;
		}
		
		// Falls back to the run clip once a hit or attack clip finishes.
		if(!model.animation.isPlaying)
			model.animation.CrossFade("run");
		
		if(!isOut)
		{	
			moveTemp = JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * moveSpeed * Time.deltaTime;
				
			if(isSideWalk == true)			// 몬스터 움직임 부여 여부 체크 (좌우 무빙의 경우)
			{
				// Example: at 0.05 per frame and sideWalkChange 30, a new sidestep target is
				// picked every 600 frames.
				if(sideWalkNow >= sideWalkChange)		// 좌우 무빙 시간이 되었을 경우 (좌우 무빙 시간 = sideWalkChange변수에 따름)
				{
					sideWalkNow = 0;
					isSideMove = true;
					sideMoveToX = this.transform.position.x;
					
					// The integer range gives 0..19, so 9 of 20 rolls step right and 11 of 20 step
					// left.
					if(Random.Range(0, 20) > 10)
						sideMoveToX += 2f;
					else
						sideMoveToX -= 2f;
					
					// A target past ±4 is pulled back to ±2; for example x 3.5 plus 2 gives 5.5,
					// which becomes 2.
					if(sideMoveToX > 4f)
						sideMoveToX = 2f;
					else if(sideMoveToX < -4f)
						sideMoveToX = -2f;
				}
				
				if(isSideMove == true)			// 몬스터 이동 조건이 부여되면 실제 몬스터 좌,우 이동 진행
				{
					// Snaps onto the target once within 0.2; otherwise steps at 0.5 times play
					// speed, which does not depend on moveSpeed, so slowing never slows sidesteps.
					sideTemp = (sideMoveToX - this.transform.position.x);
					if(sideTemp < 0.2f && sideTemp > -0.2f)
					{
						isSideMove = false;
						Vector3 sidePos = this.transform.position;
						sidePos.x = sideMoveToX;
						this.transform.position = sidePos;
					}
					else if(sideTemp > 0.2f)	
					{
						Vector3 sidePos = this.transform.position;
						sidePos.x = this.transform.position.x + JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * 0.5f * Time.deltaTime;			// 우측으로 이동
						this.transform.position = sidePos;
					}
					else if(sideTemp < -0.2f)
					{
						Vector3 sidePos = this.transform.position;
						sidePos.x = this.transform.position.x - JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * 0.5f * Time.deltaTime;			// 좌측으로 이동
						this.transform.position = sidePos;
					}
				}
				
				sideWalkNow += moveTemp;
			}
			
			
			Vector3 movePos = this.transform.position;
			movePos.z = this.transform.position.z + moveTemp;
			this.transform.position = movePos;
			// Point로 처리 Check
			if(transform.position.z > checkPoint.position.z)
			{
				Vector3 pos = transform.position;
				pos.y = 1.0f;
				gameManager.SendMessage("AddFailCount", 1);
				Instantiate(effectDie,pos, Quaternion.identity);
				Destroy(gameObject);
			}
				
		}
		else
		{
			nowTime += Time.deltaTime;
			if ( nowTime >= outTime )
			{
				GameObject go = GameObject.FindGameObjectWithTag("GameManager");
				go.SendMessage("AddEventCount", 1);
				
				PlayDeadSound();
				
				Instantiate(effectDie, transform.position, Quaternion.identity);
				Destroy(gameObject);
			}
			
			// 몬스터가 죽은 후 0.5초 이상 흐를 때 아이템스폰 한번만 (몬스터 죽음 0.7초가 지나서 아이템 드랍되면 늦다)
			if(nowTime > outItemTime && isOutItemSpawn == false)
			{
				isOutItemSpawn = true;
				
				SpawnItem();
			}
		}
	}
	
	public  void OnTriggerEnter ( Collider other ) {
		// Ignoring contacts once knocked away stops a flying enemy from being hit or scored again.
		if(isOut)
			return;

		if(other.tag == "Bullet")
		{
			model.animation.CrossFade("hit");
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			
			PlayBulletHitSound();
			
			TakeDamage(GameSceneInfo.BulletDamage);
		}
		// Check shot FriendBullet
		else if(other.tag == "FriendBullet")
		{
			model.animation.CrossFade("hit");
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			
			FriendBullet fb = null;
			fb = other.GetComponent<FriendBullet>();
			
			if(fb != null)
			{
				if(fb.friendBulletType == eFriendBulletType.Normal)
				{
					TakeDamage((int)fb.shotDamage);
				}
				else if(fb.friendBulletType == eFriendBulletType.Slow)
				{
					// Repeated slow hits keep halving until 0.2 or below; for example 1.0 goes to
					// 0.5, then 0.25, then 0.125, then stops.
					if(moveSpeed != 0 && moveSpeed > 0.2f)
						moveSpeed /= 2;
					
					// The animation slowdown and effect happen only on the first slow hit; the
					// effect is parented so it follows the enemy and is removed with it.
					if(isSlowHit == false)
					{
						isSlowHit = true;
						model.animation["run"].speed = 0.4f;
						model.animation.CrossFade("run", 0.5f);
					
						Vector3 v = transform.position;
						GameObject obj = (GameObject)Instantiate(effectSlow, v, Quaternion.identity);
						obj.transform.parent = transform;
					}
				}
				else if(fb.friendBulletType == eFriendBulletType.Splash)
				{
					TakeDamage((int)fb.shotDamage);
				}
				else if(fb.friendBulletType == eFriendBulletType.Shockwave)
				{
					// Damage is a percentage of current HP, truncated by the int cast; for example
					// HP 40 and shotDamage 25 gives 10.
					float sw = 0f;
					sw = (float)HP * fb.shotDamage / 100f;
					
					TakeDamage((int)sw);
				}
				else if(fb.friendBulletType == eFriendBulletType.Change)
				{
					// Removes the enemy without any HP check; here shotDamage is passed on as the
					// drop-chance percent.
					GameObject goChange = GameObject.FindGameObjectWithTag("GameManager");
					goChange.SendMessage("AddEventCount", 1);
					Instantiate(effectChange, other.transform.position, Quaternion.identity);
					
					AddGameScore(Point);
					SpawnItemInChange((int)fb.shotDamage);
					PlayDeadSound();
					Destroy(gameObject);
				}
			}
		}
		
		// Check Friend
		else if(other.tag == "Friend")
		{
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			
			FriendRush fr = null;
			fr = other.GetComponent<FriendRush>();
			
			
			if(fr != null && fr.rushType == eRushType.Attack)
			{
				// RushFarmer rushes only deal damage; every other attacking rush scores and knocks
				// the enemy out at once.
				if(fr.FriendType == eFriendType.RushFarmer)
					TakeDamage(fr.rushDamage);
				else
				{
					AddGameScore(Point);
					StartCoroutine(OutAwayDefault());
				}
				
				// PlayNow starts the hit clip immediately instead of waiting for the current clip.
				model.animation.CrossFadeQueued("hit", 0.2f, QueueMode.PlayNow);
				PlayRushHitSound();
			}
			
			FriendDef fd = null;
			fd = other.GetComponent<FriendDef>();
			
			
			// Checked separately from the rush branch, so any collider carrying a FriendDef knocks
			// the enemy out.
			if(fd != null)
			{
				AddGameScore(Point);
				StartCoroutine(OutAwayDefault());
			}
			
			
		}
		else if(other.tag == "Obstacle")
		{
		}
		else if(other.tag == "Player")
		{
			Player p = null;
			p = other.GetComponent<Player>();
			
			if(p != null)
			{
				// p가 돌진이면?
				if(p.isRush)
				{
					AddGameScore(Point);
					StartCoroutine(OutAwayDefault());					// 때릴 때 튕기므로?
					
					PlayRushHitSound();
				}
				else
				{
					model.animation.CrossFade("attack");
				}
			}
		}
		else if(other.tag == "Boom")
		{
			AddGameScore(Point);
			StartCoroutine(OutAwayDefault());	
		}
		// Check Slow Field
		else if(other.tag == "SlowField")
		{
			// isSlow keeps overlapping field entries from halving the speed more than once.
			if(isSlow == false)
			{
				isSlow = true;
				
				//이동 속도를 1/2로 감소
				if(moveSpeed > 0.2f)
					moveSpeed /= 2;
			}
		}

		
		// Checked after every branch; isDead keeps a second trigger in the same frame, before
		// Destroy takes effect, from scoring the kill twice.
		if(HP <= 0 && !isDead)
		{
			isDead = true;
			GameObject go = GameObject.FindGameObjectWithTag("GameManager");
			go.SendMessage("AddEventCount", 1);
			gameManager.SendMessage("AddSuccessCount", 1);
			
			
			// The death effect spawns at the hitting collider's position, not at the enemy's.
			Instantiate(effectDie, other.transform.position, Quaternion.identity);
			
			AddGameScore(Point);
			
			SpawnItem();
			
			PlayDeadSound();
			
			Destroy(gameObject);
		}
		
		
	}
	
	public  void OnTriggerExit ( Collider other ) {
		if(other.tag == "SlowField" && isSlow)
		{
			isSlow = false;
			moveSpeed *= 2;
		}
	}
	
	// 사이드 워크 설정
	public  void SetSideWalk ( bool flag ) {
		isSideWalk = flag;
	}
	
	// 데미지 처리 및 UI 등 ㅇㅅㅇ
	public  void TakeDamage ( int damage ) {
		// The gauge stays hidden until the first damage.
		if(gaugePanel.active == false)
			gaugePanel.SetActive(true);
		
		
		HP -= damage;			// 데미지만큼 HP 감소
		
		// 현재 HP / 최대 HP
		tempGauge = (float)HP / (float)maxHP;
		
		gaugePanel.SendMessage("SetGauge", tempGauge);
	}
	
	public  void AddGameScore ( int point ) {
		PointResult po = new PointResult();
		po.position = transform.position;
		
		// The 2x threshold is tested first; for example with thresholds 10 and 15, z 12 gives
		// Point 100 times 1.5 = 150.
		if(transform.position.z >= closeCombo2)
		{
			Instantiate(bonusEffect2, transform.position, Quaternion.identity);
			po.point = point * 2f;			// Bonus
		}
		else if(transform.position.z >= closeCombo15)
		{
			Instantiate(bonusEffect15, transform.position, Quaternion.identity);
			po.point = point * 1.5f;		// Bonus
		}
		else
			po.point = point;
		
		// Record Manager
		recordManager.SendMessage("AddScoreEnemy", po);
		
		// Sent for every scored enemy, knockouts included.
		recordManager.SendMessage("KillEnemyCard");
		
	}
		
	// 클로즈 콤보 체크
	public  void CheckCloseCombo () {
		// Raises each base distance by SA_IncCloseComboDistance percent; for example base 10 and
		// 20 percent gives 12.
		float temp = 0.0f;
		
		// 현재 GDD 기준 클로즈 콤보 Distance 가져오기
		closeCombo15 = GameSceneInfo.CloseCombo15;
		if(GameSceneInfo.SA_IncCloseComboDistance > 0)
		{
			// 현재 GDD 클로즈 콤보 Distance(%) 증가값 만큼 증가한 Distance로 바꾸기
			temp = closeCombo15 * GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
			closeCombo15 = closeCombo15 + temp;
		}
		else
			closeCombo15 = GameSceneInfo.CloseCombo15;
		
		// 현재 GDD 기준 클로즈 콤보 Distance 가져오기
		closeCombo2 = GameSceneInfo.CloseCombo2;
		if(GameSceneInfo.SA_IncCloseComboDistance > 0)
		{
			// 현재 GDD 클로즈 콤보 Distance(%) 증가값 만큼 증가한 Distance로 바꾸기
			temp = closeCombo2 * GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
			closeCombo2 = closeCombo2 + temp;
		}
		else
			closeCombo2 = GameSceneInfo.CloseCombo2;
	}

	/// <summary>
	/// Turning off the trigger and kinematic flag hands the body to physics so the force can throw
	/// it; isOut switches Update to the removal timer.
	/// </summary>
	public IEnumerator OutAwayDefault() {
		isOut = true;
		
		collider.isTrigger = false;
		rigidbody.isKinematic = false;
		rigidbody.AddForce(outDir * outPower);
		
		yield return new WaitForSeconds(0.2f);	
		
		PlayOutSound();																// 때릴 때 튕기므로?
	}
		
		

	/// <summary>
	/// Same as OutAwayDefault, but the caller's force is applied as given, without outPower.
	/// </summary>
	public IEnumerator OutAway(Vector3 dir)
	{
		isOut = true;
		
		collider.isTrigger = false;
		rigidbody.isKinematic = false;
		rigidbody.AddForce(dir);
		
		yield return new WaitForSeconds(0.2f);	
		
		PlayOutSound();																// 때릴 때 튕기므로?
	}

	// Drop
	public void SpawnItem()
	{
		// Only packs the rates, jewel tier and position; ItemManager's SpawnItemByInfo decides
		// what actually drops.
		ItemSpawnInfo ii = new ItemSpawnInfo();
		ii.spawnType = itemSpawnType;
		ii.itemRate = itemRate;
		ii.coinRate = coinRate;
		ii.jewelType = GetDropJewelType();
		ii.position = transform.position;
		ii.isOut = isOut;
		
		itemManager.SendMessage("SpawnItemByInfo", ii);
	}
	
	// Change 시 떨어트리기 
	public void SpawnItemInChange(int rate )
	{
		// r spans 0..99 and any r above rate returns, so rate 30 drops on 31 of 100 rolls.
		int r = Random.Range(0, 100);
		
		if(r > rate)
			return;
		
		GameObject go = null;
		
		r = Random.Range(0, 100);
		// 70 percent gold coin; otherwise a jewel of the level's tier.
		if(r < 70)
		{
			go = (GameObject)Instantiate(itemCoinGold, transform.position, Quaternion.identity);
			go.SendMessage("AllowMove", false);
			go.SendMessage("SetJumpPos",new Vector3(0,0,0));
		}
		else
		{
			// GetDropJewelType only returns 4 to 7, so one branch always instantiates.
			int jt = GetDropJewelType();
			if(jt == 4)
				go = (GameObject)Instantiate(itemJewelRuby, transform.position, Quaternion.identity);
			else if(jt == 5)
				go = (GameObject)Instantiate(itemJewelEmerald, transform.position, Quaternion.identity);
			else if(jt == 6)
				go = (GameObject)Instantiate(itemJewelSapphire, transform.position, Quaternion.identity);
			else if(jt == 7)
				go = (GameObject)Instantiate(itemJewelDiamond, transform.position, Quaternion.identity);
			
			go.SendMessage("AllowMove", false);
			go.SendMessage("SetJumpPos",new Vector3(0,0,0));
		}
		
	}
	
	public int GetDropJewelType()
	{
		// Example: level 10 fails the first test and passes the second, giving 5.
		if(level <= 8)
			return 4;				// 보석 1성
		else if(level <= 16)
			return 5;				// 보석 2성
		else if(level <= 24)
			return 6;				// 보석 3성
		else
			return 7;				// 보석 4성
	}
	
	
	// Sound
	public void PlayBulletHitSound()
	{
		if(soundManager == null)
			return;
		
		// Range(0,4) yields 0..3, and minus one gives -1..2; after the clamp, index 0 comes up
		// half the time and 1 and 2 a quarter each, so the array needs three clips.
		int r = Random.Range(0, 4)-1;
		
		if(r < 0)
			r = 0;
		if(r > 2)
			r = 2;
		
		
		soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[r]);
	}
	
	public void PlayDeadSound()
	{
		if(soundManager == null)
			return;
		
		// r spans 0..20; the 10 values above 10 pick clip 0 and the other 11 pick clip 1, so the
		// array needs two clips.
		int r = Random.Range(0, 21);
		
		if(r > 10)
			r = 0;
		else
			r = 1;
		
		soundManager.SendMessage("PlaySoundEffect", deadSounds[r]);
	}
	
	public void PlayOutSound()
	{
		if(soundManager == null)
			return;
		
		// Same 10-in-21 split as PlayDeadSound.
		int r = Random.Range(0, 21);
		
		if(r > 10)
			r = 0;
		else
			r = 1;
		
		soundManager.SendMessage("PlaySoundEffect", outSounds[r]);
	}
	
	public void PlayRushHitSound()
	{
		if(soundManager == null)
			return;
		
		// Same 10-in-21 split as PlayDeadSound.
		int r = Random.Range(0, 21);
		
		if(r > 10)
			r = 0;
		else
			r = 1;
		
		soundManager.SendMessage("PlaySoundEffect", rushSounds[r]);
	}

}
