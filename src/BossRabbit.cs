/*
 * A boss enemy that advances along z until it reaches a marker, then strafes sideways and summons
 * waves of eggs in a row in front of it. Bullet hits lower HP and update a gauge; at zero HP it
 * reports success and score, drops coins once its dead animation ends, and destroys itself. If
 * EventFinished arrives while it is alive, it turns undead and after undeadTime reports failure
 * and destroys itself. Awake loads its stats from the global level tables through SetScriptData,
 * and Update does nothing while the scene's pause or death flag is set.
 */
using System;

using UnityEngine;

using System.Collections;

using System.Collections.Generic;


[System.Serializable]

public class BossRabbit : MonoBehaviour {


	public eBossType bossType;

	public int HP;

	public int MaxHP;

	public int Point;

	public int Level;

	

	public GameObject gameManager;

	public GameObject eventManager;

	public GameObject model;

	public Transform  bossPoint;


	public bool isAction;

	public bool isDead;

	public bool isUndead;

	public float nowTime;

	public float nowUndeadTime;

	/// <summary>
	/// Seconds the undead state lasts before failure is reported.
	/// </summary>
	public float undeadTime = 1.9f;

	public bool eventFinish;

	public float tempGage;

	public GameObject gaugePanel;

	

	public GameObject 	coinGold;

	public GameObject	coinSilver;

	public GameObject	coinBronze;

	

	public float moveTimeNow;

	public float moveChangeTime;

	public float moveSpeed;

	public bool  moveIsLeft;

	

	//Record script

	public GameObject recordManager;

	

	// Rabbit Queen 

	public float summonTime = 4f;

	/// <summary>
	/// Indexed by GetRandomRange(eggMin, eggMax), so it needs at least eggMax + 1 entries.
	/// </summary>
	public GameObject[] eggTypes;

	public int eggHP;

	public int eggMin;

	public int eggMax;

	/// <summary>
	/// Awake writes into this array without allocating it, so it must already hold at least
	/// summonCountMax elements.
	/// </summary>
	public Vector3[] appearPoint;

	public GameObject appearEffect;

	public bool isSummon;

	public int summonCount;

	/// <summary>
	/// Eggs per wave, and also the number of appearPoint slots filled in Awake.
	/// </summary>
	public int summonCountMax = 5;

	public float summonTimeSubNow;

	/// <summary>
	/// Seconds between eggs within one wave.
	/// </summary>
	public float summonTimeSub = 0.2f;

	public Transform effectHit;

	public Transform effectDie;

	

	public GameObject soundManager;

	public AudioClip appearSound;

	public AudioClip hitSound;

	public float hitSoundTime = 1.5f;

	/// <summary>
	/// Starts above hitSoundTime so the very first hit plays a sound; later hits are throttled to
	/// one sound per hitSoundTime seconds.
	/// </summary>
	public float nowHitSoundTime = 2;


	public virtual void Awake()

    {

            if(this.model == null)

                Debug.LogError("Boss::Awake - model is null.");

			

            this.gameManager = GameObject.Find("GameManager");

            if(this.gameManager == null)

                Debug.LogError("Boss::Awake - gameManager is null.");


			this.eventManager = GameObject.Find("EventManager");

			if(this.eventManager == null)

					Debug.LogError("Boss::Awake - eventManager is null.");

			
			// The approach phase stops once the boss's z reaches this child's z.
			this.bossPoint = this.eventManager.transform.Find("bossPoint");

			if (this.bossPoint == null)

					Debug.LogError("Boss::Awake() - bossPoint is NULL!");


			this.recordManager = GameObject.Find("RecordManager");

			if(this.recordManager == null)

					Debug.LogError("BossRabbit::Awake() - recordManger is null.");

			

			this.soundManager = GameObject.Find("SoundManager");

			if(this.soundManager == null)

			{

					Debug.LogError("BossRabbit::Awake() - soundManager is NULL!");

			}

		

			// Lays spawn points in a row 2 units apart starting at x = 4; with 5 points this gives
			// x = 4, 2, 0, -2, -4, all at y 0 and 2 units beyond bossPoint in z.
			float zz = 4;

			for(int i=0; i<summonCountMax; i++)

			{

					this.appearPoint[i].x = zz;

					this.appearPoint[i].y = 0;

					this.appearPoint[i].z = this.bossPoint.transform.position.z + 2.0f;



					zz = zz - 2.0f;

			}





            // Runs in Awake so HP, Point and summonTime come from the tables before Start reads
            // summonTime.
            SetScriptData();

    }

	

    public virtual void Start()

