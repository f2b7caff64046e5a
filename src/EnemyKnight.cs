/*
 * An enemy that runs toward the scene's check point, takes hits from bullets, friends, the player
 * and bombs, and reports score, drops and sounds to manager objects found by name in Awake. Awake
 * caches those managers and rolls a random knock-away vector, and Start sets HP from bullet damage
 * and works out the close-combo distances. OnTriggerEnter picks a response by the other collider's
 * tag: some tags subtract HP, others score at once and start OutAwayDefault, which hands the body
 * to physics. When HP reaches zero the knight scores, requests items and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyKnight : MonoBehaviour
{
	public int 			type;
	public int 			level;
	public int 			HP;
	public int 			maxHP;
	public int 			Point;
	public GameObject 	model;
	public Transform 	checkPoint;
	public float 		moveSpeed = 1.0f;
	/// <summary>
	/// Set by the OutAway coroutines; once true, OnTriggerEnter ignores every later trigger.
	/// </summary>
	public bool 		isOut;
	private bool isDead;
	public float 		outTime = 0.7f;
	public Vector3 		outDir;
	public float 		outPower;
	public float 		outItemTime = 0.5f;
	public bool 		isOutItemSpawn;
	/// <summary>
	/// True while inside a SlowField, so the halving on enter and doubling on exit happen once
	/// each.
	/// </summary>
	public bool 		isSlow;
	/// <summary>
	/// Makes the slowed run clip and slow effect apply only on the first slow friend bullet.
	/// </summary>
	public bool 		isSlowHit;
	
	/// <summary>
	/// Reset in Awake and Start and advanced by Update only on frames that are not paused or in the
	/// death state.
	/// </summary>
	public float 		nowTime;
	public float 		waitTime = 2.0f;
	
	/// <summary>
	/// HP as a fraction of maxHP sent to the gauge, e.g. HP 75 of 100 gives 0.75.
	/// </summary>
	public float 		tempGauge;
	public GameObject 	gaugePanel;
	public Transform 	effectHit;
	public Transform 	effectDie;
	public GameObject 	effectSlow;
	public GameObject 	effectChange;
	public GameObject 	itemCoinGold;
	public GameObject 	itemCoinSilver;
	public GameObject 	itemCoinBronze;
	public GameObject 	itemJewelRuby;
	public GameObject 	itemJewelEmerald;
	public GameObject 	itemJewelSapphire;
	public GameObject 	itemJewelDiamond;
	public GameObject 	itemManager;
	public int 			coinRate;
	public int 			itemRate;
	public int 			itemSpawnType;
	public GameObject 	recordManager;
	
	/// <summary>
	/// Z distance at or beyond which a score earns 1.5 times; closeCombo2 is the same for 2 times.
	/// Both are set in CheckCloseCombo.
	/// </summary>
	public float 		closeCombo15;
	public float 		closeCombo2;
	public GameObject 	bonusEffect15;
	public GameObject	bonusEffect2;
	
	public GameObject 	soundManager;
	public AudioClip[] 	bulletHitSounds;
	public AudioClip[] 	deadSounds;
	public AudioClip[] 	outSounds;
	public AudioClip[] 	rushSounds;
	
	public virtual void Awake ()
	{
		// Needs a scene object named EnemyManager with a child named CheckPoint; Update compares
		// positions against it.
		GameObject enemyManager = GameObject.Find( "EnemyManager" );
		checkPoint = enemyManager.transform.Find( "CheckPoint" );
		if( checkPoint == null )
			Debug.LogError( "EnemyFrog::Awake() - checkPoint is NULL!" );
		
		itemManager = GameObject.Find( "ItemManager" );
		if( itemManager == null )
			Debug.LogError( "Enemy::Awake() - itemManager is NULL!" );
		
		recordManager = GameObject.Find( "RecordManager" );
		if( recordManager == null )
			Debug.LogError( "Enemy::Awake() - recordManager is NULL!" );
		
		soundManager = GameObject.Find( "SoundManager" );
		if( soundManager == null )
			Debug.LogError( "EnemyFrog::Awake() - soundManager is NULL!" );
		
		// x spans -3 to 3, y 4 to 8 and z -8 to -4, so the knock goes upward and toward negative
		// z. OutAwayDefault scales it by outPower, e.g. (0, 6, -6) * 90 = (0, 540, -540).
		outDir.x = Random.Range(-3.0f, 3.0f);
		outDir.y = Random.Range(4.0f, 8.0f);
		outDir.z = Random.Range(-8.0f, -4.0f);
		outPower = Random.Range (80.0f, 100.0f);

		nowTime = 0;
	}

	public virtual void Start ()
	{
		if( model == null )
			Debug.LogError( "EnemyKnight::Awake - model is null" );
		model.animation.CrossFade( "run" );
		// HP equals twenty bullet hits, e.g. BulletDamage 5 gives HP 100 and maxHP 100 for the
		// gauge fraction.
		HP = GameSceneInfo.BulletDamage * 20;
		maxHP = HP;

		nowTime = 0;
		CheckCloseCombo();
	}

	public virtual void Update ()
	{
		// GameSceneType is a bit set; pause or death freezes the knight, including the check point
		// test and the timer.
		if( (GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE ||
		   (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH )
			return;
		
		// Returns to the run clip after a queued hit or attack clip ends.
		if( !model.animation.isPlaying )
			model.animation.CrossFade("run");
		
		// Passing the check point on z removes the knight with the death effect but gives no score
		// and no items.
		if( transform.position.z > checkPoint.position.z ) {
			Vector3 pos = transform.position;
			pos.y = 1.0f;
			Instantiate( effectDie, pos, Quaternion.identity );
			GameObject.Destroy( gameObject );
		}
		
		nowTime += Time.deltaTime;
	}
	
	public virtual void OnTriggerEnter( Collider other )
	{
		if( isOut )
			return;
		
		if( other.tag == "Bullet" ) {
			model.animation.CrossFadeQueued( "hit", 0.2f, QueueMode.PlayNow );
			Instantiate( effectHit, other.transform.position, Quaternion.identity );
			
			PlayBulletHitSound();
			
			// Only plain bullets go through TakeDamage and update the gauge; death is handled at
			// the end of this method.
			TakeDamage(GameSceneInfo.BulletDamage);
		}
		else if( other.tag == "FriendBullet" ) {
			model.animation.CrossFadeQueued( "hit", 0.2f, QueueMode.PlayNow );
			Instantiate( effectHit, other.transform.position, Quaternion.identity );

			FriendBullet fb = null;
			fb = (FriendBullet)other.GetComponent( typeof( FriendBullet ) );
			if( fb != null ) {
				// Normal, Splash and Shockwave bullets all subtract shotDamage cast to int,
				// without touching the gauge.
				if( fb.friendBulletType == eFriendBulletType.Normal ) {
					HP = (int)(HP - fb.shotDamage);
				}
				else if( fb.friendBulletType == eFriendBulletType.Slow ) {
					// Each slow bullet halves speed while it is above 0.2, e.g. 1.0, 0.5, 0.25,
					// 0.125, then no further change.
					if( moveSpeed > 0 && moveSpeed > 0.2f )
						moveSpeed /= 2.0f;
					
					if( !isSlowHit ) {
						isSlowHit = true;
						model.animation["run"].speed = 0.4f;
						model.animation.CrossFade( "run", 0.2f );
						
						Vector3 pos = transform.position;
						GameObject temp = (GameObject)Instantiate( effectSlow, pos, Quaternion.identity );
						// Parenting the slow effect makes it follow the knight.
						temp.transform.parent = transform;
					}
				}
				else if( fb.friendBulletType == eFriendBulletType.Splash ) {
					HP = (int)(HP - fb.shotDamage);
				}
				else if( fb.friendBulletType == eFriendBulletType.Shockwave ) {
					HP = (int)(HP - fb.shotDamage);
				}
				else if( fb.friendBulletType == eFriendBulletType.Change ) {

					// A Change bullet converts the knight at once: it scores, uses shotDamage as
					// the percent chance of a drop and destroys the knight.
					GameObject gameManager = GameObject.FindGameObjectWithTag( "GameManager" );
					gameManager.SendMessage( "AddEventCount", 1 );

					Instantiate( effectChange, other.transform.position, Quaternion.identity );
					AddGameScore( Point );
					SpawnItemInChange( (int)fb.shotDamage );
					PlayDeadSound();
			        GameObject.Destroy( gameObject );
				}
			}
		}
		else if( other.tag == "Friend" ) {
			Instantiate( effectHit, other.transform.position, Quaternion.identity );

			FriendRush fr = null;
			fr = (FriendRush)other.GetComponent( typeof( FriendRush ) );
			// A RushFarmer deals damage; any other attacking rush friend scores and knocks the
			// knight away. Both cases play the hit clip and rush sound.
			if( fr != null && fr.rushType == eRushType.Attack ) {
				if( fr.FriendType == eFriendType.RushFarmer ) {
					HP -= (int)fr.rushDamage;
				}
				else {
					AddGameScore( Point );
					StartCoroutine( OutAwayDefault() );
				}
				model.animation.CrossFadeQueued( "hit", 0.2f, QueueMode.PlayNow );
				PlayRushHitSound();
			}
			
			FriendDef fd = null;
			fd = (FriendDef)other.GetComponent( typeof( FriendDef ) );
			// A FriendDef component on the collider scores and knocks away regardless of the
			// FriendRush check above.
			if( fd != null ) {
				AddGameScore( Point );
				StartCoroutine( OutAwayDefault() );
			}
		}
		else if( other.tag == "Obstacle" ) {
		}
		else if( other.tag == "Player" ) {
			Player pl = null;
			pl = (Player)other.GetComponent( typeof( Player ) );
			if( pl != null ) {
				// A rushing player knocks the knight away; otherwise the knight only plays its
				// attack clip.
				if( pl.isRush == true ) {
					AddGameScore( Point );
					StartCoroutine( OutAwayDefault());

					PlayRushHitSound();
				}
				else {
					model.animation.CrossFadeQueued( "attack", 0.2f, QueueMode.PlayNow );
				}
			}
		}
		else if( other.tag == "Boom" ) {
			AddGameScore( Point );
			StartCoroutine( OutAwayDefault());
		}
		else if( other.tag == "SlowField" ) {
			// The isSlow flag stops a second overlapping field from halving again; e.g. 1.0
			// becomes 0.5 on enter and 1.0 on exit.
			if( !isSlow ) {
				isSlow = true;
				
				if( moveSpeed > 0.2f )
					moveSpeed /= 2.0f;
			}
		}
		
		// This runs after every trigger type, so HP lost to any branch above ends in death here.
		// A knight already knocked away returns at the top, so it is not scored again.
		if( HP <= 0 && !isDead ) {
			isDead = true;
			GameObject gameManager = GameObject.FindGameObjectWithTag( "GameManager" );
			gameManager.SendMessage( "AddEventCount", 1 );

			Instantiate( effectDie, other.transform.position, Quaternion.identity );
			AddGameScore( Point );
			SpawnItem();
			PlayDeadSound();
	        GameObject.Destroy( gameObject );
		}
	}

	public virtual void TakeDamage (int damage)
	{
		// The gauge panel stays hidden until the first plain bullet hit.
		if( !gaugePanel.active )
			gaugePanel.SetActive( true );
		
		HP -= damage;
		tempGauge = (float)HP / (float)maxHP;
		gaugePanel.SendMessage( "SetGauge", tempGauge );
	}

	public virtual void OnTriggerExit( Collider other )
	{
		if( other.tag == "SlowField" ) {
			if( isSlow == true ) {
				isSlow = false;
				moveSpeed *= 2.0f;
			}
		}
	}
	
	public virtual void AddGameScore( int point )
	{
		// The larger bonus is tested first, so a position past both thresholds gets 2 times, e.g.
		// Point 10 gives 20. Each call also reports one knight kill.
		PointResult pr = new PointResult();
		pr.position = transform.position;
		
		if( transform.position.z >= closeCombo2 ) {
			Instantiate( bonusEffect2, transform.position, Quaternion.identity );
			pr.point = point * 2.0f;
		}
		else if( transform.position.z >= closeCombo15 ) {
			Instantiate( bonusEffect15, transform.position, Quaternion.identity );
			pr.point = point * 1.5f;
		}
		else
			pr.point = point;
		
		recordManager.SendMessage( "AddScoreEnemy", pr );
		recordManager.SendMessage( "KillEnemyKnight" );
	}
	
	public virtual void CheckCloseCombo()
	{
		// Raises each threshold by SA_IncCloseComboDistance percent, e.g. CloseCombo15 10 with 20
		// gives 10 + 2 = 12.
		float increaseRate;

		closeCombo15 = GameSceneInfo.CloseCombo15;
		if( GameSceneInfo.SA_IncCloseComboDistance > 0 ) {
			increaseRate = closeCombo15 * (float)GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
			closeCombo15 += increaseRate;
		}
		
		closeCombo2 = GameSceneInfo.CloseCombo2;
		if( GameSceneInfo.SA_IncCloseComboDistance > 0 ) {
			increaseRate = closeCombo2 * (float)GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
			closeCombo2 += increaseRate;
		}
	}

	public virtual IEnumerator OutAwayDefault()
	{
		// isOut is set first so triggers during the flight are ignored; a solid collider and
		// non-kinematic rigidbody let physics carry the body. The sound plays 0.2 seconds later.
		isOut = true;
		collider.isTrigger = false;
		rigidbody.isKinematic = false;
		rigidbody.AddForce( outDir * outPower );
		yield return new WaitForSeconds( 0.2f );
		PlayOutSound();
	}
	
	public virtual IEnumerator OutAway( Vector3 dir )
	{
		// Same as OutAwayDefault but applies the caller's force vector as given, without outPower.
		isOut = true;
		collider.isTrigger = false;
		rigidbody.isKinematic = false;
		rigidbody.AddForce( dir );
		yield return new WaitForSeconds( 0.2f );
		PlayOutSound();
	}
	
	public virtual void SpawnItem()
	{
		// Sends the drop settings and the knocked-away state to ItemManager, which decides what to
		// spawn.
		ItemSpawnInfo info = new ItemSpawnInfo();
		info.spawnType = itemSpawnType;
		info.itemRate = itemRate;
		info.coinRate = coinRate;
		info.jewelType = GetDropJewelType();
		info.position = transform.position;
		info.isOut = isOut;
		
		itemManager.SendMessage( "SpawnItemByInfo", info );
	}
	
	public virtual void SpawnItemInChange (int rate)
	{
		// rnd runs 0 to 99 and the method returns when it exceeds rate, so rate 30 spawns on 31 of
		// 100 rolls.
		int rnd = Random.Range( 0, 100 );
		if( rnd > rate ) return;

		GameObject obj = null;
		
		rnd = Random.Range( 0, 100 );
		// A gold coin on 70 of 100 rolls, otherwise a jewel chosen by level.
		if( rnd < 70 ) {
			obj = (GameObject)Instantiate( itemCoinGold, transform.position, Quaternion.identity );
			obj.SendMessage( "AllowMove", false );
			obj.SendMessage( "SetJumpPos", new Vector3(0, 0, 0) );
		}
		else {
			int jewelType = GetDropJewelType();
			// GetDropJewelType returns only 4 to 7, so one branch always sets obj.
			if( jewelType == 4 ) {
				obj = (GameObject)Instantiate( itemJewelRuby, transform.position, Quaternion.identity );
			}
			else if( jewelType == 5 ) {
				obj = (GameObject)Instantiate( itemJewelEmerald, transform.position, Quaternion.identity );
			}
			else if( jewelType == 6 ) {
				obj = (GameObject)Instantiate( itemJewelSapphire, transform.position, Quaternion.identity );
			}
			else if( jewelType == 7 ) {
				obj = (GameObject)Instantiate( itemJewelDiamond, transform.position, Quaternion.identity );
			}

			obj.SendMessage( "AllowMove", false );
			obj.SendMessage( "SetJumpPos", new Vector3(0, 0, 0) );
		}
	}
	
	public virtual int GetDropJewelType()
	{
		// Level 55 or less gives 4, 56 gives 5, 57 gives 6 and 58 or more gives 7.
		int jewelType = 4;
		if( level > 55+2 )
			jewelType = 7;
		else if( level > 55+1 )
			jewelType = 6;
		else if( level > 55 )
			jewelType = 5;
		else
			jewelType = 4;

		return jewelType;
	}
	
	public virtual void PlayBulletHitSound()
	{
		if( soundManager == null )
			return;
		
		// Random.Range(0, 4) gives 0 to 3, so the index is -1 to 2 and -1 clamps to 0: index 0 on
		// two of four rolls, 1 and 2 on one each. The array needs at least three clips.
		int rndIdx = Random.Range( 0, 4 ) - 1;
		if( rndIdx < 0 ) rndIdx = 0;
		else if( rndIdx > 2 ) rndIdx = 2;

		soundManager.SendMessage( "PlaySoundEffect", bulletHitSounds[rndIdx] );
	}

	public virtual void PlayDeadSound()
	{
		if( soundManager == null )
			return;
		
		// Random.Range(0, 21) gives 0 to 20; 11 to 20 picks clip 0 and 0 to 10 picks clip 1, so
		// two clips are needed.
		int rndIdx = Random.Range(0,21);
		if( rndIdx > 10 ) rndIdx = 0;
		else rndIdx = 1;
		
		soundManager.SendMessage( "PlaySoundEffect", deadSounds[rndIdx] );
	}
	
	public virtual void PlayOutSound()
	{
		if( soundManager == null )
			return;
		
		int rndIdx = Random.Range(0,21);
		if( rndIdx > 10 ) rndIdx = 0;
		else rndIdx = 1;

		soundManager.SendMessage( "PlaySoundEffect", outSounds[rndIdx] );
	}
	
	public virtual void PlayRushHitSound()
	{
		if( soundManager == null )
			return;
		
		int rndIdx = Random.Range(0,21);
		if( rndIdx > 10 ) rndIdx = 0;
		else rndIdx = 1;
		
		soundManager.SendMessage( "PlaySoundEffect", rushSounds[rndIdx] );
	}
	
	public virtual void Disappear()
	{
		// Removes the knight with the death effect and sound but no score and no items.
		Instantiate( effectDie, transform.position, Quaternion.identity );
		PlayDeadSound();
        GameObject.Destroy( gameObject );
	}
}
