/*
 * Drives one enemy in a Unity scene. It walks forward along a list of waypoint transforms and
 * reacts to trigger contacts from bullets, friends, the player, bombs and slow fields. On death it
 * reports score to the record manager and asks the item manager for drops. Awake finds the manager
 * objects by name, Start sets HP and the close-combo distances, and Update steers from waypoint to
 * waypoint. A contact either lowers HP, which OnTriggerEnter checks at its end, or launches the
 * enemy with physics, after which isOut makes every later trigger contact return at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyHat : MonoBehaviour {

	public int type;

	public int level;
	public int HP;	
	public int maxHP;
	public int Point;
	
	public GameObject model;
	public Transform checkPoint;
	
	public float moveSpeed = 20.0f;
	
	public bool isOut;
	/// <summary>
	/// Guards the death block in OnTriggerEnter so score, drops and the event count are applied
	/// once, even if a second contact arrives before Destroy takes effect at the end of the frame.
	/// </summary>
	private bool isDead;
	public float outTime = 0.7f;
	public Vector3 outDir;
	public float outPower;
		
	public float outItemTime = 0.5f;
	public bool isOutItemSpawn;
	
	public bool isSlow;
	public bool isSlowHit; //슬로우 총탄을 맞았나.
	
	/// <summary>
	/// HP as a fraction of maxHP, last sent to the gauge panel by TakeDamage.
	/// </summary>
	public float tempGauge;	
	
	public GameObject gaugePanel;
	
	public Transform effectHit;
	public Transform effectDie;
	
	public GameObject effectSlow;
	public GameObject effectChange;
	
	public GameObject itemCoinGold;		//아이템 - 금코인		
	public GameObject itemCoinSilver;	//아이템 - 은코인
	public GameObject itemCoinBronze;	//아이템 - 동코인
	
	public GameObject itemJewelRuby;	//아이템 - 루비
	public GameObject itemJewelEmerald;	//아이템 - 에메랄드
	public GameObject itemJewelSapphire;	//아이템 - 사파이어
	public GameObject itemJewelDiamond;	//아이템 - 다이아
	
	public GameObject itemManager;		//아이템 매니저.	

	public int coinRate;
	public int itemRate;
	public int itemSpawnType;
	
	public int wayType;

	/// <summary>
	/// Index of the waypoint last passed; the current target is always eventMoveTransform[nowWay +
	/// 1].
	/// </summary>
	public int nowWay;

	public Transform[] eventTimeAttackSet1;
	public Transform[] eventTimeAttackSet2;
	public Transform[] eventTimeAttackSet3;
	public Transform[] eventTimeAttackSet4;
	
	public Transform[] eventMoveTransform;
	
	public GameObject recordManager;
	
	/// <summary>
	/// Z distances past which AddGameScore pays 1.5x or 2x; filled by CheckCloseCombo in Start.
	/// </summary>
	public float closeCombo15;
	public float closeCombo2;
	
	public GameObject bonusEffect15;
	public GameObject bonusEffect2;
	
	public GameObject soundManager;
	
	public AudioClip[] bulletHitSounds;		//몬스터가 총알에 맞았을 때 사운드
	public AudioClip[] deadSounds;			//몬스터가 죽었을 때 사운드
	public AudioClip[] outSounds;			//몬스터가 멀리 날아갈 때 사운드
	public AudioClip[] rushSounds;			//몬스터가 플레이어와 충돌했을 때 사운드
	
	public virtual void Awake()
	{
		GameObject em = GameObject.Find("EnemyManager");
		checkPoint = em.transform.Find("CheckPoint");
		if(checkPoint == null)	Debug.LogError("Enemy::Awake() - checkPoint is NULL!");
		
		itemManager = GameObject.Find("ItemManager");	//아이템 매니저 찾기.
		if(itemManager == null)	Debug.LogError("Enemy::Awake() - itemManager is NULL!");
		
		recordManager = GameObject.Find("RecordManager");
		if(recordManager == null) Debug.LogError("Enemy::Awake() - recordManager is NULL!");
		
		soundManager = GameObject.Find("SoundManager"); //사운드 매니저 찾기
		if(soundManager == null) Debug.LogError("ItemCoin::Awake() - soundManager is NULL!");
	}
	
	public virtual void Start() 
	{
		if (model == null)	Debug.LogError("EnemyHat::Awake - model is null");
		
		model.animation.CrossFade("run");
		
		// One player bullet applies exactly BulletDamage in TakeDamage, so it always takes HP to
		// -1 and kills in one hit; e.g. BulletDamage 10 gives HP 9, then 9 - 10 = -1.
		HP = GameSceneInfo.BulletDamage-1;
		
		this.maxHP = this.HP;
		
		this.nowWay = 0;
			
		// A path needs at least two entries, since the enemy is placed on the first and turned
		// toward the second.
		if(this.eventMoveTransform.Length > 0 )
		{
			this.transform.position = eventMoveTransform[0].transform.position;
			this.transform.LookAt(eventMoveTransform[1]);
		}
		
		CheckCloseCombo();
	}
	

	public virtual void Update() 
	{		
		// GameSceneType is a bit mask; movement freezes while either the pause or the death bit is
		// set.
		if( (GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE)  == GameSceneInfo.GST_PAUSE ||
			(GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH)  == GameSceneInfo.GST_DEATH)
			return;
		
		if( !model.animation.isPlaying )
			model.animation.CrossFade("run");
			
		// Moves along the local forward axis at moveSpeed units per second, with or without a
		// path.
		this.transform.Translate(Vector3.forward*moveSpeed*Time.deltaTime);
		
		if(eventMoveTransform.Length <= 0 ) 
			return;
		
		// With 4 waypoints, nowWay 0 and 1 advance here on coming within 0.3 units of the target;
		// at nowWay 2 the target is index 3, the last one, and the else branch handles it.
		if(nowWay < eventMoveTransform.Length-2)
		{
			if((this.transform.position - eventMoveTransform[nowWay + 1].position).magnitude < 0.3f)
			{
				nowWay++;
				this.transform.LookAt(eventMoveTransform[nowWay+1].position);
			}			
		}
		else		//마지막 지점까지 왔을 때.
		{
			// Reaching the last waypoint removes the enemy without score, items or a death sound.
			if((this.transform.position - eventMoveTransform[nowWay+1].position).magnitude < 0.3f)
			{				
				Vector3 pos = this.transform.position;
				pos.y = 1.0f;

				Instantiate(effectDie, pos, Quaternion.identity);
				
				Destroy(this.gameObject);
				//아무 보상 없이 사라짐.
			}
		}
		
	}	

	

	

	public virtual void OnTriggerEnter( Collider other )
	{
		if( isOut )
			return;

		// Compared with player.isRush, so only a rushing player launches the enemy.
		bool globalSwitch = true;
		
		if(other.tag == "Bullet") 
		{	
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			
			PlayBulletHitSound();
			
			TakeDamage(GameSceneInfo.BulletDamage);
		}
		else if(other.tag == "FriendBullet")
		{
			model.animation.CrossFadeQueued("hit", 0.2f, QueueMode.PlayNow);
			Instantiate(effectHit, other.transform.position, Quaternion.identity);				
			
			FriendBullet friendBullet = null;
			
			friendBullet = (FriendBullet)(other.GetComponent(typeof(FriendBullet)));
			
			if(friendBullet != null)
			{
				if( friendBullet.friendBulletType == eFriendBulletType.Normal )
				{
					HP = (int)(HP - friendBullet.shotDamage);
				}
				else if( friendBullet.friendBulletType == eFriendBulletType.Slow )
				{
					// Each slow friend bullet halves the speed while it is above 0.2, e.g. 20 to
					// 10 to 5; isSlowHit only stops the slowed animation and effect from being
					// started twice.
					if(moveSpeed == 0){
					}
					else 
						if(moveSpeed > 0.2f){
						moveSpeed = moveSpeed/2.0f;
					}
					
					if(!isSlowHit)
					{
						isSlowHit = true;
						
						model.animation["run"].speed = 0.4f;
						model.animation.CrossFade("run", 0.2f);
						
						Vector3 pos = this.transform.position;
						GameObject effect = (GameObject)Instantiate( effectSlow, pos, Quaternion.identity );	
						// Parented so the slow effect follows the enemy.
						effect.transform.parent = this.transform;
					}
				}
				else if( friendBullet.friendBulletType == eFriendBulletType.Splash )
				{
					HP = (int)(HP - friendBullet.shotDamage);					
				}
				else if( friendBullet.friendBulletType == eFriendBulletType.Shockwave )
				{
					HP = (int)(HP - friendBullet.shotDamage);
				}
				else if( friendBullet.friendBulletType == eFriendBulletType.Change )
				{
					// A Change bullet leaves HP untouched and removes the enemy here instead. The
					// death block below is then skipped, so there is no death effect and no event
					// countdown. shotDamage is used as the percent chance of a drop.
					GameObject gameMgr = GameObject.FindGameObjectWithTag("GameManager");						
					gameMgr.SendMessage("AddEventCount",1);					
					
					Instantiate(effectChange, other.transform.position, Quaternion.identity);
					
					AddGameScore(Point);
					
					SpawnItemInChange((int)(friendBullet.shotDamage));
					
					PlayDeadSound();
					
					Destroy(this.gameObject);
				}
			}
		}
		else if(other.tag == "Friend")
		{
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			
			FriendRush friendRush = null;
			
			friendRush = (FriendRush)(other.GetComponent(typeof(FriendRush)));
			
			if(friendRush != null)
			{
				if(friendRush.rushType == eRushType.Attack)
				{
					// A farmer rush lowers HP like a bullet; any other attacking rush scores at
					// once and launches the enemy.
					if( friendRush.FriendType == eFriendType.RushFarmer )
					{
						
						HP -= friendRush.rushDamage;
					}
					else
					{											
						AddGameScore(Point);
						StartCoroutine(OutAwayDefault());
					}				
					
					
					model.animation.CrossFadeQueued("hit", 0.2f, QueueMode.PlayNow);
					
					PlayRushHitSound();
				}
			}
			
			FriendDef frienddef = null;						
			// Checked apart from FriendRush, so any Friend-tagged object with a FriendDef launches
			// the enemy.
			frienddef = (FriendDef)(other.GetComponent(typeof(FriendDef)));
			
			if(frienddef != null)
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
			Player player = null;
			
			player = (Player)(other.GetComponent(typeof(Player)));
			
			if(player != null)
			{
				if(player.isRush == globalSwitch)
				{
					AddGameScore(Point);
					StartCoroutine(OutAwayDefault());
					PlayRushHitSound();
				}
				else
				{
					model.animation.CrossFadeQueued("attack", 0.2f, QueueMode.PlayNow);
				}
			}
		}
		else if(other.tag == "Boom")
		{
			AddGameScore(Point);
			StartCoroutine(OutAwayDefault());				
		}
		else if(other.tag == "SlowField")
		{	
			// isSlow limits the halving to once per stay in a field; OnTriggerExit doubles the
			// speed back when the enemy leaves.
			if(!isSlow)
			{
				isSlow = true;
				
				if(moveSpeed == 0){
				}
				else 
					if(moveSpeed <= 0.2f){
				}
				else{
					moveSpeed = moveSpeed / 2.0f;
				}
			}
		}
	
		// Runs after every tag branch, so any branch that lowered HP to zero or less ends here.
		if( HP <= 0 && !isDead )
		{
			isDead = true;
			// In event mode each kill counts down the time-attack target.
			if( (GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT) == GameSceneInfo.GST_EVENT )
			{
				GameSceneInfo.EventTimeAttackCount -= 1;
			}
		
			Instantiate(effectDie, other.transform.position, Quaternion.identity);
			
			AddGameScore(Point);
			SpawnItem();
			
			PlayDeadSound();
			
			Destroy(this.gameObject);
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if(other.tag == "SlowField")
		{	
			if(isSlow == true)
			{
				isSlow = false;
				moveSpeed = moveSpeed*2.0f;
			}
		}
		
	}
		
	
	public virtual void SetWayType(int way)
	{
		// An out-of-range value is only logged; no case matches, so the previous path is kept and
		// used for placement.
		if( way < 0 || way > 3 ) Debug.LogError("EnemyHat::SetWayType - type is over range.");
	
		wayType = way;
		
		switch(wayType)
		{
		case 0:
			eventMoveTransform = eventTimeAttackSet1;
			break;
		case 1:
			eventMoveTransform = eventTimeAttackSet2;
			break;
		case 2:
			eventMoveTransform = eventTimeAttackSet3;
			break;
		case 3:
			eventMoveTransform = eventTimeAttackSet4;
			break;
		}
		
		this.transform.position = eventMoveTransform[0].transform.position;
		this.transform.LookAt(eventMoveTransform[1]);
	}
	
	public virtual void TakeDamage(int damage)
	{
		// Shows the gauge on the first hit. With maxHP 9 and damage 10 the fraction sent is -1/9,
		// about -0.11.
		if(!gaugePanel.active)
			gaugePanel.SetActive(true);
		
		HP -= damage;
		
		tempGauge = (float)HP/(float)maxHP;
		
		gaugePanel.SendMessage("SetGauge",tempGauge);
	}
	
	public virtual void AddGameScore( int point )
	{
		PointResult temp = new PointResult();
		
		temp.position = this.transform.position;
		
		// The 2x distance is tested first, so a z past both distances earns the 2x bonus; point
		// 100 then records 200.
		if( this.transform.position.z >= closeCombo2 )
		{
			
			Instantiate(bonusEffect2, this.transform.position, Quaternion.identity);
			
			temp.point = point*2.0f;
		}
		else if( this.transform.position.z >= closeCombo15 )
		{
			
			Instantiate(bonusEffect15, this.transform.position, Quaternion.identity);
			
			temp.point = point*1.5f;
		}
		else 
		{
			temp.point = point;
		}

		recordManager.SendMessage("AddScoreEnemy" , temp);
		// Sent with every score award, so launched enemies are counted as kills too.
		recordManager.SendMessage("KillEnemyHat");		

	}
	
	public virtual void CheckCloseCombo()
	{
		float amountDistance = new float();
		
		// The upgrade value is a percent: a base of 40 with 25 adds 10, giving 50. A value of zero
		// or less leaves the base unchanged.
		closeCombo15 = GameSceneInfo.CloseCombo15;
		
		if (GameSceneInfo.SA_IncCloseComboDistance > 0)
		{
			amountDistance = (closeCombo15 * GameSceneInfo.SA_IncCloseComboDistance) * 0.01f;
			closeCombo15 += amountDistance;
		}
		
		closeCombo2 = GameSceneInfo.CloseCombo2;
		
		if (GameSceneInfo.SA_IncCloseComboDistance > 0)
		{
			amountDistance = (closeCombo2 * GameSceneInfo.SA_IncCloseComboDistance) * 0.01f;
			closeCombo2 += amountDistance;
		}
	}
	
	public virtual IEnumerator OutAwayDefault()
	{		
		isOut = true;

		// Turning off the trigger and kinematic mode hands the body to physics so the impulse
		// along outDir can throw it; the sound follows 0.2 seconds later.
		collider.isTrigger = false;

		rigidbody.isKinematic = false;	
		
		rigidbody.AddForce(outDir * outPower);
		
		yield return new WaitForSeconds(0.2f);
		
		PlayOutSound();
	}
	
	/// <summary>
	/// Same as OutAwayDefault, but the caller gives the whole force vector.
	/// </summary>
	public virtual IEnumerator OutAway(Vector3 dir)
	{
		isOut = true;

		collider.isTrigger = false;

		rigidbody.isKinematic = false;	
		
		rigidbody.AddForce(dir);
		
		yield return new WaitForSeconds(0.2f);
		
		PlayOutSound();
	}
	
	/// <summary>
	/// Bundles this enemy's drop rates, position, jewel type and launch state, and lets the item
	/// manager choose what to spawn.
	/// </summary>
	public virtual void SpawnItem()
	{		
		ItemSpawnInfo temp = new ItemSpawnInfo();
		
		temp.spawnType = this.itemSpawnType;
		
		temp.itemRate = this.itemRate;
		temp.coinRate = this.coinRate;
		
		temp.jewelType = GetDropJewelType();
		
		temp.position = this.transform.position;
		
		temp.isOut = this.isOut;
		
		itemManager.SendMessage("SpawnItemByInfo", temp);
	}
	
	
	public virtual void SpawnItemInChange(int rate)
	{			
		// Random.Range(0, 100) returns 0 to 99, so a rate of 30 lets 31 of 100 rolls through.
		int randomValue = Random.Range(0, 100);
		
		if(randomValue > rate)	return;

		
		GameObject temp = null;
		
		randomValue = Random.Range(0,100);
		
		// Rolls 0 to 69, 70 in 100, give a gold coin; the rest give a jewel chosen by level.
		if( randomValue < 70 )
		{			
			temp = (GameObject)Instantiate(itemCoinGold, this.transform.position, Quaternion.identity);
			temp.SendMessage("AllowMove",false);
			temp.SendMessage("SetJumpPos",new Vector3(0,0,0));
		}
		else
		{
			int jewelRate = GetDropJewelType();
			
			if(jewelRate == (int)eDropItemType.JewelRuby)
			{				
				temp = (GameObject)Instantiate(itemJewelRuby, this.transform.position, Quaternion.identity);
			}
			else if(jewelRate == (int)eDropItemType.JewelEmerald)
			{
				temp = (GameObject)Instantiate(itemJewelEmerald, this.transform.position, Quaternion.identity);
			}
			else if(jewelRate == (int)eDropItemType.JewelSapphire)
			{
				temp = (GameObject)Instantiate(itemJewelSapphire, this.transform.position, Quaternion.identity);
			}
			else if(jewelRate == (int)eDropItemType.JewelDiamond)
			{
				temp = (GameObject)Instantiate(itemJewelDiamond, this.transform.position, Quaternion.identity);
			}
			temp.SendMessage("AllowMove",false);
			temp.SendMessage("SetJumpPos",new Vector3(0,0,0));
		}	
	}
	
	public virtual int GetDropJewelType()
	{
		// Level 45 or less gives ruby, 46 emerald, 47 sapphire, 48 and above diamond.
		if(level <= 45)
			return (int)eDropItemType.JewelRuby;
		else if(level <= (45+1) )
			return (int)eDropItemType.JewelEmerald;
		else if(level <= (45+2) )
			return (int)eDropItemType.JewelSapphire;
		else 
			return (int)eDropItemType.JewelDiamond;
	}
	
	//몬스터가 총알에 맞았을 때 사운드 재생
	public virtual void PlayBulletHitSound()
	{
		if(soundManager == null) return;
		
		// Range(0, 4) gives 0 to 3; after subtracting one and clamping, rolls 0 and 1 both pick
		// clip 0, so clip 0 plays half the time and clips 1 and 2 a quarter each. Three clips are
		// needed.
		int tempSound = Random.Range(0,4);
		
		tempSound = tempSound-1;
		if( tempSound < 0 ) tempSound = 0;
		if( tempSound > 2 ) tempSound = 2;
		
		soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[tempSound]);
	}

//몬스터가 죽었을 때 사운드 재생
	public virtual void PlayDeadSound()
	{
		if(soundManager == null) return;
		
		// Rolls 0 to 20: the ten values 11 to 20 pick clip 0 and the eleven values 0 to 10 pick
		// clip 1. Two clips are needed.
		int tempSound = Random.Range(0,21);
		if(tempSound > 10 )
			tempSound = 0;
		else 
			tempSound = 1;
		
		soundManager.SendMessage("PlaySoundEffect", deadSounds[tempSound]);
	}
	
//몬스터가 멀리 날아갈 때 사운드 재생
	public virtual void PlayOutSound()
	{
		if(soundManager == null) return;
		
		// Same 10-in-21 against 11-in-21 choice between two clips as PlayDeadSound.
		int tempSound = Random.Range(0,21);
		if(tempSound > 10 )
			tempSound = 0;
		else 
			tempSound = 1;
		
		soundManager.SendMessage("PlaySoundEffect", outSounds[tempSound]);
	}


//몬스터가 플레이어와 충돌했을 때 사운드 재생
	public virtual void PlayRushHitSound()
	{
		if(soundManager == null) return;
		
		// Same two-clip choice as PlayDeadSound, here for rush hits.
		int tempSound = Random.Range(0,21);
		if(tempSound > 10 )
			tempSound = 0;
		else 
			tempSound = 1;
		
		soundManager.SendMessage("PlaySoundEffect", rushSounds[tempSound]);
	}

}
