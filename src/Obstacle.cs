/*
 * Drives one incoming obstacle in a Unity scene. Each frame it moves the object toward higher z at
 * the scene's play speed plus its own bonus, spins its model, and applies a movement pattern
 * chosen by obstacleType: straight, hopping, or bending left, right or toward the player. Fixed
 * points under the ObstacleManager object mark where the path bends, where the warning indicator
 * is removed, and where an obstacle that was never knocked away is destroyed. Hits from a rushing
 * player, a Boom or a friend set isOut, so physics flings the object and a short timer then
 * destroys it, while bullets only add score. Scores and sounds go by SendMessage to the
 * RecordManager and SoundManager objects found in Awake.
 */
using UnityEngine;

[System.Serializable]
public class Obstacle : MonoBehaviour {

    /// <summary>
    /// Type codes matched by the switch in Update and stored through SetObstacleType. No constant
    /// here has the value 5, and any value without a case makes Update do nothing for that object.
    /// </summary>
    public const int OBT_NORMAL = 1;
    public const int OBT_JUMP = 2;
    public const int OBT_CURVE_LEFT = 3;
    public const int OBT_CURVE_RIGHT = 4;
    public const int OBT_CURVE_RANDOM = 6;
    public const int OBT_BOMB = 7;
    public const int OBT_TRACK = 8;

public int obstacleType;
    public GameObject indicator;
    public GameObject player;
    public int bulletPoint;
    public int killPoint;
    public float moveSpeedAdd;
    public float rotaionSpeeed;
    public Transform model;
    public float obstacleHeight;
    public Transform checkPoint;
    public Transform hiddenPoint;
    public Transform curvePoint;
    public Transform delIndiPoint;
    /// <summary>
    /// Set by OutAwayDefault or OutAway. Once it is true, every Update* method stops moving the
    /// object and only counts nowTime up toward outTime.
    /// </summary>
    public bool isOut;
    public float outTime;
    public Vector3 outDir;
    public float outPower;
    public bool indicatorCheck;
    public float nowTime;
    public GameObject effectHit;
    public GameObject effectDie;
    public GameObject recordManager;
    /// <summary>
    /// Lets UpdateJump2 send EnableIndicator only once, on the first frame past hiddenPoint.
    /// </summary>
    public bool hiddenPointCheck;
    public float startJumpPower;
    public float jumpInc;
    /// <summary>
    /// Current vertical speed of a hop, in units per second. It starts at startJumpPower and drops
    /// by jumpInc on every frame.
    /// </summary>
    public float jumpPower;
    public bool checkPlayer;
    /// <summary>
    /// Sideways step added along the local x axis on every frame. It stays 0 until a curve method
    /// passes curvePoint.
    /// </summary>
    public float curveValue;
    public bool isRandomLeft;
    public GameObject soundManager;
    public AudioClip warningSound;
    public AudioClip[] bulletHitSounds;
    public AudioClip[] deadSounds;
    public AudioClip[] rushSounds;
    
    public Obstacle() {
// Default tuning values. Values serialized on the prefab or set in the Inspector replace them when
// the object is loaded.
this.moveSpeedAdd = 25f;
        this.rotaionSpeeed = 1080f;
        this.obstacleHeight = 1.3f;
        this.outTime = 0.7f;
        this.startJumpPower = 8f;
        this.jumpInc = 0.4f;
}
    
    public virtual void  Awake (){
        // Looks up the shared scene objects by name and tag. A missing object is only logged, not
        // handled, so later code that uses it will throw.
        var go = GameObject.Find("ObstacleManager");
        checkPoint=go.transform.Find("CheckPoint");
        hiddenPoint=go.transform.Find("HiddenPoint");
        curvePoint=go.transform.Find("CurvePoint");
        delIndiPoint=go.transform.Find("DelIndiPoint");
        if(model==null||checkPoint==null||hiddenPoint==null||curvePoint==null||delIndiPoint==null)
            Debug.LogError("Obstacle::Awake() - model, checkPoint, hiddenPoint, curvePoint is null.");
        player=GameObject.FindGameObjectWithTag("Player");
        if(player==null)
            Debug.LogError("Obstacle::Awake() - player is null.");
        recordManager=GameObject.Find("RecordManager");
        if(recordManager==null)
            Debug.LogError("Obstacle::Awake() - recordManager is null.");
        soundManager = GameObject.Find("SoundManager");
        if(soundManager==null)
            Debug.LogError("Obstacle::Awake() soundManager is NULL!");
        // Randomizes the knock-away direction for OutAwayDefault. For example, outDir (1, 10, -6)
        // with outPower 100 gives a force of (100, 1000, -600): mostly upward and back toward
        // lower z.
        outDir.x=Random.Range(-3f,3f);
        outDir.y=Random.Range(8f,12f);
        outDir.z=Random.Range(-8f,-4f);
        outPower=Random.Range(80f,120f);
        nowTime=0;
        // Resets the type to normal, so SetObstacleType takes effect only when it is called after
        // Awake has run.
        obstacleType=OBT_NORMAL;
        hiddenPointCheck=false;
        checkPlayer=false;
        curveValue=0;
        jumpPower=startJumpPower;
    }
    
