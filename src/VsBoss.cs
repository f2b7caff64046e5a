/*
 * Controls a versus boss during a run. It first advances along z with the play distance until it
 * reaches the event manager's vsBossPoint, then strafes sideways and fires obstacles while the
 * player shoots it. Bullet hits lower HP and the gauge; at zero it reports success, plays its
 * death animation, and when that ends spawns coins and destroys itself. If the player covers
 * spawnDistance first, it reports failure, plays undead and removes itself. HP scales with play
 * distance, the obstacle prefab with stage type, and a downloaded image is put on a sub-model
 * material.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class VsBoss : MonoBehaviour {
    public eBossType	bossType;
    
    public int HP;
    public int MaxHP;
    public int Point;
    
    public GameObject	model;
    public GameObject	modelSub;

	public Transform	bossPoint;
    /// <summary>
    /// isAction turns true on reaching bossPoint; isDead and isUndead are the two end states, and
    /// each ends with FinishVsBoss once its animation stops.
    /// </summary>
    public bool isAction, isDead, isUndead;
    public float nowTime, deadTime	= 2.3f;
    
    public GameObject	gameManager;
    public bool eventFinish;

    // Gauge
    public float tempGage;
    public GameObject gaugePanel;

    // Coins dropped after death
	public GameObject 	coinGold;
	public GameObject 	coinSilver;
	public GameObject 	coinBronze;

    // Movement
    public float moveTimeNow;
    public float moveChangeTime;
    public float moveSpeed;
    public bool moveIsLeft;
    public GameObject shotFire;
    public GameObject shotFlame;
    public Transform shotFlamePoint;
    public Transform[] shotFirePoint; // 2개씩 바닥에서 나오는 불.

    /// <summary>
    /// Seconds between attack rolls while active.
    /// </summary>
    public float shotTime 		= 1.5f;
    public int shotBallType;
    public GameObject shotBall;
    public GameObject shotBallClone; // 나올때마다 변경되기 때문에 하나의 애로 처리하기로. 

    
    public GameObject obstacleStage01;
    public GameObject obstacleStage02;
    public GameObject obstacleStage03;
    public GameObject obstacleStage04;
    public bool isSubShot;
    public float nowSubShotTime;
    /// <summary>
    /// Delay between the first and second fire shot of a paired attack.
    /// </summary>
    public float subShotTime 	= 0.2f;

    public WWW friendImage;
    
    // bot spawn
    public float nowDistance;
    /// <summary>
    /// nowDistance accumulates the per-frame distance delta while active; reaching spawnDistance
    /// ends the fight as a failure.
    /// </summary>
    public float spawnDistance;
    
    public Transform effectHit;
    public Transform effectDie;

    /// <summary>
    /// Finds the GameManager by tag and vsBossPoint under EventManager, picks the obstacle prefab
    /// and starts the image download; this runs before Start, which sets HP.
    /// </summary>
    public virtual void Awake(){
        if( model == null )
            Debug.LogError( "VsBoss::Awake - model is null.");
        
        gameManager     = GameObject.FindGameObjectWithTag( "GameManager");
        if( gameManager == null )
            Debug.LogError( "VsBoss::Awake - gameManager is null.");
        
        GameObject eventMgr = GameObject.Find( "EventManager");
        bossPoint       = eventMgr.transform.Find( "vsBossPoint");
        if( bossPoint == null ) 
            Debug.LogError( "VsBoss::Awake() - bossPoint is NULL!");
            
        SetShotBall();

        friendImage = null;
        // Starting the coroutine by name lets it take its single string argument.
        StartCoroutine( "SetFriendImageURL", GameSceneInfo.VsBossTexturePath );
    } // end Awake

    public virtual void Start (){
		// SetLevel runs first so HP equals MaxHP before the gauge is filled to 1.0.
		SetLevel();
        
        nowTime             = 0;
        eventFinish         = false;
        
        isDead              = false;
        isUndead            = false;
        
        spawnDistance       = GameSceneInfo.VsBossDistance;
        
        isSubShot           = false;
        nowSubShotTime      = 0.0f;
        
		model.animation.CrossFade( "run", 0.1f);
        
        gaugePanel.SendMessage( "SetGaugeNow", (float)0 );
        gaugePanel.SendMessage( "SetGauge", 1.0f );
    } // end Start

	public virtual void Update (){
        // Movement, shooting and all timers freeze while the scene flags include pause or death.
        if( (GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE ||
            (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH )
            return;

        UpdateVs();
    } // end Update

    public virtual void OnTriggerEnter(Collider other) {
        // Damage counts only after the boss has reached its point and before either end state.
        if( other.tag == "Bullet" && isAction == true && isDead == false && isUndead == false ) {
            model.animation.CrossFade( "hit", 0.1f );
            Instantiate( effectHit, other.transform.position, Quaternion.identity );

            HP -= GameSceneInfo.BulletDamage;

			// Gauge fraction, e.g. HP 870 of MaxHP 1740 gives 0.5.
			tempGage = float.Parse(HP.ToString()) / float.Parse(MaxHP.ToString());
			gaugePanel.SendMessage( "SetGauge", tempGage );
        }

        // This check runs for any trigger once HP is 0 or less, so the death effect can spawn more
        // than once, but the isDead guard sends the score and success report only once.
        if( HP <= 0 ) {
            Instantiate( effectDie, other.transform.position, Quaternion.identity );
            
            if( isDead == false ) {
                isDead  = true;
                
                model.animation.CrossFade( "dead" );
                gaugePanel.SetActive( false );
                
                nowTime = 0.0f;
                
                AddGameScore( Point );
                gameManager.SendMessage( "FinishVsBossSuccess" );
            }
        }
    } // end OnTriggerEnter

    public virtual void AddGameScore( int point ) {
    } // end AddGameScore

    public virtual void UpdateVs() {
        if( isAction == false ) {
            // Approach phase: moves forward by the decrypted per-frame play distance until it
            // passes bossPoint's z.
            if( transform.position.z < bossPoint.position.z ) {
                float   posZ    = transform.position.z + JTool.DecryptFloat( GameSceneInfo.PlayDistanceDelta );
                Vector3 pos     = transform.position;
                
                pos.z           = posZ;
                transform.position = pos;
                
                // On arrival it picks a first move interval of 1.5 to 4 s, a speed of 1 to 3 and a
                // direction; Range(0,20) above 10 means 11..19, so left comes up 9 times in 20.
                if( transform.position.z >= bossPoint.position.z ) {
                    isAction    = true;
                    
                    model.animation.CrossFade( "idle" );
                    
                    // COMMENT - 일단 진동 넣어두 되는지 모르지만 일단 한번 체크 해본다.
                    if( GameSceneInfo.UseVibrate == true )
                        Handheld.Vibrate();

                    moveTimeNow         = 0.0f;
                    moveChangeTime      = UnityEngine.Random.Range( 1.5f, 4.0f );
                    moveSpeed           = UnityEngine.Random.Range( 1.0f, 3.0f );
                    
                    if( UnityEngine.Random.Range( 0, 20 ) > 10 ) moveIsLeft = true;
                    else moveIsLeft = false;                    
                }
            }
        }
        else {  // shotTime
            // Waits for the death animation to stop; eventFinish makes the finish message, coin
            // spawn and destroy happen once.
            if( isDead == true ) {
                // COMMENT - 사망 후 모델이 사라진 상태
                if( model.animation.isPlaying == false && eventFinish == false ) {
                    eventFinish = true;
                    
                    gameManager.SendMessage( "FinishVsBoss" );
                    SpawnCoinAfterDead();
                    
                    Destroy( gameObject );
                }
            }
            else if( isUndead == true ) {
                // The undead end follows the same steps without dropping coins.
                if( model.animation.isPlaying == false && eventFinish == false ) {
                    eventFinish = true;

                    gameManager.SendMessage( "FinishVsBoss" );
                    
                    Destroy( gameObject );
                }
            }
            else {
                if( model.animation.isPlaying == false )
                    model.animation.CrossFade( "idle" );

                // Once moveChangeTime seconds pass, the timer resets and speed, interval and
                // direction are rerolled.
                if( moveTimeNow > moveChangeTime ) {
                    moveTimeNow = 0.0f;

                    moveChangeTime = UnityEngine.Random.Range( 1.5f, 4.0f );
                    moveSpeed = UnityEngine.Random.Range( 1.0f, 3.0f );

                    if( UnityEngine.Random.Range( 0, 20 ) > 10 ) moveIsLeft = true;
                    else moveIsLeft = false;
                }

                // Clamps the strafe to x between -3.5 and 3.5 by turning back toward the center;
                // moveIsLeft true increases x.
                if( transform.position.x > 3.5f ) moveIsLeft = false;
                if( transform.position.x < -3.5f ) moveIsLeft = true;

                if( moveIsLeft == true ) {
                    float posX 	= transform.position.x + moveSpeed * Time.deltaTime;
                    Vector3 pos = transform.position;
                    
                    pos.x = posX;
                    transform.position = pos;
                }
                else {
                    float posX 	= transform.position.x - moveSpeed * Time.deltaTime;
                    Vector3 pos = transform.position;
                    
                    pos.x = posX;
                    transform.position = pos;
                }

                // Subtracting instead of zeroing keeps the leftover, e.g. with shotTime 1.5 a
                // frame at 1.6 leaves 0.1 toward the next shot.
                if( nowTime > shotTime ) {
                    nowTime -= shotTime;

                    // Rolls 51..99 fire one type-6 obstacle from the flame point; other rolls fire
                    // a type-1 obstacle from the first fire point and arm a second shot.
                    if( UnityEngine.Random.Range( 0, 100 ) > 50 ) {
                        model.animation.CrossFade( "action01" );
                        
                        shotBallType = 6;
                        shotBallClone = (GameObject)Instantiate( shotBall, shotFlamePoint.transform.position, Quaternion.identity );
                        shotBallClone.SendMessage( "SetObstacleType", shotBallType );
                    }
                    else {
                        nowSubShotTime	= 0.0f;
                        isSubShot		= true;
                        
                        model.animation.CrossFade( "action00" );
                        
                        shotBallType = 1;
                        shotBallClone = (GameObject)Instantiate( shotBall, shotFirePoint[0].transform.position, Quaternion.identity );
                        shotBallClone.SendMessage( "SetObstacleType", shotBallType );
                    }
                }

                // The second type-1 shot leaves from shotFirePoint[1] once subShotTime has passed
                // since the first.
                if( isSubShot == true ) {
                    if( nowSubShotTime > subShotTime ) {
                        shotBallType = 1;
                        shotBallClone = (GameObject)Instantiate( shotBall, shotFirePoint[1].transform.position, Quaternion.identity );
                        shotBallClone.SendMessage( "SetObstacleType", shotBallType );

                        isSubShot = false;
                    }

                    nowSubShotTime += Time.deltaTime;
                }

                // Setting isUndead sends later frames to the undead branch, which waits for the
                // animation and then finishes.
                if( nowDistance >= spawnDistance ) {
                    isUndead = true;
                    
                    model.animation.CrossFade( "undead" );
                    gameManager.SendMessage( "FinishVsBossFail" );
                }
                
                nowDistance += JTool.DecryptFloat( GameSceneInfo.PlayDistanceDelta );
            }
            
            nowTime += Time.deltaTime;
        }
    } // end UpdateVs

    public virtual void SpawnCoinAfterDead() {
        // Int Range excludes its top, so this gives 8 or 9 gold, then 10 to 14 silver and 10 to 14
        // bronze.
        int count   = UnityEngine.Random.Range( 8, 10 );
        SpawnCoin( coinGold, count);
        
        count   = UnityEngine.Random.Range( 10, 15 );
        SpawnCoin( coinSilver, count);
        
        count   = UnityEngine.Random.Range( 10, 15 );
        SpawnCoin( coinBronze, count);
    } // end SpawnCoinAfterDead
    
    public virtual void SpawnCoin( GameObject coinObj, int count) {
        Vector3 bound       = new Vector3();
        GameObject coin     = null;
        float playSpeed     = JTool.DecryptFloat( GameSceneInfo.PlaySpeed );
        
        // Each coin gets a sideways value of 0 to 10 and a backward z tied to play speed, e.g.
        // speed 5 gives z from -9 to -19, which is passed to the coin through SetBound.
        for( int x = 0; x < count; x++ ) {
            bound.x     = UnityEngine.Random.Range( 0.0f, 10.0f );
            bound.z     = playSpeed * -1.8f - UnityEngine.Random.Range( 0.0f, 10.0f );
            
            coin        = (GameObject)Instantiate( coinObj, this.transform.position, Quaternion.identity );
            coin.SendMessage( "SetBound", bound );
        }
    } // end SpawnCoin

    public virtual void SetLevel() {
        int minHP       = 1740;
        int level       = 0;
        
        float distance  = JTool.DecryptFloat( GameSceneInfo.PlayDistance );
        // Level counts whole multiples of BossLevelDistance, capped at BossMaxLevel; each level
        // adds half of 1740, so level 2 gives 1740 + 1740 = 3480 HP.
        level = (int)(distance / GameSceneInfo.BossLevelDistance);
        
        if( level > GameSceneInfo.BossMaxLevel ) {
            level = GameSceneInfo.BossMaxLevel;
        }
        
        MaxHP = minHP;
        if( level > 0 ) {
            MaxHP = (int)(MaxHP + ( minHP * level * 0.5f ));
        }
        
        HP = MaxHP;
    } // end SetLevel

    public virtual IEnumerator SetFriendImageURL( string imageURL ) {
        // An empty path logs an error and ends without downloading.
        if( imageURL.Length <= 0 ) {
            Debug.LogError( "VsBoss::SetFriendImage - imageURL is incorrect." );
            yield break;
        }
        friendImage = new WWW( imageURL );
        
        // Waits for the download; afterwards each sub-model material whose name contains
        // item_picket02 receives the downloaded texture.
        yield return friendImage;
        
        if( friendImage == null ) {
            Debug.LogError( "VsBoss::SetFriendImage - friendImage is null." );
            yield break;
        }
        
        int count = modelSub.renderer.materials.Length;
        
        for( int i = 0; i < count; i++ ) {
            Debug.Log( modelSub.renderer.materials[i].name );
            if( modelSub.renderer.materials[i].name.Contains( "item_picket02" ))
                modelSub.renderer.materials[i].mainTexture = friendImage.texture;
        }
    } // end SetFriendImageURL

    public virtual void SetShotBall() {
        int type = GameSceneInfo.StageType;
        
        // Stage types 1 to 4 and 5 to 8 use the same four obstacle prefabs, and any other value
        // uses the first.
        switch( type ) {
            case 1: shotBall     = obstacleStage01; break;
            case 2: shotBall     = obstacleStage02; break; 
            case 3: shotBall     = obstacleStage03; break;
            case 4: shotBall     = obstacleStage04; break;

            case 5: shotBall     = obstacleStage01; break;
            case 6: shotBall     = obstacleStage02; break; 
            case 7: shotBall     = obstacleStage03; break;
            case 8: shotBall     = obstacleStage04; break;
            
            default: shotBall    = obstacleStage01; break;
        }
    } // end SetShotBall
}