    {

            this.eventFinish = false;
			
			// nowTime only advances once the boss is in action, so the first wave starts about
			// half a second after it reaches bossPoint.
			this.nowTime = this.summonTime - 0.5f;


            this.isDead = false;

			this.isUndead = false;

			this.nowUndeadTime = 0;

			

			this.isSummon = false;

			this.summonCount = 0;

			this.summonTimeSubNow = 0;

			

			

            this.model.animation.CrossFade("run", 0.1f);

			

			// Resets the gauge and then fills it, since HP starts at MaxHP.
			this.gaugePanel.SendMessage("SetGaugeNow", (float)0);

			this.gaugePanel.SendMessage("SetGauge", 1.0f);

			

			this.soundManager.SendMessage("PlaySoundEffect", this.appearSound);

    }

	


    public virtual void Update()

    {
			if( (GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE )

							return;



			if( (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH )

							return;


		this.UpdateRabbit();

    }


    /// <summary>
    /// Unity runs this trigger handler as a coroutine, which lets the success branch wait before
    /// opening the present panel.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider other)

    {

            // Hits count only after arrival, and not once the boss is dead or undead.
            if( ((other.tag == "Bullet")) && (this.isAction == true) && (this.isDead == false) && (this.isUndead == false) )

			{

						this.model.animation.CrossFade("hit", 0.1f);

						Instantiate(effectHit, other.transform.position, Quaternion.identity);

						

						this.HP = this.HP - GameSceneInfo.BulletDamage;


                        // Converting to float avoids integer division; for example MaxHP 100 and
                        // HP 30 give a gauge of 0.3.
                        this.tempGage = System.Convert.ToSingle(this.HP) / System.Convert.ToSingle(this.MaxHP);

						this.gaugePanel.SendMessage("SetGauge", this.tempGage);

						

						if(this.nowHitSoundTime > this.hitSoundTime)

						{

								this.nowHitSoundTime = 0;

				

								this.soundManager.SendMessage("PlaySoundEffect", this.hitSound);

						}

			}

			

			// This check is not limited to bullets; the isDead guard makes the success reporting
			// happen just once.
			if(this.HP <= 0)

			{

						Instantiate(effectDie, other.transform.position, Quaternion.identity);

						

						if(this.isDead == false)

						{

								this.isDead = true;

					

								this.nowTime = 0;

								this.model.animation.CrossFade("dead");



								this.gaugePanel.SetActive(false);

								

								this.AddGameScore(this.Point);

								

			                    this.gameManager.SendMessage("EventMsgSuccess");

								this.eventManager.SendMessage("SendEventResult", true);

                        		this.recordManager.SendMessage("BossSuccessRabbit");


                        		// The present panel opens two seconds after the kill, and
                        		// DontRequireReceiver keeps the message from logging an error when
                        		// no handler exists.
                        		yield return new WaitForSeconds(2.0f);



								this.gameManager.SendMessage("OpenPresentPanelWhileBoos", SendMessageOptions.DontRequireReceiver);

						}

			}


    }

	

	public virtual void AddGameScore(int point)

	{

			this.recordManager.SendMessage("AddScoreBoss", point);

	}



	/// <summary>
	/// Reads the level from BossInfoTable at BossNowIndex, finds the first BossLevelInfoTable row
	/// with type 1 and that level, and copies in whichever parameters that row has. Keys that are
	/// absent leave the inspector values unchanged.
	/// </summary>
	public virtual void SetScriptData()

    {

			if( (GameSceneInfo.BossNowIndex >= GameSceneInfo.BossInfoTable.Length) || (GameSceneInfo.BossInfoTable[GameSceneInfo.BossNowIndex] == null) )

			{

					Debug.LogError("BossQueen::SetScriptData - NowBossIndex is error.");

			}

			else

			{

					this.Level = GameSceneInfo.BossInfoTable[GameSceneInfo.BossNowIndex].level;

					

					int tableTotalSize = GameSceneInfo.BossLevelInfoTable.Length;

					int findIndex = -1;

					for (int i = 0; i < tableTotalSize; i++) 

					{

							if( (GameSceneInfo.BossLevelInfoTable[i].type == 1) && (this.Level == GameSceneInfo.BossLevelInfoTable[i].level) ) 

							{

									findIndex = i;

									break;

							}

					}

					

					if (findIndex < 0) 

					{

							Debug.LogError("BossQueen::SetScriptData - level index range is error.");

					} 

					else

					{

							if (GameSceneInfo.BossLevelInfoTable[findIndex] == null) 

							{

									Debug.LogError("BossQueen::SetScriptData - GameSceneInfo.BossLevelInfoTable[findIndex] is null.");

							}

							else

							{
								if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("hp"))

								{
									this.MaxHP = System.Convert.ToInt32(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["hp"]);	

									// HP is reset to full only when the row supplies "hp".
									this.HP	   = this.MaxHP;
								}
									

								if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("point"))

									this.Point = System.Convert.ToInt32(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["point"]);																		

								if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("enemy_hp"))

									this.eggHP = System.Convert.ToInt32(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["enemy_hp"]);	



								if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("summon_time"))

									this.summonTime = System.Convert.ToSingle(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["summon_time"]);	

								if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("min_level"))

									this.eggMin = System.Convert.ToInt32(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["min_level"]);	

								if(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable.ContainsKey("max_level"))

									this.eggMax = System.Convert.ToInt32(GameSceneInfo.BossLevelInfoTable[findIndex].paramTable["max_level"]);	
							}

					}

			}

    }

	

    /// <summary>
    /// The boss moves through three phases in order: approaching, active, then either dead or
    /// undead. Each phase runs its own frame logic.
    /// </summary>
    public virtual void UpdateRabbit()

    {

        if(this.isAction == false)

        {

			if(this.transform.position.z < this.bossPoint.position.z)

			{

					Vector3 approachPos = this.transform.position;

					// Adds the decrypted per-frame distance directly, with no scaling by
					// deltaTime.
					approachPos.z = this.transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);

					this.transform.position = approachPos;

	

					if(this.transform.position.z >= this.bossPoint.position.z)

					{

							this.isAction = true;

							this.model.animation.CrossFade("idle");

		

							if (GameSceneInfo.UseVibrate == true)

										Handheld.Vibrate();

			

							this.moveTimeNow = 0;

							this.moveChangeTime = UnityEngine.Random.Range(1.5f, 4.0f);

							this.moveSpeed = UnityEngine.Random.Range(1.0f, 3f);

							

							// Range(0, 20) returns an integer from 0 to 19, so 11 through 19 (9 of
							// 20 outcomes) set moveIsLeft.
							if( UnityEngine.Random.Range(0, 20) > 10)

									this.moveIsLeft = true;

							else

									this.moveIsLeft = false;

					}

			}

        }

        else

        {

            if(this.isDead == true)

            {

                // Waits for the dead animation to finish; eventFinish keeps the finish messages,
                // coin drop and Destroy from repeating before the object is removed.
                if((this.model.animation.IsPlaying("dead") == false) && (this.eventFinish == false) )

                {

                        this.eventManager.SendMessage("PreFinishEvent");

						this.eventManager.SendMessage("SpawnEffect", this.transform.position);



                        this.eventFinish = true;



						// Drop Coin after all dead.

						this.SpawnCoinAfterDead();

						

                        UnityEngine.Object.Destroy(this.gameObject);

                }

            }

			else if (this.isUndead == true)

			{

					// The timer is checked before it is incremented, so failure fires on the first
					// frame after undeadTime has passed.
					if( (this.nowUndeadTime > this.undeadTime) && (this.eventFinish == false) )

					{

							this.gameManager.SendMessage("EventMsgFail");



							this.eventManager.SendMessage("SpawnEffect", this.transform.position);



							this.recordManager.SendMessage("BossFailRabbit");



							

							this.eventFinish = true;

							UnityEngine.Object.Destroy(gameObject);

					}

					

					this.nowUndeadTime = this.nowUndeadTime + Time.deltaTime;

			}

			else

			{

					// Returns to the run loop after one-shot clips such as hit or action finish.
					if(this.model.animation.isPlaying == false)

							this.model.animation.CrossFade("run");

	

					this.moveTimeNow += Time.deltaTime;

					// Every 1.5 to 4 seconds the boss picks a new speed from 1 to 3 units per
					// second and a new direction.
					if(this.moveTimeNow > this.moveChangeTime)

					{

							this.moveTimeNow = 0;

							this.moveChangeTime = UnityEngine.Random.Range(1.5f, 4.0f);

							this.moveSpeed = UnityEngine.Random.Range(1.0f, 3f);

							

							if(UnityEngine.Random.Range(0, 20) > 10)

									this.moveIsLeft = true;

							else

									this.moveIsLeft = false;

					}

	

					// These clamps reverse direction at x ±3.5, overriding the random choice.
					if(this.transform.position.x > 3.5f)

							this.moveIsLeft = false;

					

					if(this.transform.position.x < -3.5f)

							this.moveIsLeft = true;

	

					// A true moveIsLeft increases x.
					if(this.moveIsLeft == true)

					{

							Vector3 movePos = this.transform.position;

							movePos.x = this.transform.position.x + this.moveSpeed * Time.deltaTime;

							this.transform.position = movePos;

					}

					else

					{

							Vector3 movePos = this.transform.position;

							movePos.x = this.transform.position.x - this.moveSpeed * Time.deltaTime;

							this.transform.position = movePos;

					}

	

	

					if(this.nowTime > this.summonTime)

					{

							// Subtracting instead of zeroing keeps the overshoot, so waves stay on
							// a steady summonTime period.
							this.nowTime = this.nowTime - this.summonTime;

							

							this.isSummon = true;

							this.summonCount = 0;

					}

	

					if(this.isSummon == true)

					{

						// Spawns one egg each summonTimeSub seconds; with 0.2 and 5 eggs, a wave
						// takes about one second.
						if (this.summonTimeSubNow > this.summonTimeSub) 

						{

							this.summonTimeSubNow -= this.summonTimeSub;



							// Play anim

							int animPlay = 0;

							// The integer range 0 to 59 splits into three equal bands of 20, one
							// per action clip.
							animPlay = UnityEngine.Random.Range(0, 60);

							if (animPlay < 20) 

							{

									this.model.animation.CrossFade("action00", 0.1f);

							} 

							else if (animPlay >= 20 && animPlay < 40) 

							{

									this.model.animation.CrossFade("action01", 0.1f);

							}

							else if (animPlay >= 40) 

							{

									this.model.animation.CrossFade("action02", 0.1f);

							}



							// Summon rabbit egg

							int appearIndex = this.GetRandomRange(this.eggMin, this.eggMax);



							GameObject enemy = (GameObject)Instantiate(this.eggTypes[appearIndex], this.appearPoint[this.summonCount], Quaternion.identity);



							// Each egg prefab needs an EnemyEgg component, because its HP is set
							// right after spawning.
							EnemyEgg enemyTemp = (EnemyEgg)enemy.GetComponent(typeof(EnemyEgg));


							enemyTemp.HP = this.eggHP;


							this.summonCount = this.summonCount + 1;

		

							// After the last slot the wave ends and the next wave begins at
							// appearPoint[0].
							if(this.summonCount >= this.summonCountMax)

							{

									this.isSummon = false;

									this.summonCount = 0;

							}

					}

	

						this.summonTimeSubNow += Time.deltaTime;

					}

			}



            // Keeps running in the dead and undead states too, but summons only happen in the
            // active branch.
            this.nowTime = this.nowTime + Time.deltaTime;


            
			this.nowHitSoundTime = this.nowHitSoundTime + Time.deltaTime;



        }

    }


	/// <summary>
	/// When received while alive, this starts the undead countdown that leads to the failure
	/// report; a dead boss ignores it.
	/// </summary>
	public virtual void EventFinished()

	{

			if(this.isDead == false)

			{

					this.isUndead = true;

					this.nowUndeadTime = 0;

		

					this.model.animation.CrossFade("undead");

			}

	}


	/// <summary>
	/// Integer Random.Range excludes its maximum, so this drops 8 to 9 gold coins, 10 to 14 silver
	/// and 10 to 14 bronze.
	/// </summary>
	public virtual void SpawnCoinAfterDead()

	{

			int dropCoinCount = 0;

				

			// Gold

			dropCoinCount = UnityEngine.Random.Range(8, 10);

			this.SpawnCoin(this.coinGold, dropCoinCount);

				

			// Silver

			dropCoinCount = UnityEngine.Random.Range(10, 15);

			this.SpawnCoin(this.coinSilver, dropCoinCount);

				

			// Bronze

			dropCoinCount = UnityEngine.Random.Range(10, 15);

			this.SpawnCoin(this.coinBronze, dropCoinCount);

	}

	

	/// <summary>
	/// Each coin starts at the boss's position and gets a bound with random x from 0 to 10 and z of
	/// -1.8 × playSpeed minus 0 to 10. Vector3 is a value type, so each message carries its own
	/// copy of the reused vBound.
	/// </summary>
	public virtual void SpawnCoin(GameObject coinObj, int count)

	{

			Vector3 vBound;

			vBound = new Vector3();

			GameObject go = null;

				

			float playSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);

			for (int i = 0; i < count; i++) 

			{

					vBound.x = UnityEngine.Random.Range(0f, 10f);

					vBound.z = playSpeed * -1.8f - UnityEngine.Random.Range(0f, 10f);



					go = (GameObject)Instantiate(coinObj, this.transform.position, Quaternion.identity);



					go.SendMessage("SetBound", vBound);

			}

	}


	/// <summary>
	/// Picks from min×10 up to max×10 + 9 and divides by 10, which yields each value from minValue
	/// to maxValue with equal odds. For example, min 1 and max 3 give ran 10 to 39 and results 1 to
	/// 3. Non-positive draws return 0.
	/// </summary>
	public virtual int GetRandomRange (int minValue, int maxValue)

	{

		int val = 0;

		int ran;

		ran = UnityEngine.Random.Range(minValue * 10, (maxValue + 1) * 10);	

		

		if (ran > 0) 

		{

				val = ran / 10;

		}

		return val;

	}



    public virtual void Main()

    {

    }
}
