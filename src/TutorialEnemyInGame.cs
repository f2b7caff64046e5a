/*
 * Runs one enemy in the tutorial. It walks along z each frame until it reaches the GameManager's
 * CheckPoint, which counts as a failure. Bullets, friends, the player and other tagged triggers
 * damage it, slow it or knock it out, and each of these can add to the shared score. A knock-out
 * turns it into a physics body that is thrown off and destroyed a little later. GameManager and
 * SoundManager are found once in Awake and receive counts and sound requests by SendMessage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialEnemyInGame : MonoBehaviour {
    public  int               type;
    public  int               level;
    /// <summary>
    /// Current hit points; TakeDamage divides them by maxHP to get the gauge fill, so 4 of 10 shows
    /// 0.4.
    /// </summary>
    public  int               HP         = 10;
    public  int               maxHP      = 10;
    public  int               Point;
    public  Transform         model;
    public  Transform         checkPoint;
    public  float             moveSpeed  = 1;
    /// <summary>
    /// Set by the OutAway coroutines; once true, Update stops walking and runs the destroy timer,
    /// and OnTriggerEnter ignores every trigger.
    /// </summary>
    public  bool              isOut;
    /// <summary>
    /// Guards the HP death branch so score and success are counted once, even if several triggers
    /// arrive before the deferred Destroy takes effect.
    /// </summary>
    private bool isDead;
    /// <summary>
    /// Seconds between being knocked out and being destroyed, measured by nowTime in Update.
    /// </summary>
    public  float             outTime    = 0.7f;
    public  Vector3           outDir;
    public  float             outPower;
    public  float             outItemTime = 0.5f;
    public  bool              isOutItemSpawn;
    public  bool              isSlow;
    public  bool              isSlowHit;
    public  Transform         effectHit;
    public  Transform         effectDie;
    public  GameObject        effectSlow;
    public  GameObject        effectChange;
    public  float             tempGauge;
    public  GameObject        gaugePanel;
    public  GameObject        itemCoinGold;
    public  GameObject        itemCoinSilver;
    public  GameObject        itemCoinBronze;
    public  GameObject        itemJewelRuby;
    public  GameObject        itemJewelEmerald;
    public  GameObject        itemJewelSapphire;
    public  GameObject        itemJewelDiamond;
    public  GameObject        itemManager;
    public  int               coinRate;
    public  int               itemRate;
    public  int               itemSpawnType;
    public  float             nowTime;
    public  GameObject        gameManager;
    /// <summary>
    /// When false, this enemy reports neither AddSuccessCount nor AddFailCount to the GameManager;
    /// its score is still added.
    /// </summary>
    public  bool              isSuccessCheck;
    public  GameObject        recordManager;
    /// <summary>
    /// Copied from GameSceneInfo in CheckCloseCombo; AddGameScore compares the enemy's z against
    /// these thresholds.
    /// </summary>
    public  float             closeCombo15;
    public  float             closeCombo2;
    public  GameObject        bonusEffect15;
    public  GameObject        bonusEffect2;
    public  GameObject        soundManager;
    public  AudioClip[]       bulletHitSounds;
    public  AudioClip[]       deadSounds;
    public  AudioClip[]       outSounds;
    public  AudioClip[]       rushSounds;
    
    public virtual void  Awake (){
        gameManager  =  GameObject.Find("GameManager");
        // The checkpoint is looked up as a child of GameManager, and Update compares its z against
        // the enemy's own z.
        checkPoint   =  gameManager.transform.Find("CheckPoint");
        if (gameManager  ==  null)
            Debug.LogError("TutorialEnemy::Awake() - checkPoint is null.");                    
        soundManager =  GameObject.Find("SoundManager");
        if (soundManager ==  null)
            Debug.LogError("TutorialEnemy::Awake() - soundManager is null.");
        // The knock-out direction and strength are rolled once per enemy, so OutAwayDefault throws
        // each one differently; for example (0,6,-6) times 90 gives a force of (0,540,-540).
        outDir.x     =  Random.Range(-3.0f, 3.0f);
        outDir.y     =  Random.Range(4.0f, 8.0f);
        outDir.z     =  Random.Range(-8.0f, -4.0f);
        outPower     =  Random.Range(80, 100.0f);
        nowTime      =  0;
        isSuccessCheck = true;
    }
    
    public virtual void  Start (){
        if (model==null)
            Debug.LogError("Enemy::Start() model is NULL!");
        // The combo thresholds are read once at start, so later changes in GameSceneInfo do not
        // reach enemies that already exist.
        CheckCloseCombo();
    }
    
    public virtual void  Update (){        
        // While the tutorial is paused, no movement, timers or animation restarts happen for this
        // enemy.
        if (TutorialManager.isPause == true)
            return;
            
        if (!model.animation.isPlaying)
            model.animation.CrossFade("run");
            
        if (!isOut)
        {
            Vector3 movePos = transform.position;
            // The step scales with the decrypted global play speed, this enemy's own moveSpeed and
            // the frame time, so halving moveSpeed halves the step.
            movePos.z += JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * moveSpeed * Time.deltaTime;
            transform.position = movePos;
                    
            // Reaching the checkpoint counts as passing the player: one failure is reported, a
            // death effect plays at height 1, and the enemy is removed with no score.
            if (transform.position.z <= checkPoint.position.z)
            {
                if (isSuccessCheck == true)                
                    gameManager.SendMessage("AddFailCount", 1);

                Vector3 effectPos;
                effectPos = transform.position;
                effectPos.y = 1;
                Instantiate(effectDie, effectPos, Quaternion.identity);
                Destroy(gameObject);
            }                    
        }
        else
        {            
            // nowTime only advances after the knock-out, so outTime is counted from the moment
            // isOut became true.
            nowTime += Time.deltaTime;
            
            if (nowTime >= outTime)
            {                            
                // Play Sound
                PlayDeadSound();
                Instantiate(effectDie, transform.position, Quaternion.identity);
                Destroy(gameObject);            
            }
            
            if (nowTime > outItemTime && isOutItemSpawn == false)
            {
                isOutItemSpawn = true;
            }
        }
    }
    
    /// <summary>
    /// The branches that follow are picked by the collider's tag. Damage from any of them is
    /// checked for death at the end.
    /// </summary>
    public virtual void OnTriggerEnter ( Collider other  ){
        if(isOut)
            return;

        if (other.tag == "Bullet")
        {                        
            model.animation.CrossFade("hit");
            Instantiate(effectHit, other.transform.position, Quaternion.identity);
                    
            // Play Sound
            PlayBulletHitSound();            
            // A plain bullet deals the global bullet damage from GameSceneInfo, and the death
            // check below decides whether this hit kills.
            TakeDamage(GameSceneInfo.BulletDamage);            
        }
        
        else if (other.tag == "FriendBullet")
        {        
            model.animation.CrossFade("hit");
            Instantiate(effectHit, other.transform.position, Quaternion.identity);
            
            FriendBullet fb = null;
            fb = (FriendBullet)other.GetComponent(typeof(FriendBullet));
            if (fb != null)
            {
                if (fb.friendBulletType == eFriendBulletType.Normal)
                {                    
                    TakeDamage((int)fb.shotDamage);                    
                }                
                
                else if (fb.friendBulletType == eFriendBulletType.Slow)
                {                    
                    // Each slow shot halves the speed while it is above 0.2, so 1 becomes 0.5,
                    // then 0.25, then 0.125, and then stays there.
                    if (moveSpeed != 0 && moveSpeed > 0.2f)
                        moveSpeed /= 2;
                        
                    // The slowed run animation and the slow effect are applied only on the first
                    // slow hit. The effect is parented to the enemy so it moves with it and is
                    // destroyed with it.
                    if (isSlowHit == false)
                    {
                        isSlowHit = true;
                        model.animation["run"].speed = 0.4f;
                        model.animation.CrossFade("run", 0.5f);
                        
                        Vector3 pos;
                        pos = transform.position;                        
                        GameObject effectG = (GameObject)Instantiate(effectSlow, pos, Quaternion.identity);
                        effectG.transform.parent = transform;
                    }
                }
                                
                else if (fb.friendBulletType == eFriendBulletType.Splash)
                {                    
                    TakeDamage((int)fb.shotDamage);                    
                }
                
                else if (fb.friendBulletType == eFriendBulletType.Shockwave)
                {
                    int t;
                    // Shockwave damage is a percentage of the current HP, truncated toward zero:
                    // with HP 10 and shotDamage 30 the hit removes 3.
                    t = (int)(HP * fb.shotDamage / 100.0f);
                    TakeDamage(t);
                }
                
                else if (fb.friendBulletType == eFriendBulletType.Change)
                {
                    // A Change shot removes the enemy at once, reports an event to the GameManager
                    // and awards its points, without the success count or HP check.
                    GameObject go;
                    go = GameObject.FindGameObjectWithTag("GameManager");            
                    go.SendMessage("AddEventCount", 1);
                
                    Instantiate(effectChange, other.transform.position, Quaternion.identity);
                    AddGameScore(Point);
                    // Play Sound
                    PlayDeadSound();
                    Destroy(gameObject);
                }
            }
        }
                
        else if (other.tag == "Friend")
        {                        
            Instantiate(effectHit, other.transform.position, Quaternion.identity);
            
            TutorialFriendInGame friend = null;
            friend = (TutorialFriendInGame)other.GetComponent(typeof(TutorialFriendInGame));           
            
            if (friend != null)
            {
                // Only attacking friends knock the enemy out and score; friends with any other
                // rush type just spawn the hit effect.
                if (friend.rushType == eRushType.Attack)
                {
                    AddGameScore(Point); 
                
                    StartCoroutine(OutAwayDefault());
                    model.animation.CrossFadeQueued("hit", 0.2f, QueueMode.PlayNow);
                    // Play Sound
                    PlayRushHitSound();
                }
            }
        }

        else if (other.tag == "Obstacle")
        {            
        }
                
        else if (other.tag == "Player")
        {
            Player player = null;                        
            player = (Player)other.GetComponent(typeof(Player));           
            
            if (player != null)
            {
                // A rushing player knocks the enemy away for points. Otherwise the enemy is still
                // knocked away, playing its attack animation, but earns no score.
                if (player.isRush == true)    // 몹이 튕겨 나가는거..
                {                
                    AddGameScore(Point);              
                    StartCoroutine(OutAwayDefault());
                    
                    // Play Sound
                    PlayRushHitSound();                                                                 
                }
                else
                {
                    StartCoroutine(OutAwayDefault());
                    model.animation.CrossFade("attack");
                }
            }                        
        }
        
        else if (other.tag == "Boom")
        {
            AddGameScore(Point); 
            
            StartCoroutine(OutAwayDefault());               
            
            // The Boom branch reports success directly because it knocks the enemy out without
            // lowering HP.
            if (isSuccessCheck == true)
                gameManager.SendMessage("AddSuccessCount", 1);                
        }        
        
        else if (other.tag == "SlowField")
        {
            // The isSlow flag makes the field halve the speed only once per stay, and
            // OnTriggerExit uses the same flag to double it back.
            if (isSlow == false)
            {
                isSlow = true;
                if (moveSpeed > 0.2f)
                    moveSpeed /= 2;                    
            }
        }
        
        // 죽음 체크
        if (HP <= 0 && !isDead)
        {            
            // Success, the death effect (placed at the triggering object), score and sound all run
            // before the Destroy.
            isDead = true;
            if (isSuccessCheck == true)
                gameManager.SendMessage("AddSuccessCount", 1);        
            
            Instantiate(effectDie, other.transform.position, Quaternion.identity);
            AddGameScore(Point);            
            PlayDeadSound();                                  
            Destroy(this.gameObject);
        }
    }
    
    public virtual void OnTriggerExit ( Collider other  ){
        if (other.tag == "SlowField" && isSlow == true)
        {            
            isSlow = false;
            moveSpeed *= 2;
        }
    }

    public virtual void TakeDamage ( int  damage  ){
        // The HP gauge stays hidden until the first damage.
        if (!gaugePanel.active)
            gaugePanel.SetActive(true);
            
        HP -= damage;        
        // The ratio is not clamped, so overkill sends a negative value to SetGauge.
        tempGauge = (float)HP / (float)maxHP;        
        gaugePanel.SendMessage("SetGauge", tempGauge);                
    }

    /// <summary>
    /// Adds the enemy's points to the stored score, with a bonus for kills at or beyond the
    /// close-combo z thresholds. For example, 100 points becomes 200 past closeCombo2, or 150 past
    /// only closeCombo15. The closeCombo2 test runs first, so it wins when both are met.
    /// </summary>
    public virtual void  AddGameScore ( int  point  ){//추가 점수 계산
        int t;       
        
        t = point;
        if (transform.position.z >= closeCombo2)
        {            
            Instantiate(bonusEffect2, transform.position, Quaternion.identity);                   
            t += point;
        }        
        else if (transform.position.z >= closeCombo15)
        {           
            Instantiate(bonusEffect15, transform.position, Quaternion.identity);
            t = (int)(t + point * 0.5f);            
        }
        
        int tempScore;
        // The score is kept encrypted in GameSceneInfo, so it is decrypted, increased and
        // encrypted again. Any other writer must follow the same order.
        tempScore = JTool.DecryptInt(GameSceneInfo.PlayScore);
        tempScore += t;
        GameSceneInfo.PlayScore = JTool.EncryptInt(tempScore);
    }
    
    public virtual void  CheckCloseCombo (){
        closeCombo15 = GameSceneInfo.CloseCombo15;
        closeCombo2  = GameSceneInfo.CloseCombo2;
    }
    
    /// <summary>
    /// Switches the enemy from trigger to a non-kinematic rigidbody so physics throws it along
    /// outDir. Setting isOut hands the rest to Update, which destroys it after outTime.
    /// </summary>
    public virtual IEnumerator  OutAwayDefault (){
        isOut = true;        
        // With the collider no longer a trigger, further contacts arrive as collisions rather than
        // OnTriggerEnter calls.
        collider.isTrigger = false;
        rigidbody.isKinematic = false;
        rigidbody.AddForce(outDir * outPower);                
        
        // The knock-out sound plays 0.2 seconds after the push.
        yield return new WaitForSeconds(0.2f);        
        PlayOutSound();
    }
    
    /// <summary>
    /// Works like OutAwayDefault, but the caller supplies the whole force vector instead of the
    /// rolled direction and power.
    /// </summary>
    public virtual IEnumerator  OutAway ( Vector3  dir  ){
        isOut = true;        
        collider.isTrigger = false;
        rigidbody.isKinematic = false;
        rigidbody.AddForce(dir);                
        
        yield return new WaitForSeconds(0.2f);        
        PlayOutSound();
    }
    
    public virtual void  SetSuccessCheck ( bool  flag  ) {
        isSuccessCheck = flag;
    }
    
    
    /// <summary>
    /// Types 3 to 7 pick gold coin, ruby, emerald, sapphire and diamond, spawned at the enemy's
    /// position; any other value spawns nothing.
    /// </summary>
    public virtual void  SpawnItem ( int  type  ){
        GameObject go = null;    
        switch (type) {
            case 3:
                go = (GameObject)Instantiate(itemCoinGold, transform.position, Quaternion.identity);
                break;
            case 4:
                go = (GameObject)Instantiate(itemJewelRuby, transform.position, Quaternion.identity);
                break;
            case 5:
                go = (GameObject)Instantiate(itemJewelEmerald, transform.position, Quaternion.identity);
                break;
            case 6:
                go = (GameObject)Instantiate(itemJewelSapphire, transform.position, Quaternion.identity);
                break;
            case 7:
                go = (GameObject)Instantiate(itemJewelDiamond, transform.position, Quaternion.identity);
                break;
        }                
    }
    
    public virtual void  PlayBulletHitSound (){
        if (soundManager == null)
            return;
            
        int idx;
        
        // The integer Random.Range(0,4) gives 0 to 3, so after the shift and clamp index 0 is
        // chosen half the time and indices 1 and 2 a quarter each.
        idx = Random.Range(0, 4) - 1;
        if (idx < 0)
            idx = 0;
        if (idx > 2)
            idx = 2;
        soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[idx]);
    }
    
    public virtual void  PlayDeadSound (){
        if (soundManager == null)
            return;
            
        int idx;
        
        // Random.Range(0,21) gives 0 to 20. Values 11 to 20 (ten of them) pick clip 0 and values 0
        // to 10 (eleven) pick clip 1, so the array needs at least two clips.
        idx = Random.Range(0, 21);
        if (idx > 10)
            idx = 0;
        else
            idx = 1;
            
        soundManager.SendMessage("PlaySoundEffect", deadSounds[idx]);                
    }
    
    public virtual void  PlayOutSound (){
        if (soundManager == null)
            return;
            
        int idx;
        
        // Uses the same 10-in-21 versus 11-in-21 split as PlayDeadSound, applied to the knock-out
        // clips.
        idx = Random.Range(0, 21);
        if (idx > 10)
            idx = 0;
        else
            idx = 1;
            
        soundManager.SendMessage("PlaySoundEffect", outSounds[idx]);                
    }
    
    public virtual void  PlayRushHitSound (){
        if (soundManager == null)
            return;
            
        int idx;
        
        // Uses the same two-clip split again, here for the rush-hit clips.
        idx = Random.Range(0, 21);
        if (idx > 10)
            idx = 0;
        else
            idx = 1;
            
        soundManager.SendMessage("PlaySoundEffect", rushSounds[idx]);                
    }
}
