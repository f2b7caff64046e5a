/*
 * An enemy that advances along +z each frame, steers to a target x after splitting, and is removed
 * with a particle effect once it passes the EnemyManager's CheckPoint. Bullet hits split it into a
 * smaller copy that moves the other way while clone charges remain; after that a hit sets HP to
 * zero and the death branch at the end of OnTriggerEnter scores, drops items and destroys it.
 * Rushes, defenders and booms instead call OutAwayDefault, which hands the body to physics, and
 * Update then times the item drop and removal. Managers are found by name in Awake and driven
 * through SendMessage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyJoker : MonoBehaviour
{
	public int type;
	public int level;
	public int HP = 50;
	public int maxHP = 50;
	public int Point;

	public float moveSpeed = 1.0f;
	public float sideSpeed = 0.5f;
	/// <summary>
	/// Forward distance for this frame: decrypted play speed times moveSpeed times deltaTime.
	/// </summary>
	public float moveTemp;

	// out away
	public bool isOut;
	/// <summary>
	/// Keeps the death branch from scoring, dropping items or playing sounds twice if more triggers
	/// arrive before the deferred Destroy runs.
	/// </summary>
	private bool isDead;
	public float outTime = 0.7f;
	public Vector3 outDir;
	public float outPower;

	public float outItemTime = 0.5f;
	public bool isOutItemSpawn;

	public bool isSlow;
	public bool isSlowHit;
	public Transform effectHit;
	public Transform effectDie;
	public GameObject effectSlow;
	public GameObject effectChange;

	public float tempGauge;
	public GameObject gaugePanel;

	public Transform model;
	public Transform checkPoint;

	/// <summary>
	/// Splits left. With the default of 2, the first split leaves 1 in both bodies, and each of
	/// those splits once more, so up to 4 bodies appear, each holding 0.
	/// </summary>
	public int cloneCount = 2;
	public GameObject cloneJoker;

	public bool isSideMove;
	public float sideMoveTo;
	public float sideMoveTemp;

	public GameObject itemCoinGold;
	public GameObject itemCoinSilver;
	public GameObject itemCoinBronze;
	public GameObject itemJewelRuby;
	public GameObject itemJewelEmerald;
	public GameObject itemJewelSapphire;
	public GameObject itemJewelDiamond;

	public GameObject itemManager;

	public int coinRate;
	public int itemRate;
	public int itemSpawnType;

	/// <summary>
	/// Counts up only while knocked away, so it times outItemTime and outTime from the knock.
	/// </summary>
	public float nowTime;
	public GameObject recordManager;

	// close attack
	public float closeCombo15;
	public float closeCombo2;
	public GameObject bonusEffect15;
	public GameObject bonusEffect2;

	public GameObject soundManager;
	public AudioClip[] bulletHitSounds;
	public AudioClip[] deadSounds;
	public AudioClip[] outSounds;
	public AudioClip[] rushSounds;

	public virtual void Awake()
	{
		GameObject findObject = GameObject.Find("EnemyManager");
		checkPoint = findObject.transform.Find("CheckPoint");
		if(checkPoint == null)
			Debug.LogError("Enemy::Awake() - checkPoint is NULL!");

		itemManager = GameObject.Find("ItemManager");
		if(itemManager == null)
			Debug.LogError("Enemy::Awake() - itemManager is NULL!");

		recordManager = GameObject.Find("RecordManager");
		if(recordManager == null)
			Debug.LogError("Enemy::Awake() - recordManager is NULL!");

		soundManager = GameObject.Find("SoundManager");
		if(soundManager == null)
			Debug.LogError("ItemCoin::Awake() - soundManager is NULL!");

		// Knock-away direction is rolled once per enemy: up and toward negative z, against the
		// walk. It is later scaled by outPower.
		outDir.x = Random.Range(-3.0f, 3.0f);
		outDir.y = Random.Range(4.0f, 8.0f);
		outDir.z = Random.Range(-8.0f, -4.0f);
		outPower = Random.Range(80.0f, 100.0f);

		nowTime = 0;
	}

	public virtual void Start()
	{
		if(model == null)
			Debug.LogError("Enemy::Start() model is NULL!");

		AnimationClip[] anims = null;
		anims = new AnimationClip[2];

		anims[0] = Resources.Load("Enemy/mesh/joker/ani_t_joker01@rotationL", typeof(AnimationClip)) as AnimationClip;
		anims[1] = Resources.Load("Enemy/mesh/joker/ani_t_joker01@rotationR", typeof(AnimationClip)) as AnimationClip;

		model.gameObject.animation.AddClip(anims[0], "rotationL");
		model.gameObject.animation.AddClip(anims[1], "rotationR");

		// Thresholds are read once here, so later changes to GameSceneInfo do not affect this
		// enemy.
		CheckCloseCombo();
	}

	public virtual void Update()
	{
		bool update = true;

		// While paused or in the death state, no movement, timers or checkpoint test run.
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE || 
		   (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH)		
			return;

		if(!model.animation.isPlaying)
			model.animation.CrossFade("run");
		
		if(!isOut)
		{
			// update move
			moveTemp = JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * moveSpeed * Time.deltaTime;

			Vector3 pos;

			if(isSideMove == update)
			{
				sideMoveTemp = sideMoveTo - transform.position.x;

				// Slides at sideSpeed until within 0.2 of the target, then snaps onto it and ends
				// the side move. For example, from x 0 toward -2 it moves left until x is about
				// -1.81, then lands on -2.
				if(sideMoveTemp >= 0.2f || sideMoveTemp <= -0.2f)
				{
					if(sideMoveTemp > 0.2f)
					{
						pos = transform.position;
						pos.x = transform.position.x + JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * sideSpeed * Time.deltaTime;
						transform.position = pos;
					}
					else if(sideMoveTemp < -0.2f)
					{
						pos = transform.position;
						pos.x = transform.position.x - JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * sideSpeed * Time.deltaTime;
						transform.position = pos;
					}
				}
				else
				{
					isSideMove = false;
					pos = transform.position;
					pos.x = sideMoveTo;
					transform.position = pos;
				}
			}

			pos = transform.position;
			pos.z = transform.position.z + moveTemp;
			transform.position = pos;

			// Reaching the check point removes the enemy without score or drops.
			if(transform.position.z > checkPoint.position.z)
			{
				Vector3 particlePos = transform.position;
				particlePos.y = 1.0f;
				Instantiate(effectDie, particlePos, Quaternion.identity);
				Destroy(gameObject);
			}
		}
		else
		{
			nowTime += Time.deltaTime;

			// Knock-away ends after outTime (0.7 s by default) with an event count, sound and
			// effect. The item drop at outItemTime (0.5 s) is guarded by isOutItemSpawn so it
			// fires once.
			if(nowTime >= outTime)
			{
				GameObject tempObj = GameObject.FindGameObjectWithTag("GameManager");
				tempObj.SendMessage("AddEventCount", 1);

				PlayDeadSound();
				
				Instantiate(effectDie, transform.position, Quaternion.identity);

				Destroy(gameObject);
			}

			if(nowTime > outItemTime)
			{
				if(!isOutItemSpawn)
				{
					isOutItemSpawn = true;
					SpawnItem();
				}
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// A knocked-away enemy ignores further triggers; its collider is also no longer a trigger.
		if(isOut)
			return;

		bool flag = true;

		GameObject tempObj = null;
		if(other.tag == "Bullet")
		{
			PlayBulletHitSound();

			// During a side move a bullet only plays a sound, so a body that has just split can't
			// be hit again until it settles.
			if(!isSideMove)
			{
				model.animation.CrossFade("hit");
				Instantiate(effectHit, other.transform.position, Quaternion.identity);

				if(cloneCount > 0)
				{
					cloneCount--;

					SetMoveLeft(true);

					// Shrinks before cloning, so the copy made from this object inherits the 0.8
					// scale and the decremented cloneCount. SetMoveRight then sends the two bodies
					// 2 units apart in opposite directions.
					model.transform.localScale = model.transform.localScale * 0.8f;

					tempObj = (GameObject)Instantiate(gameObject, transform.position, Quaternion.identity);
					tempObj.SendMessage("SetMoveRight", true);
					tempObj.SendMessage("SetCloneCount", cloneCount);
				}
				else
				{
					HP = 0;
				}
			}
		}
		else if(other.tag == "FriendBullet")
		{
			PlayBulletHitSound();

			if(!isSideMove)
			{
				model.animation.CrossFade("hit");
				Instantiate(effectHit, other.transform.position, Quaternion.identity);

				if(cloneCount > 0)
				{
					cloneCount--;

					SetMoveLeft(true);
					
					model.transform.localScale = model.transform.localScale * 0.8f;
					
					// This branch clones from the cloneJoker prefab rather than from this object,
					// so the scale comes from that prefab.
					tempObj = (GameObject)Instantiate(cloneJoker, transform.position, Quaternion.identity);
					tempObj.SendMessage("SetMoveRight", true);
					tempObj.SendMessage("SetCloneCount", cloneCount);
				}
				else
				{
					// With no splits left, Normal, Splash and Shockwave kill the enemy, and Slow
					// has no effect. Change scores and removes it at once without effectDie,
					// rolling a drop with shotDamage as a percent chance.
					FriendBullet bul = null;
					bul = (FriendBullet)other.GetComponent(typeof(FriendBullet));

					if(bul != null)
					{
						if(bul.friendBulletType == eFriendBulletType.Normal ||
						   bul.friendBulletType == eFriendBulletType.Splash||
						   bul.friendBulletType == eFriendBulletType.Shockwave)
						{
							HP = 0;
						}
						else if(bul.friendBulletType == eFriendBulletType.Slow)
						{

						}
						else if(bul.friendBulletType == eFriendBulletType.Change)
						{
							GameObject tempObj2 = GameObject.FindGameObjectWithTag("GameManager");
							tempObj2.SendMessage("AddEventCount", 1);

							Instantiate(effectChange, other.transform.position, Quaternion.identity);
							AddGameScore(Point);
							SpawnItemInChange((int)bul.shotDamage);
							PlayDeadSound();
							Destroy(gameObject);
						}
					}
				}
			}
		}
		else if(other.tag == "Friend")
		{
			Instantiate(effectHit, other.transform.position, Quaternion.identity);

			FriendRush fRush = null;
			fRush = (FriendRush)other.GetComponent(typeof(FriendRush));

			if(fRush != null && fRush.rushType == eRushType.Attack)
			{
				// A RushFarmer deals damage through TakeDamage, which can bring HP to zero for the
				// death branch below. Every other rush type knocks the enemy away instead.
				if(fRush.FriendType == eFriendType.RushFarmer)
				{
					TakeDamage(fRush.rushDamage);
				}
				else
				{
					AddGameScore(Point);
					StartCoroutine(OutAwayDefault());
				}

				model.animation.CrossFadeQueued("hit", 0.2f, QueueMode.PlayNow);

				PlayRushHitSound();
			}

			FriendDef fDef = null;
			fDef = (FriendDef)other.GetComponent(typeof(FriendDef));

			if(fDef != null)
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
			p = (Player)other.GetComponent(typeof(Player));

			if(p != null)
			{
				// Contact with a player who is not rushing only plays the attack animation.
				if(p.isRush == flag)
				{
					AddGameScore(Point);
					StartCoroutine(OutAwayDefault());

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
		else if(other.tag == "SlowField")
		{
			if(!isSlow)
			{
				isSlow = true;
				
				// Speed is halved only while above 0.2.
				if(moveSpeed > 0.2f)
					moveSpeed /= 2.0f;
			}
		}

		// This death branch is shared by every path above that leaves HP at or below zero.
		if(HP <= 0 && !isDead)
		{
			isDead = true;
			GameObject tempObj2 = GameObject.FindGameObjectWithTag("GameManager");
			tempObj2.SendMessage("AddEventCount", 1);

			Instantiate(effectDie, other.transform.position, Quaternion.identity);
			AddGameScore(Point);
			SpawnItem();
			
			PlayDeadSound();
			
			Destroy(gameObject);
		}
	}

	public virtual IEnumerator OutAwayDefault()
	{
		isOut = true;

		// Turning off trigger and kinematic lets the physics engine fly the body. For example,
		// outDir (0,6,-6) with outPower 90 gives a force of (0,540,-540).
		this.collider.isTrigger = false;
		this.rigidbody.isKinematic = false;

		this.rigidbody.AddForce(outDir * outPower);
		yield return new WaitForSeconds(0.2f);

		PlayOutSound();
	}

	public virtual IEnumerator OutAway(Vector3 dir)
	{
		// Same as OutAwayDefault, except the caller supplies the full force vector.
		isOut = true;
		
		this.collider.isTrigger = false;
		this.rigidbody.isKinematic = false;
		
		this.rigidbody.AddForce(dir);
		yield return new WaitForSeconds(0.2f);

		PlayOutSound();
	}

	public virtual void OnTriggerExit(Collider other)
	{
		bool flag = true;

		if(other.tag == "SlowField")
		{
			if(isSlow == flag)
			{
				isSlow = false;
				moveSpeed *= 2.0f;
			}
		}	
	}

	public virtual void TakeDamage(int damage)
	{
		// The health gauge stays hidden until the first damage.
		if(!gaugePanel.active)
			gaugePanel.SetActive(true);

		HP -= damage;

		// Fraction of health left, e.g. HP 30 of 50 gives 0.6. The parse round trip only converts
		// the ints to float.
		tempGauge = float.Parse(HP.ToString()) / float.Parse(maxHP.ToString());
		gaugePanel.SendMessage("SetGauge", tempGauge);
	}

	public virtual void AddGameScore(int point)
	{
		PointResult data = new PointResult();
		data.position = transform.position;

		// The 2x threshold is tested first, so it wins wherever both apply. For example, Point 10
		// scores 20, then 15, then 10 as z falls through the bands.
		if(transform.position.z >= closeCombo2)
		{
			Instantiate(bonusEffect2, transform.position, Quaternion.identity);
			data.point = point * 2.0f;
		}
		else if(transform.position.z >= closeCombo15)
		{
			Instantiate(bonusEffect15, transform.position, Quaternion.identity);
			data.point = point * 1.5f;
		}
		else
			data.point = point;

		recordManager.SendMessage("AddScoreEnemy", data);
		recordManager.SendMessage("KillEnemyJoker");
	}

	public virtual void CheckCloseCombo()
	{
		float temp = 0.0f;
		
		closeCombo15 = GameSceneInfo.CloseCombo15;		
		if(GameSceneInfo.SA_IncCloseComboDistance > 0)
		{
			// Raises each threshold by a percentage, e.g. CloseCombo15 10 with
			// SA_IncCloseComboDistance 20 becomes 12.
			temp = closeCombo15 * GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
			closeCombo15 += temp;
		}
		
		closeCombo2 = GameSceneInfo.CloseCombo2;
		if(GameSceneInfo.SA_IncCloseComboDistance > 0)
		{
			temp = closeCombo2 * GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
			closeCombo2 += temp;
		}	
	}	

	public virtual void SpawnItem()
	{
		ItemSpawnInfo itemSpawnInfo = new ItemSpawnInfo();
		itemSpawnInfo.spawnType = itemSpawnType;
		itemSpawnInfo.itemRate = itemRate;
		itemSpawnInfo.coinRate = coinRate;
		itemSpawnInfo.jewelType = GetDropJewelType();
		itemSpawnInfo.position = transform.position;
		// Passes isOut so the item manager can tell knock-away drops from kills.
		itemSpawnInfo.isOut = isOut;
		itemManager.SendMessage("SpawnItemByInfo", itemSpawnInfo);
	}

	public virtual void SpawnItemInChange(int rate)
	{
		// Random.Range on ints excludes 100, so rate 30 passes on 0 through 30, a 31 in 100
		// chance. After that, 70 in 100 drops gold and the rest a jewel by level.
		int temp = Random.Range(0, 100);
		if(temp > rate)
			return;

		GameObject tempObj = null;

		temp = Random.Range(0, 100);
		if(temp < 70)
		{
			tempObj = (GameObject)Instantiate(itemCoinGold, transform.position, Quaternion.identity);
			tempObj.SendMessage("AllowMove", false);
			tempObj.SendMessage("SetJumpPos", new Vector3(0, 0, 0));
		}
		else
		{
			int tempType = GetDropJewelType();
			if(tempType == (int)eDropItemType.JewelRuby)
				tempObj = (GameObject)Instantiate(itemJewelRuby, transform.position, Quaternion.identity);
			else if(tempType == (int)eDropItemType.JewelEmerald)
				tempObj = (GameObject)Instantiate(itemJewelEmerald, transform.position, Quaternion.identity);
			else if(tempType == (int)eDropItemType.JewelSapphire)
				tempObj = (GameObject)Instantiate(itemJewelSapphire, transform.position, Quaternion.identity);
			else if(tempType == (int)eDropItemType.JewelDiamond)
				tempObj = (GameObject)Instantiate(itemJewelDiamond, transform.position, Quaternion.identity);

			tempObj.SendMessage("AllowMove", false);
			tempObj.SendMessage("SetJumpPos", new Vector3(0, 0, 0));
		}
	}

	public virtual int GetDropJewelType()
	{
		// Level 50 or below gives ruby, 51 emerald, 52 sapphire, anything higher diamond.
		if(level <= 50)
			return (int)eDropItemType.JewelRuby;
		else if(level <= 51)
			return (int)eDropItemType.JewelEmerald;
		else if(level <= 52)
			return (int)eDropItemType.JewelSapphire;
		else
			return (int)eDropItemType.JewelDiamond;
	}

	public virtual void PlayBulletHitSound()
	{
		if(soundManager == null)
			return;

		// A value of 0 to 3 minus 1 is clamped to 0 to 2, so index 0 plays half the time and
		// indices 1 and 2 a quarter each. The array needs three clips.
		int r = Random.Range(0, 4) - 1;

		if(r < 0) r = 0;
		if(r > 2) r = 2;

		soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[r]);
	}

	public virtual void PlayDeadSound()
	{
		if(soundManager == null)
			return;

		// Range(0,21) yields 0 to 20: 11 to 20 picks index 0 (10 of 21 rolls) and 0 to 10 picks
		// index 1 (11 of 21). The same split is used by the out and rush sounds.
		int r = Random.Range(0, 21);

		if(r > 10)
			r = 0;
		else
			r = 1;

		soundManager.SendMessage("PlaySoundEffect", deadSounds[r]);
	}

	public virtual void PlayOutSound()
	{
		if(soundManager == null)
			return;

		int r = Random.Range(0, 21);

		if(r > 10)
			r = 0;
		else
			r = 1;

		soundManager.SendMessage("PlaySoundEffect", outSounds[r]);
	}

	public virtual void PlayRushHitSound()
	{
		if(soundManager == null)
			return;

		int r = Random.Range(0, 21);

		if(r > 10)
			r = 0;
		else
			r = 1;

		soundManager.SendMessage("PlaySoundEffect", rushSounds[r]);
	}

	public virtual void SetCloneCount(int count)
	{
		cloneCount = count;
	}
	
	public virtual void SetMoveLeft(bool flag)
	{
		bool update = true;

		if(flag == update)
		{
			// Only steps left while x is above -4, so the target never goes below -6. Otherwise
			// the side move is cancelled.
			if(transform.position.x > -4.0f)
			{
				isSideMove = true;
				sideMoveTo = transform.position.x - 2.0f;
				model.animation.CrossFade("rotationR");
			}
			else
				isSideMove = false;
		}
		else
			isSideMove = false;
	}
	
	public virtual void SetMoveRight(bool flag)
	{
		bool update = true;

		if(flag == update)
		{
			// Mirror of SetMoveLeft: only steps right while x is below 4, so the target never goes
			// above 6.
			if(transform.position.x < 4.0f)
			{
				isSideMove = true;
				sideMoveTo = transform.position.x + 2.0f;
				model.animation.CrossFade("rotationL");
			}
			else
				isSideMove = false;
		}
		else
			isSideMove = false;
	}
	
	public virtual void SetScale(float scale)
	{
		// Multiplies rather than sets, so repeated calls compound.
		model.localScale = model.localScale * scale;
	}
}