    public virtual void Update() {

        // GameSceneType is a bit set. If either the pause bit or the death bit is on, the obstacle
        // freezes in place, and no movement, timers or destruction happen.
        if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE
           || (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH)
        {
            return;
        }
        
        // Picks the per-frame behaviour. UpdateTrack and UpdateBomb move the same way as
        // UpdateNormal.
        switch(obstacleType) {
            case OBT_NORMAL:
                UpdateNormal();
                break;
            case OBT_JUMP:
                UpdateJump();
                break;
            case OBT_CURVE_LEFT:
                UpdateCurveLeft();
                break;
            case OBT_CURVE_RIGHT:
                UpdateCurveRight();
                break;
            case OBT_CURVE_RANDOM:
                UpdateCurveRandom();
                break;
            case OBT_TRACK:
                UpdateTrack();
                break;
            case OBT_BOMB:
                UpdateBomb();
                break;
        }
    }
    
    public virtual void  UpdateNormal (){
        if(isOut==false) {
            // Moves along the object's own forward axis. The speed is the JTool.DecryptFloat value
            // of GameSceneInfo.PlaySpeed plus moveSpeedAdd; for example 20 + 25 gives 45 units per
            // second.
            transform.Translate((float)0,(float)0,(JTool.DecryptFloat(GameSceneInfo.PlaySpeed)+moveSpeedAdd)*Time.deltaTime);
            // Spins only the child model, about x, at 1080 degrees per second (three turns a
            // second). The parent's heading, and so the direction of travel, stays unchanged.
            model.transform.Rotate(rotaionSpeeed*Time.deltaTime,(float)0,(float)0);
            // All checkpoint tests assume the obstacle approaches from lower z toward higher z.
            // indicatorCheck makes sure the indicator is removed only once.
            if(transform.position.z>delIndiPoint.position.z) {
                if(indicatorCheck==false) {
                    indicatorCheck=true;
                    if(indicator!=null)
                        Destroy(indicator);
                }
            }
            // Reaching checkPoint without being knocked away plays only the death effect and
            // removes the obstacle. No score is sent and no sound plays.
            if(transform.position.z>checkPoint.position.z) {
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }else {
            // Knocked-away phase: the rigidbody flies freely. With outTime 0.7, the dead sound and
            // effect play and the object is removed about 0.7 seconds later.
            nowTime+=Time.deltaTime;
            if(nowTime>=outTime) {
                PlayDeadSound();
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
    
    public virtual void  UpdateJump (){
        if(isOut==false) {
            transform.Translate((float)0,(float)0,(JTool.DecryptFloat(GameSceneInfo.PlaySpeed)+moveSpeedAdd)*Time.deltaTime);
            model.transform.Rotate(rotaionSpeeed*Time.deltaTime,(float)0,(float)0);
            // The vertical step is scaled by deltaTime, but jumpPower falls by jumpInc per frame.
            // From 8, it reaches 0 (the top of the hop) after 20 frames, so the hop's height and
            // length depend on the frame rate.
            float nh=transform.position.y+jumpPower*Time.deltaTime;
            Vector3 newPos = transform.position;
            newPos.y = nh;
            transform.position = newPos;
            jumpPower-=jumpInc;
            // Checked after the move, so on the landing frame the object can sit slightly below
            // obstacleHeight before the next hop starts.
            if(transform.position.y<=obstacleHeight)
                jumpPower=startJumpPower;
            if(transform.position.z>delIndiPoint.position.z) {
                if(indicatorCheck==false) {
                    indicatorCheck=true;
                    if(indicator!=null)
                        Destroy(indicator);
                }
            }
            if(transform.position.z>checkPoint.position.z) {
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }else {
            nowTime+=Time.deltaTime;
            if(nowTime>=outTime) {
                PlayDeadSound();
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
    
    /// <summary>
    /// A hop like UpdateJump that also turns the indicator on once the obstacle passes hiddenPoint.
    /// Update's switch has no case that calls it.
    /// </summary>
    public virtual void  UpdateJump2 (){
        if(isOut==false) {
            transform.Translate((float)0,(float)0,(JTool.DecryptFloat(GameSceneInfo.PlaySpeed)+moveSpeedAdd)*Time.deltaTime);
            model.transform.Rotate(rotaionSpeeed*Time.deltaTime,(float)0,(float)0);
            float nh=transform.position.y+jumpPower*Time.deltaTime;
            Vector3 newPos = transform.position;
            newPos.y = nh;
            transform.position = newPos;
            jumpPower-=jumpInc;
            if(transform.position.y<=obstacleHeight)
                jumpPower=startJumpPower;
            if(transform.position.z>hiddenPoint.position.z) {
                if(hiddenPointCheck==false) {
                    hiddenPointCheck=true;
                    if(indicator!=null)
                        indicator.SendMessage("EnableIndicator");
                }
            }
            if(transform.position.z>delIndiPoint.position.z) {
                if(indicatorCheck==false) {
                    indicatorCheck=true;
                    if(indicator!=null)
                        Destroy(indicator);
                }
            }
            if(transform.position.z>checkPoint.position.z) {
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }else {
            nowTime+=Time.deltaTime;
            if(nowTime>=outTime) {
                PlayDeadSound();
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
    
    public virtual void  UpdateCurveLeft (){
        if(isOut==false) {
            // curveValue is added on every frame without deltaTime. At 60 frames per second, 0.11
            // gives about 6.6 units per second of sideways drift along local x.
            transform.Translate(curveValue,(float)0,(JTool.DecryptFloat(GameSceneInfo.PlaySpeed)+moveSpeedAdd)*Time.deltaTime);
            model.transform.Rotate(rotaionSpeeed*Time.deltaTime,(float)0,(float)0);
            // On the first frame past curvePoint, the object turns to face the fixed point (4,
            // obstacleHeight, 0). Because Translate uses local axes, forward motion then heads
            // toward that point, and the model is turned to match.
            if(transform.position.z>curvePoint.position.z) {
                if(checkPlayer==false) {
                    checkPlayer=true;
                    curveValue=0.11f;
                    Vector3 curveTarget=new Vector3();
                    curveTarget.x=4;
                    curveTarget.y=obstacleHeight;
                    curveTarget.z=0;
                    transform.LookAt(curveTarget);
                    model.transform.LookAt(curveTarget);
                }
            }
            if(transform.position.z>delIndiPoint.position.z) {
                if(indicatorCheck==false) {
                    indicatorCheck=true;
                    if(indicator!=null)
                        Destroy(indicator);
                }
            }
            if(transform.position.z>checkPoint.position.z) {
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }else {
            nowTime+=Time.deltaTime;
            if(nowTime>=outTime) {
                PlayDeadSound();
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
    
    public virtual void  UpdateCurveRight (){
        if(isOut==false) {
            transform.Translate(curveValue,(float)0,(JTool.DecryptFloat(GameSceneInfo.PlaySpeed)+moveSpeedAdd)*Time.deltaTime);
            model.transform.Rotate(rotaionSpeeed*Time.deltaTime,(float)0,(float)0);
            // Mirror of UpdateCurveLeft: the drift is negative and the target is (-4,
            // obstacleHeight, 0).
            if(transform.position.z>curvePoint.position.z) {
                if(checkPlayer==false) {
                    checkPlayer=true;
                    curveValue=-0.11f;
                    Vector3 curveTarget=new Vector3();
                    curveTarget.x=-4;
                    curveTarget.y=obstacleHeight;
                    curveTarget.z=0;
                    transform.LookAt(curveTarget);
                    model.transform.LookAt(curveTarget);
                }
            }
            if(transform.position.z>delIndiPoint.position.z) {
                if(indicatorCheck==false) {
                    indicatorCheck=true;
                    if(indicator!=null)
                        Destroy(indicator);
                }
            }
            if(transform.position.z>checkPoint.position.z) {
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }else {
            nowTime+=Time.deltaTime;
            if(nowTime>=outTime) {
                PlayDeadSound();
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
    
    public virtual void  UpdateCurveRandom (){
        if(isOut==false) {
            transform.Translate(curveValue,(float)0,(JTool.DecryptFloat(GameSceneInfo.PlaySpeed)+moveSpeedAdd)*Time.deltaTime);
            model.transform.Rotate(rotaionSpeeed*Time.deltaTime,(float)0,(float)0);
            if(transform.position.z>curvePoint.position.z) {
                if(checkPlayer==false) {
                    checkPlayer=true;
                    // isRandomLeft must be set through SetRandomLeft before curvePoint is reached.
                    // The step is 0.12, slightly larger than the fixed curves use.
                    if(isRandomLeft==true) {
                        curveValue=0.12f;
                    }else {
                        curveValue=-0.12f;
                    }
                    // Aims at where the player is on that one frame, with the height flattened to
                    // obstacleHeight so the object turns without tilting. It does not keep
                    // tracking the player afterwards.
                    var curveTarget=player.transform.position;
                    curveTarget.y=obstacleHeight;
                    transform.LookAt(curveTarget);
                    model.transform.LookAt(curveTarget);
                }
            }
            if(transform.position.z>delIndiPoint.position.z) {
                if(indicatorCheck==false) {
                    indicatorCheck=true;
                    if(indicator!=null)
                        Destroy(indicator);
                }
            }
            if(transform.position.z>checkPoint.position.z) {
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }else {
            nowTime+=Time.deltaTime;
            if(nowTime>=outTime) {
                PlayDeadSound();
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }

    //SetRandomLeft(bool flag)
    public virtual void SetRandomLeft(bool flag)
    {
        // Read only once, when UpdateCurveRandom passes curvePoint. Changing it later has no
        // effect on that obstacle.
        isRandomLeft = flag;
    }
    
    /// <summary>
    /// Moves straight, like UpdateNormal, with no hop and no curve.
    /// </summary>
    public virtual void  UpdateTrack (){
        if(isOut==false) {
            transform.Translate((float)0,(float)0,(JTool.DecryptFloat(GameSceneInfo.PlaySpeed)+moveSpeedAdd)*Time.deltaTime);
            model.transform.Rotate(rotaionSpeeed*Time.deltaTime,(float)0,(float)0);
            if(transform.position.z>delIndiPoint.position.z) {
                if(indicatorCheck==false) {
                    indicatorCheck=true;
                    if(indicator!=null)
                        Destroy(indicator);
                }
            }
            if(transform.position.z>checkPoint.position.z) {
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }else {
            nowTime+=Time.deltaTime;
            if(nowTime>=outTime) {
                PlayDeadSound();
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
    
    /// <summary>
    /// Moves exactly as UpdateTrack does.
    /// </summary>
    public virtual void  UpdateBomb (){
        if(isOut==false) {
            transform.Translate((float)0,(float)0,(JTool.DecryptFloat(GameSceneInfo.PlaySpeed)+moveSpeedAdd)*Time.deltaTime);
            model.transform.Rotate(rotaionSpeeed*Time.deltaTime,(float)0,(float)0);
            if(transform.position.z>delIndiPoint.position.z) {
                if(indicatorCheck==false) {
                    indicatorCheck=true;
                    if(indicator!=null)
                        Destroy(indicator);
                }
            }
            if(transform.position.z>checkPoint.position.z) {
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }else {
            nowTime+=Time.deltaTime;
            if(nowTime>=outTime) {
                PlayDeadSound();
                Instantiate(effectDie,transform.position,Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
    
    /// <summary>
    /// Has to be called after Awake, which resets the type to OBT_NORMAL.
    /// </summary>
    public virtual void  SetObstacleType (int type){
        obstacleType=type;
    }
    public virtual void  SetIndicator (GameObject indi){
        indicator=indi;
    }
    
    public virtual void  OnTriggerEnter (Collider other){

        // Touching the player knocks the obstacle away only while the Player component reports
        // isRush true. Contact without a rush does nothing here.
        bool isRush = true;
        
        if(other.tag == "Player") {
            Player player = null;
            player= other.GetComponent(typeof(Player)) as Player;
            if(player!=null) {
                if (player.isRush == isRush)
                {
                    OutAwayDefault();
                    PlayRushHitSound();
                }

            }
        } else if(other.tag == "Boom") {
            // A Boom knocks the obstacle away but plays no rush sound.
            OutAwayDefault();
        } else if(other.tag == "Friend") {
            FriendDef friendScript = null;
            friendScript=other.GetComponent(typeof(FriendDef)) as FriendDef;
            if(friendScript!=null) {
                OutAwayDefault();
            }
        } else if(other.tag == "Bullet") {
            // A bullet hit shows an effect at the bullet's position and sends score with that
            // position. The obstacle stays on its path, and this code does not destroy the bullet.
            Instantiate(effectHit,other.transform.position,Quaternion.identity);
            AddGameScore(bulletPoint,other.transform.position);
            recordManager.SendMessage("ObstacleAttack");
            PlayBulletHitSound();
        } else if(other.tag == "FriendBullet") {
            Instantiate(effectHit,other.transform.position,Quaternion.identity);
            AddGameScore(bulletPoint,other.transform.position);
            recordManager.SendMessage("ObstacleAttack");
            PlayBulletHitSound();
        }

    }
    
    public virtual void  OutAwayDefault (){
        // Switches to the knocked-away phase. The Update* methods stop moving the object and start
        // the outTime countdown.
        isOut=true;
        // Turns the collider solid and the rigidbody non-kinematic so the physics engine moves the
        // body. AddForce uses its default mode, a single force impulse applied over one physics
        // step.
        collider.isTrigger=false;
        rigidbody.isKinematic=false;
        rigidbody.AddForce(outDir*outPower);
        // Scores killPoint, reports the destruction and removes the indicator, so the warning
        // disappears as soon as the obstacle is hit rather than at delIndiPoint.
        AddGameScore(killPoint);
        recordManager.SendMessage("ObstacleDestroy");
        if(indicator!=null)
            Destroy(indicator);
    }
    
    /// <summary>
    /// Like OutAwayDefault, but the caller's vector is used as the force as given, with no outPower
    /// scaling, and no ObstacleDestroy message is sent.
    /// </summary>
    public virtual void  OutAway (Vector3 dir){
        isOut=true;
        collider.isTrigger=false;
        rigidbody.isKinematic=false;
        rigidbody.AddForce(dir);
        AddGameScore(killPoint);
        if(indicator!=null)
            Destroy(indicator);
    }
    
    /// <summary>
    /// Sends the bare point value. The overload below also carries the hit position inside a
    /// PointResult, and both use the same message name.
    /// </summary>
    public virtual void  AddGameScore (int point){
        recordManager.SendMessage("AddScoreObstacle",point);
    }

    public virtual void  AddGameScore (int point, Vector3 position){
        var pr=new PointResult();
        pr.point = point;
        pr.position = position;
        recordManager.SendMessage("AddScoreObstacle",pr);
    }

    public virtual void  PlayBulletHitSound (){
        if(soundManager==null) return;
        // Random.Range with ints excludes its maximum, so this gives -1 to 2, and -1 is clamped to
        // 0. Index 0 is chosen half the time, indexes 1 and 2 a quarter each, and bulletHitSounds
        // needs at least 3 entries.
        var n=Random.Range(0,4)-1;
        if(n<0) n=0;
        if(n>2) n=2;
        soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[n]);
    }
    
    public virtual void  PlayDeadSound (){
        if(soundManager==null) return;
        // Values 0 to 20: the ten values 11 to 20 pick index 0, and the eleven values 0 to 10 pick
        // index 1. deadSounds needs at least 2 entries.
        var n=Random.Range(0,21);
        if(n>10) n=0;
        else n=1;
        soundManager.SendMessage("PlaySoundEffect", deadSounds[n]);
    }
    
    public virtual void  PlayRushHitSound (){
        if(soundManager==null) return;
        // Same 10-to-11 split as PlayDeadSound, used to pick between the first two rushSounds.
        var n=Random.Range(0,21);
        if(n>10) n=0;
        else n=1;
        soundManager.SendMessage("PlaySoundEffect", rushSounds[n]);
    }

    /// <summary>
    /// Runs once as the obstacle appears: it vibrates the device if vibration is enabled and plays
    /// the warning sound.
    /// </summary>
    public virtual void Start()
    {
        bool isAcitveVibrate = true;
        
        if (GameSceneInfo.UseVibrate == isAcitveVibrate)
        {
            Handheld.Vibrate();
        }
        
        soundManager.SendMessage("PlaySoundEffect", warningSound);
        var source = GetComponent(typeof(AudioSource)) as AudioSource;
        // If effect sounds are off in the options, the AudioSource on this object is disabled. The
        // warning sound itself is played by the SoundManager, not by this AudioSource.
        if(!MyInfo.gGameOptionInfo.mEffectSound)
            source.enabled = false;
    }

}
