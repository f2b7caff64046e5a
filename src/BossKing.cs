/*
 * Drives one boss enemy from its approach to its defeat or timeout. Awake finds the scene managers
 * and loads HP, score and speeds from the level tables. Each frame, UpdateKing first advances the
 * boss to the boss point. It then loops through a four-state attack: aim, line up, rush at the
 * player, and return. Bullet triggers lower HP and update the gauge. Reaching zero HP, or an
 * EventFinished call before death, plays a final clip, after which UpdateKing reports to the
 * managers and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;


[System.Serializable]
public class BossKing : MonoBehaviour {
	public eBossType bossType;
	public int HP;
	public int MaxHP;
	public int Point;
	public int Level;
	public GameObject gameManager;
	public GameObject eventManager;
	public GameObject model;
	public Transform bossPoint;
	public bool isAction;
	public bool isDead;
	public bool isUndead;
	public float nowTime;
	public bool eventFinish;
	public float tempGage;
	public GameObject gaugePanel;
	public GameObject coinGold;
	public GameObject coinSilver;
	public GameObject coinBronze;
	public float moveSpeed;
	public float rushSpeed;
	public float rushTrackSpeed;
	public float returnSpeed;
	public GameObject player;
	public GameObject recordManager;
	/// <summary>
	/// Attack phase: 0 picks a target x, 1 lines up and winds up, 2 rushes toward the player, 3
	/// walks back to the boss point.
	/// </summary>
	public int kingState;
	public float dist;
	public float targetX;
	public bool subFlag;
	public GameObject appearEffect;
	public Transform effectHit;
	public Transform effectDie;
	public GameObject soundManager;
	public AudioClip appearSound;
	public AudioClip hitSound;
	/// <summary>
	/// Minimum seconds between hit sounds. nowHitSoundTime starts above it, so the first hit always
	/// plays.
	/// </summary>
	public float hitSoundTime = 0.7f;
	public float nowHitSoundTime = 1f;

	public virtual void Awake() {
		if (model == null) {
			Debug.LogError("BossKing::Awake - model is null.");
		}
		gameManager = GameObject.Find("GameManager");
		if (gameManager == null) {
			Debug.LogError("Boss::Awake - gameManager is null.");
		}
		eventManager = GameObject.Find("EventManager");
		if (eventManager == null) {
			Debug.LogError("Boss::Awake - eventManager is null.");
		}
		bossPoint = eventManager.transform.Find("bossPoint");
		if (bossPoint == null) {
			Debug.LogError("Boss::Awake() - bossPoint is NULL!");
		}
		player = GameObject.FindGameObjectWithTag("Player");
		if (player == null) {
			Debug.LogError("BossKing::Awake() - player is null.");
		}
		recordManager = GameObject.Find("RecordManager");
		if (recordManager == null) {
			Debug.LogError("BossKing::Awake() - recordManger is null.");
		}
		soundManager = GameObject.Find("SoundManager");
		if (soundManager == null) {
			Debug.LogError("BossKing::Awake() - soundManager is NULL!");
		}
		// Called here rather than in Start so that HP and MaxHP already hold table values when
		// Start resets the gauge.
		SetScriptData();
	}

	public virtual void Start() {
		nowTime = 0;
		eventFinish = false;
		isDead = false;
		isUndead = false;
		model.animation.CrossFade("run00", 0.1f);
		// Resets the gauge display to the starting value, then sets it full, since HP equals MaxHP
		// at this point.
		gaugePanel.SendMessage("SetGaugeNow", 0f);
		gaugePanel.SendMessage("SetGauge", 1f);
		kingState = 0;
		subFlag = false;
		soundManager.SendMessage("PlaySoundEffect", appearSound);
	}

	public virtual void Update() {
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE) {
			return;
		}
		// While the death flag is set, the boss freezes except during a rush or return, which are
		// allowed to finish.
		if (((GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH) && kingState != 2 && kingState != 3) {
			return;
		}
		UpdateKing();
	}

	/// <summary>
	/// Unity runs this as a coroutine, so the two-second wait below does not block the frame.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other) {
		if (other.tag == "Bullet" && isAction && !isDead && !isUndead) {
			// The hit animation would cut off the charge wind-up, so it is skipped only while
			// action00 plays in state 1.
			if (!model.animation.IsPlaying("action00") || kingState != 1) {
				model.animation.CrossFade("hit", 0.1f);
			}
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			// Example: HP 150, MaxHP 200 and a bullet damage of 30 leave HP at 120. The float
			// division gives a gauge of 0.6.
			HP = HP - GameSceneInfo.BulletDamage;
			tempGage = UnityBuiltins.parseFloat(HP) / UnityBuiltins.parseFloat(MaxHP);
			gaugePanel.SendMessage("SetGauge", tempGage);
			// Plays the sound only when more than hitSoundTime has passed since the last one. The
			// timer advances only inside UpdateKing's action branch.
			if (!(nowHitSoundTime <= hitSoundTime)) {
				nowHitSoundTime = 0;
				soundManager.SendMessage("PlaySoundEffect", hitSound);
			}
		}
		// Checked for any collider, not only bullets. The death effect spawns on each trigger
		// while HP is at or below zero, but isDead makes the scoring and messages run once.
		if (HP <= 0) {
			Instantiate(effectDie, other.transform.position, Quaternion.identity);
			if (!isDead) {
				isDead = true;
				nowTime = 0;
				model.animation.CrossFade("dead");
				gaugePanel.SetActive(false);
				AddGameScore(Point);
				gameManager.SendMessage("EventMsgSuccess");
				eventManager.SendMessage("SendEventResult", true);
				recordManager.SendMessage("BossSuccessKing");
				// Gives the dead clip time to play before asking the game manager to open its
				// panel. The receiver is optional.
				yield return new WaitForSeconds(2f);
				gameManager.SendMessage("OpenPresentPanelWhileBoos", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void AddGameScore(int point) {
		recordManager.SendMessage("AddScoreBoss", point);
	}

	public virtual void SetScriptData() {
		// An index past the table or a null entry leaves every stat at its serialized value.
		if (GameSceneInfo.BossNowIndex >= GameSceneInfo.BossInfoTable.Length || RuntimeServices.EqualityOperator(GameSceneInfo.BossInfoTable[GameSceneInfo.BossNowIndex], null)) {
			Debug.LogError("BossQueen::SetScriptData - NowBossIndex is error.");
		}
		else {
			Level = GameSceneInfo.BossInfoTable[GameSceneInfo.BossNowIndex].level;
			int length = GameSceneInfo.BossLevelInfoTable.Length;
			int findIndex = -1;
			// Takes the first entry whose type is 2 and whose level matches. Later duplicates are
			// ignored.
			for (int i = 0; i < length; i++) {
				if (GameSceneInfo.BossLevelInfoTable[i].type == 2 && GameSceneInfo.BossLevelInfoTable[i].level == Level) {
					findIndex = i;
					break;
				}
			}
			if (findIndex < 0) {
				Debug.LogError("BossQueen::SetScriptData - level index range is error.");
			}
			else if (RuntimeServices.EqualityOperator(GameSceneInfo.BossLevelInfoTable[findIndex], null)) {
				Debug.LogError("BossQueen::SetScriptData - GameSceneInfo.BossLevelInfoTable[findIndex] is null.");
			}
			else {
				var paramTable = GameSceneInfo.BossLevelInfoTable[findIndex].paramTable;
				// Each key is optional, and a missing one keeps the inspector value. For example,
				// without "hp", HP keeps whatever was serialized.
				if (paramTable.ContainsKey("hp")) {
					MaxHP = RuntimeServices.UnboxInt32(paramTable["hp"]);
					HP = MaxHP;
				}
				if (paramTable.ContainsKey("point")) {
					Point = RuntimeServices.UnboxInt32(paramTable["point"]);
				}
				if (paramTable.ContainsKey("move_speed")) {
					moveSpeed = RuntimeServices.UnboxSingle(paramTable["move_speed"]);
				}
				if (paramTable.ContainsKey("rush_speed")) {
					rushSpeed = RuntimeServices.UnboxSingle(paramTable["rush_speed"]);
				}
				if (paramTable.ContainsKey("rush_track_speed")) {
					rushTrackSpeed = RuntimeServices.UnboxSingle(paramTable["rush_track_speed"]);
				}
				if (paramTable.ContainsKey("return_speed")) {
					returnSpeed = RuntimeServices.UnboxSingle(paramTable["return_speed"]);
				}
			}
		}
	}

	public virtual void UpdateKing() {
		// Approach phase: the boss steps forward in z by the decrypted per-frame distance until it
		// reaches bossPoint. It then idles, spawns the appear effect and becomes hittable.
		if (!isAction) {
			if (!(transform.position.z >= bossPoint.position.z)) {
				{
					Vector3 position = transform.position;
					position.z = transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
					transform.position = position;
				}
				if (!(transform.position.z < bossPoint.position.z)) {
					isAction = true;
					model.animation.CrossFade("idle");
					Instantiate(appearEffect, transform.position, Quaternion.identity);
					if (GameSceneInfo.UseVibrate) {
						Handheld.Vibrate();
					}
				}
			}
		}
		else {
			if (isDead) {
				// Cleanup waits for the dead clip to stop; eventFinish makes the coins, effect
				// and destroy happen once.
				if (!model.animation.IsPlaying("dead") && !eventFinish) {
					eventManager.SendMessage("PreFinishEvent");
					eventManager.SendMessage("SpawnEffect", transform.position);
					eventFinish = true;
					SpawnCoinAfterDead();
					Destroy(gameObject);
				}
			}
			else if (isUndead) {
				if (!model.animation.IsPlaying("undead") && !eventFinish) {
					gameManager.SendMessage("EventMsgFail");
					eventManager.SendMessage("SpawnEffect", transform.position);
					recordManager.SendMessage("BossFailKing");
					eventFinish = true;
					Destroy(gameObject);
				}
			}
			else {
				// Aim: clears the y rotation left by the return turn, then locks in the player's
				// current x as the line-up target.
				if (kingState == 0) {
					{
						Quaternion rotation = transform.localRotation;
						rotation.y = 0;
						transform.localRotation = rotation;
					}
					if (player == null) {
						player = GameObject.FindGameObjectWithTag("Player");
					}
					targetX = player.transform.position.x;
					kingState = 1;
				}
				else if (kingState == 1) {
					if (subFlag) {
						// subFlag means the wind-up has started. The rush begins only after
						// action00 stops playing.
						if (!model.animation.IsPlaying("action00")) {
							kingState = 2;
							subFlag = false;
						}
					}
					else {
						// Example: targetX 2 and x 1 give dist 1, so the boss steps right by
						// moveSpeed times deltaTime. It starts the wind-up once it is within 0.3
						// on either side.
						dist = targetX - transform.position.x;
						if (!(dist <= 0.3f)) {
							Vector3 position = transform.position;
							position.x = transform.position.x + moveSpeed * Time.deltaTime;
							transform.position = position;
						}
						else if (!(dist >= -0.3f)) {
							Vector3 position = transform.position;
							position.x = transform.position.x - moveSpeed * Time.deltaTime;
							transform.position = position;
						}
						else if (!(dist >= 0.3f) && !(dist <= -0.3f)) {
							model.animation.CrossFade("action00");
							subFlag = true;
						}
						// Also starts the wind-up early if the player is already within 0.3 of the
						// boss, even when the saved target is farther away.
						if (kingState == 1) {
							dist = player.transform.position.x - transform.position.x;
							if (!(dist >= 0.3f) && !(dist <= -0.3f)) {
								model.animation.CrossFade("action00");
								subFlag = true;
							}
						}
					}
				}
				else if (kingState == 2) {
					// Plays run at double speed for the rush once the wind-up animation has ended.
					if (!model.animation.isPlaying) {
						model.animation["run00"].speed = 2f;
						model.animation.CrossFade("run00");
					}
					// Follows the player's current x at rushTrackSpeed while charging forward in z
					// at rushSpeed.
					if (!(player.transform.position.x <= transform.position.x)) {
						Vector3 position = transform.position;
						position.x = transform.position.x + rushTrackSpeed * Time.deltaTime;
						transform.position = position;
					}
					else if (!(player.transform.position.x >= transform.position.x)) {
						Vector3 position = transform.position;
						position.x = transform.position.x - rushTrackSpeed * Time.deltaTime;
						transform.position = position;
					}
					{
						Vector3 position = transform.position;
						position.z = transform.position.z + rushSpeed * Time.deltaTime;
						transform.position = position;
					}
					// Once the boss reaches or passes the player in z, it turns around and
					// restores normal run speed for the return.
					if (!(player.transform.position.z > transform.position.z)) {
						kingState = 3;
						{
							Quaternion rotation = transform.localRotation;
							rotation.y = 180f;
							transform.localRotation = rotation;
						}
						model.animation["run00"].speed = 1f;
						model.animation.CrossFade("run00");
					}
				}
				else if (kingState == 3) {
					if (!model.animation.isPlaying) {
						model.animation.CrossFade("run00");
					}
					{
						Vector3 position = transform.position;
						position.z = transform.position.z - returnSpeed * Time.deltaTime;
						transform.position = position;
					}
					// Back at or behind the boss point, the cycle restarts at state 0 with a fresh
					// aim.
					if (bossPoint.position.z >= transform.position.z) {
						kingState = 0;
						model.animation.CrossFade("idle");
					}
				}
			}
			// Both timers advance only after the approach has finished, including during the dead
			// and undead clips.
			nowTime += Time.deltaTime;
			nowHitSoundTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Ends the encounter as a failure if the boss is still alive. UpdateKing then waits for the
	/// undead clip to stop before reporting the failure and destroying the object.
	/// </summary>
	public virtual void EventFinished() {
		if (!isDead) {
			isUndead = true;
			model.animation.CrossFade("undead");
		}
	}

	public virtual void SpawnCoinAfterDead() {
		// The integer Random.Range excludes its upper bound. This call gives 8 or 9 gold coins,
		// and the calls below give 10 to 14 silver and 10 to 14 bronze.
		int count = UnityEngine.Random.Range(8, 10);
		SpawnCoin(coinGold, count);
		count = UnityEngine.Random.Range(10, 15);
		SpawnCoin(coinSilver, count);
		count = UnityEngine.Random.Range(10, 15);
		SpawnCoin(coinBronze, count);
	}

	public virtual void SpawnCoin(GameObject coinObj, int count) {
		Vector3 _bounds = default(Vector3);
		GameObject coinObject = null;
		float plSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		for (int i = 0; i < count; i++) {
			_bounds.x = UnityEngine.Random.Range(0f, 10f);
			// The z bound is scaled by the decrypted play speed. Example: a speed of 5 gives a z
			// between -19 and -9, while x falls between 0 and 10.
			_bounds.z = plSpeed * -1.8f - UnityEngine.Random.Range(0f, 10f);
			coinObject = (GameObject)Instantiate(coinObj, transform.position, Quaternion.identity);
			// Every coin starts at the boss position, and SetBound receives its randomized spread.
			coinObject.SendMessage("SetBound", _bounds);
		}
	}

	public virtual void Main() {
	}
}
