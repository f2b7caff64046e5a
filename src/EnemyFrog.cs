/*
 * Drives one frog enemy. Each frame it advances along +z at the scene play speed while drifting
 * sideways, and it is removed without scoring once it passes the EnemyManager's CheckPoint.
 * Trigger contacts either subtract HP, which leads to the shared death path (score, item drop,
 * sound, destroy), or knock it away with a physics force. Awake must find the EnemyManager,
 * ItemManager, RecordManager and SoundManager objects by name, because scoring, drops and sounds
 * are all sent to them through SendMessage. Start sets HP and the close-combo distances that
 * AddGameScore later compares against.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EnemyFrog : MonoBehaviour
{
	public int type;
	public int level;
	public int HP;
	public int maxHP;
	public int Point;
	public GameObject model;
	public Transform checkPoint;
	/// <summary>
	/// Scales forward speed; slow bullets and slow fields halve it, and leaving a slow field
	/// doubles it again.
	/// </summary>
	public float moveSpeedMulti;
	/// <summary>
	/// Set once the frog is knocked away; OnTriggerEnter then ignores every later trigger.
	/// </summary>
	public bool isOut;
	/// <summary>
	/// Stops the death path running twice when several triggers drop HP to zero before the deferred
	/// Destroy takes effect.
	/// </summary>
	private bool isDead;
	public float outTime;
	public Vector3 outDir;
	public float outPower;
	public float outItemTime;
	public bool isOutItemSpawn;
	/// <summary>
	/// isSlow tracks being inside a SlowField and is cleared on exit; isSlowHit only guards the
	/// one-time slow-bullet visual, and nothing here resets it.
	/// </summary>
	public bool isSlow;
	public bool isSlowHit;
	public bool isLeft;
	public float sideSpeed;
	public float tempGauge;
	public GameObject gaugePanel;
	public Transform effectHit;
	public Transform effectDie;
	public GameObject effectSlow;
	public GameObject effectChange;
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
	public GameObject recordManager;
	/// <summary>
	/// Z thresholds for the 1.5x and 2x score bonuses, filled by CheckCloseCombo.
	/// </summary>
	public float closeCombo15;
	public float closeCombo2;
	public GameObject bonusEffect15;
	public GameObject bonusEffect2;
	public GameObject soundManager;
	public AudioClip[] bulletHitSounds;
	public AudioClip[] deadSounds;
	public AudioClip[] outSounds;
	public AudioClip[] rushSounds;
	/// <summary>
	/// These defaults apply only until Unity assigns serialized values, so values set in the
	/// Inspector replace them.
	/// </summary>
	public EnemyFrog()
	{
		this.moveSpeedMulti = 1f;
		this.outTime = 0.700000f;
		this.outItemTime = 0.500000f;
		this.sideSpeed = 1.500000f;
	}
	public virtual void Awake()
	{
		GameObject gameObject = GameObject.Find("EnemyManager");
		this.checkPoint = gameObject.transform.Find("CheckPoint");
		if (this.checkPoint == null)
		{
			Debug.LogError("EnemyFrog::Awake() - checkPoint is NULL!");
		}
		this.itemManager = GameObject.Find("ItemManager");
		if (this.itemManager == null)
		{
			Debug.LogError("Enemy::Awake() - itemManager is NULL!");
		}
		this.recordManager = GameObject.Find("RecordManager");
		if (this.recordManager == null)
		{
			Debug.LogError("Enemy::Awake() - recordManager is NULL!");
		}
		this.soundManager = GameObject.Find("SoundManager");
		if (this.soundManager == null)
		{
			Debug.LogError("EnemyFrog::Awake() - soundManager is NULL!");
		}
		// Knockback direction: x in -3..3, upward 4..8, and z in -8..-4, which pushes against the
		// +z direction of travel; the force is scaled by outPower of 100..200.
		this.outDir.x = Random.Range(-3f, 3f);
		this.outDir.y = Random.Range(4f, 8f);
		this.outDir.z = Random.Range(-8f, -4f);
		this.outPower = Random.Range(100f, 200f);
	}
	public virtual void Start()
	{
		if (this.model == null)
		{
			Debug.LogError("EnemyFrog::Start - model is null");
		}
		this.model.animation.CrossFade("run");
		// Full HP equals four bullet hits, so each TakeDamage with BulletDamage lowers the gauge
		// by 0.25.
		this.HP = GameSceneInfo.BulletDamage * 4;
		if (MyInfo.gUserInfo.mTutorial)
		{
			this.HP = 10;
		}
		this.maxHP = this.HP;
		// Random.Range(0, 20) returns 0..19, so only 11..19 give a left drift: a 9 in 20 chance.
		if (Random.Range(0, 20) > 10)
		{
			this.isLeft = true;
		}
		else
		{
			this.isLeft = false;
		}
		this.CheckCloseCombo();
	}
	public virtual void Update()
	{
		// Pause and death are bit flags in GameSceneType; if either is set, all movement freezes.
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE || (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH)
		{
			return;
		}
		// A finished hit or attack clip brings the frog back to run and picks a new drift
		// direction. Beyond ±4.5 on x it is forced back toward the centre; for example, x = 5 sets
		// isLeft false, which moves toward negative x.
		if (!this.model.animation.isPlaying)
		{
			this.model.animation.CrossFade("run");
			if (this.transform.position.x > 4.500000f)
			{
				this.isLeft = false;
			}
			else
			{
				if (this.transform.position.x < -4.500000f)
				{
					this.isLeft = true;
				}
				else
				{
					if (Random.Range(0, 20) > 10)
					{
						this.isLeft = true;
					}
					else
					{
						this.isLeft = false;
					}
				}
			}
		}
		// isLeft moves toward positive x at sideSpeed units per second.
		if (this.isLeft)
		{
			float num2 = this.transform.position.x + this.sideSpeed * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.x = num2;
			this.transform.position = position;
		}
		else
		{
			float num5 = this.transform.position.x - this.sideSpeed * Time.deltaTime;
			Vector3 position2 = this.transform.position;
			position2.x = num5;
			this.transform.position = position2;
		}
		// PlaySpeed is stored encrypted and has to be decoded each frame; at a multiplier of 0.5
		// the frog advances half as fast.
		float num7 = JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * this.moveSpeedMulti * Time.deltaTime;
		float num8 = this.transform.position.z + num7;
		Vector3 position3 = this.transform.position;
		position3.z = num8;
		this.transform.position = position3;
		// Reaching the checkpoint removes the frog with a death effect lifted to y = 1, but it
		// gives no score and no item.
		if (this.transform.position.z > this.checkPoint.position.z)
		{
			Vector3 position4 = this.transform.position;
			position4.y = 1f;
			Object.Instantiate(this.effectDie, position4, Quaternion.identity);
			Object.Destroy(this.gameObject);
		}
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		if(isOut)
			return;

		if (other.tag == "Bullet")
		{
			Object.Instantiate(this.effectHit, other.transform.position, Quaternion.identity);
			this.PlayBulletHitSound();
			this.TakeDamage(GameSceneInfo.BulletDamage);
		}
		else
		{
			if (other.tag == "FriendBullet")
			{
				// Friend bullets play the hit clip. Normal, Splash and Shockwave all subtract
				// shotDamage, with the float result truncated to int.
				this.model.animation.CrossFadeQueued("hit", 0.200000f, QueueMode.PlayNow);
				Object.Instantiate(this.effectHit, other.transform.position, Quaternion.identity);
				FriendBullet friendBullet = other.GetComponent<FriendBullet>();
				if (friendBullet != null)
				{
					if (friendBullet.friendBulletType == eFriendBulletType.Normal)
					{
						this.HP = (int)(this.HP - friendBullet.shotDamage);
					}
					else
					{
						if (friendBullet.friendBulletType == eFriendBulletType.Slow)
						{
							// Each slow hit halves the multiplier while it is above 0.2: 1 → 0.5 →
							// 0.25 → 0.125, after which it stays put.
							if (this.moveSpeedMulti != 0 && this.moveSpeedMulti > 0.200000f)
							{
								this.moveSpeedMulti = this.moveSpeedMulti / 2f;
							}
							if (!this.isSlowHit)
							{
								this.isSlowHit = true;
								// Slows the run clip and parents the slow effect to the frog so
								// that it follows the frog.
								this.model.animation["run"].speed = 0.400000f;
								this.model.animation.CrossFade("run", 0.200000f);
								Vector3 vector = this.transform.position;
								GameObject gameObject = (GameObject)Object.Instantiate(this.effectSlow, vector, Quaternion.identity);
								gameObject.transform.parent = this.transform;
							}
						}
						else
						{
							if (friendBullet.friendBulletType == eFriendBulletType.Splash)
							{
								this.HP = (int)(this.HP - friendBullet.shotDamage);
							}
							else
							{
								if (friendBullet.friendBulletType == eFriendBulletType.Shockwave)
								{
									this.HP = (int)(this.HP - friendBullet.shotDamage);
								}
								else
								{
									if (friendBullet.friendBulletType == eFriendBulletType.Change)
									{
										// A Change bullet turns the frog into a possible item
										// drop. It scores, counts an event and destroys the frog
										// straight away, and shotDamage is used as the drop
										// chance.
										GameObject gameObject2 = GameObject.FindGameObjectWithTag("GameManager");
										gameObject2.SendMessage("AddEventCount", 1);
										Object.Instantiate(this.effectChange, other.transform.position, Quaternion.identity);
										this.AddGameScore(this.Point);
										this.SpawnItemInChange((int)friendBullet.shotDamage);
										this.PlayDeadSound();
										Object.Destroy(this.gameObject);
									}
								}
							}
						}
					}
				}
			}
			else
			{
				if (other.tag == "Friend")
				{
					Object.Instantiate(this.effectHit, other.transform.position, Quaternion.identity);
					FriendRush friendRush = other.GetComponent<FriendRush>();
					// Only Attack-type rushes act. A RushFarmer deals rushDamage, and any other
					// attacking friend knocks the frog out with full score.
					if (friendRush != null && friendRush.rushType == eRushType.Attack)
					{
						if (friendRush.FriendType == eFriendType.RushFarmer)
						{
							this.HP -= friendRush.rushDamage;
						}
						else
						{
							this.AddGameScore(this.Point);
							this.StartCoroutine(this.OutAwayDefault());
						}
						this.model.animation.CrossFadeQueued("hit", 0.200000f, QueueMode.PlayNow);
						this.PlayRushHitSound();
					}
					// Checked on its own, so a collider with both FriendRush and FriendDef runs
					// both branches.
					FriendDef friendDef = other.GetComponent<FriendDef>();
					if (friendDef != null)
					{
						this.AddGameScore(this.Point);
						this.StartCoroutine(this.OutAwayDefault());
					}
				}
				else
				{
					if (other.tag != "Obstacle")
					{
						if (other.tag == "Player")
						{
							Player player = other.GetComponent<Player>();
							if (player != null)
							{
								// A rushing player knocks the frog out; otherwise the frog only
								// plays its attack clip.
								if (player.isRush)
								{
									this.AddGameScore(this.Point);
									this.StartCoroutine(this.OutAwayDefault());
									this.PlayRushHitSound();
								}
								else
								{
									this.model.animation.CrossFadeQueued("attack", 0.200000f, QueueMode.PlayNow);
								}
							}
						}
						else
						{
							if (other.tag == "Boom")
							{
								this.AddGameScore(this.Point);
								this.StartCoroutine(this.OutAwayDefault());
							}
							else
							{
								if (other.tag == "SlowField" && !this.isSlow)
								{
									this.isSlow = true;
									// Same 0.2 floor as the slow bullet; OnTriggerExit undoes this
									// halving.
									if (this.moveSpeedMulti > 0.200000f)
									{
										this.moveSpeedMulti = this.moveSpeedMulti / 2f;
									}
								}
							}
						}
					}
				}
			}
		}
		// Shared death check after every branch. HP can reach zero from bullets, friend bullets or
		// a RushFarmer rush.
		if (this.HP <= 0 && !isDead)
		{
			isDead = true;
			GameObject gameObject3 = GameObject.FindGameObjectWithTag("GameManager");
			gameObject3.SendMessage("AddEventCount", 1);
			Object.Instantiate(this.effectDie, other.transform.position, Quaternion.identity);
			this.AddGameScore(this.Point);
			this.SpawnItem();
			this.PlayDeadSound();
			Object.Destroy(this.gameObject);
		}
	}
	public virtual void TakeDamage(int damage)
	{
		// Shows the HP gauge on the first hit. The ratio then falls, for example, 0.75 → 0.5 →
		// 0.25 → 0 with full HP of four bullets.
		if (!this.gaugePanel.active)
		{
			this.gaugePanel.SetActive(true);
		}
		this.HP -= damage;
		this.tempGauge = (float)this.HP / (float)this.maxHP;
		this.gaugePanel.SendMessage("SetGauge", this.tempGauge);
	}
	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "SlowField" && this.isSlow)
		{
			this.isSlow = false;
			this.moveSpeedMulti = this.moveSpeedMulti * 2f;
		}
	}
	public virtual void AddGameScore(int point)
	{
		PointResult pointResult = new PointResult();
		pointResult.position = this.transform.position;
		// The 2x threshold is checked first. With Point 10, z ≥ closeCombo2 scores 20, z ≥
		// closeCombo15 scores 15, and anything else scores 10.
		if (this.transform.position.z >= this.closeCombo2)
		{
			Object.Instantiate(this.bonusEffect2, this.transform.position, Quaternion.identity);
			pointResult.point = (float)point * 2f;
		}
		else
		{
			if (this.transform.position.z >= this.closeCombo15)
			{
				Object.Instantiate(this.bonusEffect15, this.transform.position, Quaternion.identity);
				pointResult.point = (float)point * 1.500000f;
			}
			else
			{
				pointResult.point = (float)point;
			}
		}
		this.recordManager.SendMessage("AddScoreEnemy", pointResult);
		// Every call counts a kill as well as adding score, including knockouts.
		this.recordManager.SendMessage("KillEnemyFrog");
	}
	public virtual void CheckCloseCombo()
	{
		// Raises each threshold by SA_IncCloseComboDistance percent: CloseCombo15 = 10 with 20
		// gives 10 + 10 × 20 × 0.01 = 12.
		float num = default(float);
		this.closeCombo15 = GameSceneInfo.CloseCombo15;
		if (GameSceneInfo.SA_IncCloseComboDistance > 0)
		{
			num = this.closeCombo15 * (float)GameSceneInfo.SA_IncCloseComboDistance * 0.010000f;
			this.closeCombo15 += num;
		}
		this.closeCombo2 = GameSceneInfo.CloseCombo2;
		if (GameSceneInfo.SA_IncCloseComboDistance > 0)
		{
			num = this.closeCombo2 * (float)GameSceneInfo.SA_IncCloseComboDistance * 0.010000f;
			this.closeCombo2 += num;
		}
	}
	public virtual IEnumerator OutAwayDefault()
	{
		this.isOut = true;
		// Turns the trigger into a solid, non-kinematic body so the force actually throws the
		// frog; the sound follows 0.2 s later.
		this.collider.isTrigger = false;
		this.rigidbody.isKinematic = false;
		this.rigidbody.AddForce(this.outDir * this.outPower);
		yield return new WaitForSeconds(0.200000f);
		this.PlayOutSound();
	}
	/// <summary>
	/// Same as OutAwayDefault, but the caller supplies the full force vector instead of outDir ×
	/// outPower.
	/// </summary>
	public virtual IEnumerator OutAway(Vector3 dir)
	{
		this.isOut = true;
		this.collider.isTrigger = false;
		this.rigidbody.isKinematic = false;
		this.rigidbody.AddForce(dir);
		yield return new WaitForSeconds(0.200000f);
		this.PlayOutSound();
	}
	/// <summary>
	/// Passes the drop settings and whether the frog was knocked out to the ItemManager, which
	/// chooses the item.
	/// </summary>
	public virtual void SpawnItem()
	{
		ItemSpawnInfo itemSpawnInfo = new ItemSpawnInfo();
		itemSpawnInfo.spawnType = this.itemSpawnType;
		itemSpawnInfo.itemRate = this.itemRate;
		itemSpawnInfo.coinRate = this.coinRate;
		itemSpawnInfo.jewelType = this.GetDropJewelType();
		itemSpawnInfo.position = this.transform.position;
		itemSpawnInfo.isOut = this.isOut;
		this.itemManager.SendMessage("SpawnItemByInfo", itemSpawnInfo);
	}
	public virtual void SpawnItemInChange(int rate)
	{
		// rate is a percentage. The frog drops only when a 0..99 roll is ≤ rate, so rate 30 gives
		// 31 in 100.
		int num = Random.Range(0, 100);
		if (num > rate)
		{
			return;
		}
		GameObject gameObject = null;
		num = Random.Range(0, 100);
		// A second roll: 0..69 (70%) drops a gold coin, and the rest drops a jewel chosen by
		// level.
		if (num < 70)
		{
			gameObject = (GameObject)Object.Instantiate(this.itemCoinGold, this.transform.position, Quaternion.identity);
			gameObject.SendMessage("AllowMove", false);
			gameObject.SendMessage("SetJumpPos", new Vector3(0, 0, 0));
		}
		else
		{
			int num2 = this.GetDropJewelType();
			// GetDropJewelType returns only 4 to 7, which map to ruby, emerald, sapphire and
			// diamond.
			if (num2 == 4)
			{
				gameObject = (GameObject)Object.Instantiate(this.itemJewelRuby, this.transform.position, Quaternion.identity);
			}
			else
			{
				if (num2 == 5)
				{
					gameObject = (GameObject)Object.Instantiate(this.itemJewelEmerald, this.transform.position, Quaternion.identity);
				}
				else
				{
					if (num2 == 6)
					{
						gameObject = (GameObject)Object.Instantiate(this.itemJewelSapphire, this.transform.position, Quaternion.identity);
					}
					else
					{
						if (num2 == 7)
						{
							gameObject = (GameObject)Object.Instantiate(this.itemJewelDiamond, this.transform.position, Quaternion.identity);
						}
					}
				}
			}
			// Spawned items are told not to move and are given a zero jump position.
			gameObject.SendMessage("AllowMove", false);
			gameObject.SendMessage("SetJumpPos", new Vector3(0, 0, 0));
		}
	}
	public virtual int GetDropJewelType()
	{
		// Level ≤ 40 gives 4, level 41 gives 5, level 42 gives 6, and level 43 or more gives 7.
		int num = 4;
		if (this.level > 40)
		{
			num = ((this.level <= 40 + 1) ? 5 : ((this.level <= 40 + 2) ? 6 : 7));
		}
		return num;
	}
	public virtual void PlayBulletHitSound()
	{
		if (this.soundManager == null)
		{
			return;
		}
		// The roll 0..3 minus 1 is clamped at 0, so sound 0 plays half the time and sounds 1 and 2
		// a quarter each.
		int num = Random.Range(0, 4) - 1;
		if (num < 0)
		{
			num = 0;
		}
		if (num > 2)
		{
			num = 2;
		}
		this.soundManager.SendMessage("PlaySoundEffect", this.bulletHitSounds[num]);
	}
	public virtual void PlayDeadSound()
	{
		if (this.soundManager == null)
		{
			return;
		}
		// A roll of 0..20: 11..20 (10 values) picks sound 0, and 0..10 (11 values) picks sound 1.
		int num = Random.Range(0, 21);
		if (num > 10)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		this.soundManager.SendMessage("PlaySoundEffect", this.deadSounds[num]);
	}
	public virtual void PlayOutSound()
	{
		if (this.soundManager == null)
		{
			return;
		}
		// Same 10-to-11 split between the two out sounds as in PlayDeadSound.
		int num = Random.Range(0, 21);
		if (num > 10)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		this.soundManager.SendMessage("PlaySoundEffect", this.outSounds[num]);
	}
	public virtual void PlayRushHitSound()
	{
		if (this.soundManager == null)
		{
			return;
		}
		// Same split between the two rush sounds; these play on rush knockouts and attacking
		// FriendRush hits.
		int num = Random.Range(0, 21);
		if (num > 10)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		this.soundManager.SendMessage("PlaySoundEffect", this.rushSounds[num]);
	}
}
