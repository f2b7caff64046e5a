/*
 * Drives one tutorial obstacle from its appearance until it is removed. Each unpaused frame it
 * slides along z by the decrypted shared distance delta. When it passes the check point found
 * under the TutorialObstacleManager object, it reports one success to the tutorial manager and
 * removes itself. A rushing player, a bomb or a friend knocks it away with a physics force, and it
 * is destroyed outTime seconds later. Bullet hits add score, play a sound and change Mushroom or
 * Snowman obstacles. Awake caches the check point, collider and managers that Update and the hit
 * handlers rely on.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialObstacleFixed : MonoBehaviour
{
    public eObstacleFixedType obstacleType;
    public int killPoint;
    public int bulletPoint;
    public GameObject model;
    public Transform checkPoint;
    public GameObject effectHit;
    public GameObject effectDie;
    public GameObject risingEffect;
    public SphereCollider sphere;
    public bool isOut;
    public float outTime;
    public Vector3 outDir;
    public float outPower;
    public float nowTime;
    public int snowCount;
    public GameObject snowEffect;
    public GameObject obstacleUI;
    public GameObject tutorialManager;
    public GameObject soundManager;
    public AudioClip[] bulletHitSounds;
    public AudioClip[] deadSounds;
    public AudioClip[] rushSounds;
    public TutorialObstacleFixed()
    {
        outTime = 0.7f;
        snowCount = 3;
    }
    public void Awake()
    {
        if (model == null)
        {
            Debug.LogError("TutorialObstacleFixed::Awake - model is null.");
        }
        // The check point is a child named CheckPoint under the TutorialObstacleManager object,
        // and Update compares z positions against it.
        GameObject manager = GameObject.Find("TutorialObstacleManager");
        checkPoint = manager.transform.Find("CheckPoint");
        if (checkPoint == null)
        {
            Debug.LogError("TutorialObstacleFixed::Awake - checkPoint is null.");
        }
        sphere = (SphereCollider) this.GetComponent(typeof(SphereCollider));
        if (sphere == null)
        {
            Debug.LogError("TutorialObstacleFixed::Awake - sphere is null.");
        }
        tutorialManager = GameObject.Find("TutorialManager");
        if (tutorialManager == null)
        {
            Debug.LogError("TutorialObstacleFixed::Awake - tutorialManager is null.");
        }
        soundManager = GameObject.Find("SoundManager");
        if (soundManager == null)
        {
            Debug.LogError("TutorialObstacleFixed::Awake() soundManager is NULL!");
        }
        // The knock-away vector is chosen once, here: x in -3..3, y in 8..12, z in -8..-4, scaled
        // by a power of 80..120. For example, (1, 10, -6) with power 100 gives a force of (100,
        // 1000, -600).
        outDir.x = UnityEngine.Random.Range(-3.0f, 3.0f);
        outDir.y = UnityEngine.Random.Range(8.0f, 12.0f);
        outDir.z = UnityEngine.Random.Range(-8.0f, -4.0f);
        outPower = UnityEngine.Random.Range(80.0f, 120.0f);
        nowTime = 0;
    }
    /// <summary>
    /// Snowmen are left still here, because their dead01 and dead02 clips are started only by
    /// SnowmanHit.
    /// </summary>
    public void Start()
    {
        if(obstacleType != eObstacleFixedType.Snowman)
            model.animation.Play();
    }
    public void Update()
    {
        bool basis11 = true;
        if (TutorialManager.isPause == basis11)
        {
            return;
        }
        // While not knocked away, the obstacle advances along z by the decrypted per-frame
        // distance; passing the check point behind the player counts as one success and removes
        // it.
        if (isOut == false)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta));
            if (transform.position.z > checkPoint.position.z)
            {
                tutorialManager.SendMessage("AddSuccessCount", 1);
                Vector3 pos = transform.position;
                pos.y = 1;
                Instantiate(effectDie, pos, Quaternion.identity);
                Destroy(gameObject);
            }
        }
        else
        {
            // nowTime is increased after the check, so the obstacle is destroyed on the first
            // frame where the time gathered before that frame reaches outTime (0.7 s by default).
            if(nowTime >= outTime)
            {
                Instantiate(effectDie, transform.position, Quaternion.identity);
                PlayDeadSound();
                Destroy(gameObject);
            }
            nowTime += Time.deltaTime;
        }
    }
    /// <summary>
    /// Contacts are checked by tag in the order Player, Boom, Friend, Bullet, FriendBullet, and any
    /// other tag is ignored. A player knocks the obstacle away only while isRush is set, and a
    /// Friend only when it carries a FriendDef. Bullets never remove the obstacle.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        bool basis12 = true;
        if (other.tag == "Player")
        {
            Player script = null;
            script = (Player) other.GetComponent(typeof(Player));
            if (script != null)
            {
                if (script.isRush == basis12)
                {
                    OutAwayDefault();
                    PlayRushHitSound();
                }
            }
        }
        else
        {
            if (((other.tag == "Boom")))
            {
                OutAwayDefault();
            }
            else
            {
                if (other.tag == "Friend")
                {
                    FriendDef script = null;
                    script = (FriendDef) other.GetComponent(typeof(FriendDef));
                    if (script != null)
                    {
                        OutAwayDefault();
                    }
                }
                else
                {
                    if (other.tag == "Bullet")
                    {
                        // Bullet and FriendBullet hits are handled the same way: a hit effect at
                        // the bullet, score with a floating label, the type-specific reaction,
                        // then a sound.
                        Instantiate(effectHit, other.transform.position, Quaternion.identity);
                        AddGameScore(bulletPoint, other.transform.position);
                        if(obstacleType == eObstacleFixedType.Mushroom)
                        {
                            // A mushroom grows 10% per hit while its own clip is not playing and
                            // its y scale is at most 1. From 0.8 it goes to 0.88, then 0.968, then
                            // 1.0648, and then stops growing.
                            if (!model.animation.IsPlaying("g_obstacle_mushroom"))
                            {
                                if(transform.localScale.y <= 1.0f)
                                    transform.localScale = transform.localScale * 1.1f;
                            }
                        }
                        else if(obstacleType == eObstacleFixedType.Snowman)
                        {
                            SnowmanHit();
                        }
                        PlayBulletHitSound();
                    }
                    else
                    {
                        if (other.tag == "FriendBullet")
                        {
                            Instantiate(effectHit, other.transform.position, Quaternion.identity);
                            AddGameScore(bulletPoint, other.transform.position);
                            if(obstacleType == eObstacleFixedType.Mushroom)
                            {
                                if (!model.animation.IsPlaying("g_obstacle_mushroom"))
                                {
                                    if(transform.localScale.y <= 1.0f)
                                        transform.localScale = transform.localScale * 1.1f;
                                }
                            }
                            else if(obstacleType == eObstacleFixedType.Snowman)
                            {
                                SnowmanHit();
                            }
                            PlayBulletHitSound();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Switches the obstacle from scripted to physical motion. With the trigger off and the
    /// rigidbody non-kinematic, AddForce applies the vector chosen in Awake. isOut makes Update
    /// stop moving the obstacle and start the removal timer.
    /// </summary>
    public void OutAwayDefault()
    {
        isOut = true;
        collider.isTrigger = false;
        rigidbody.isKinematic = false;
        rigidbody.AddForce(outDir * outPower);
    }
    public void RisingEffect(bool flag)
    {
        if (risingEffect != null)
        {
            risingEffect.SetActive(false);
        }
    }
    /// <summary>
    /// The score is stored encrypted in GameSceneInfo, so it is decrypted, increased and encrypted
    /// again. The position overload also spawns obstacleUI at that point and sends it SetText, for
    /// example "+10" for a point value of 10.
    /// </summary>
    public void AddGameScore(int point)
    {
        int tempScore = JTool.DecryptInt(GameSceneInfo.PlayScore);
        tempScore += point;
        GameSceneInfo.PlayScore = JTool.EncryptInt(tempScore);
    }
    public void AddGameScore(int point, Vector3 position)
    {
        int tempScore = JTool.DecryptInt(GameSceneInfo.PlayScore);
        tempScore += point;
        GameSceneInfo.PlayScore = JTool.EncryptInt(tempScore);
        GameObject obj = (GameObject) Instantiate(obstacleUI, position, Quaternion.identity);
        obj.SendMessage("SetText", "+" + point);
    }
    /// <summary>
    /// A snowman loses one visible layer per accepted hit. At snowCount 3 the g_obstacle_snowman3
    /// part is hidden and dead01 plays; at 2 the g_obstacle_snowman2 part is hidden and dead02
    /// plays; at 1 nothing changes. Hits that land while either clip is playing are ignored, so a
    /// burst of bullets removes only one layer at a time.
    /// </summary>
    public void SnowmanHit()
    {
        bool basis13 = true;
        if (model.animation.IsPlaying("dead01") == basis13)
        {
            return;
        }
        if (model.animation.IsPlaying("dead02") == basis13)
        {
            return;
        }
        Transform child = null;
        SphereCollider sphere = (SphereCollider) this.GetComponent(typeof(SphereCollider));
        if (snowCount == 2)
        {
            child = searchChild(model.transform, "g_obstacle_snowman2");
            if (child != null)
            {
                child.gameObject.renderer.enabled = false;
            }
            snowCount--;
            model.animation.CrossFade("dead02");
            snowEffect.SetActive(true);
        }
        else
        {
            if (snowCount == 3)
            {
                child = searchChild(model.transform, "g_obstacle_snowman3");
                if (child != null)
                {
                    child.gameObject.renderer.enabled = false;
                }
                snowCount--;
                model.animation.CrossFade("dead01");
                snowEffect.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Depth-first search in child order: each child's name is compared before its descendants are
    /// searched, and the first match ends the search. The starting transform itself is never
    /// compared, and null is returned when no descendant has the name.
    /// </summary>
    public Transform searchChild(Transform childTrans, string compareName)
    {
        int i = 0;
        Transform trans = null;
        Transform retTemp = null;
        for (i = 0; i < childTrans.GetChildCount(); i++)
        {
            trans = childTrans.GetChild(i);
            if (trans.name.Equals(compareName))
            {
                retTemp = trans;
                break;
            }
            else
            {
                if (trans.GetChildCount() > 0)
                {
                    trans = searchChild(trans, compareName);
                    if (trans != null)
                    {
                        retTemp = trans;
                        break;
                    }
                }
            }
        }
        return retTemp;
    }
    /// <summary>
    /// Random.Range(0, 4) gives 0 to 3, and after subtracting one and clamping, both 0 and 1 map to
    /// index 0. So clip 0 plays half the time and clips 1 and 2 a quarter each, which needs at
    /// least three entries in bulletHitSounds.
    /// </summary>
    public void PlayBulletHitSound()
    {
        if (soundManager == null) return;
        int rand = UnityEngine.Random.Range(0, 4);
        --rand;
        if(rand < 0) rand = 0;
        if(rand > 2) rand = 2;
        soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[rand]);
    }
    /// <summary>
    /// Range(0, 21) gives 0 to 20. The ten values 11..20 pick clip 0 and the eleven values 0..10
    /// pick clip 1, so deadSounds needs two entries. PlayRushHitSound uses the same split over
    /// rushSounds.
    /// </summary>
    public void PlayDeadSound()
    {
        if (soundManager == null) return;
        int rand = UnityEngine.Random.Range(0, 21);
        if (rand > 10) rand = 0;
        else rand = 1;
        soundManager.SendMessage("PlaySoundEffect", deadSounds[rand]);
    }
    public void PlayRushHitSound()
    {
        if (soundManager == null) return;
        int rand = UnityEngine.Random.Range(0, 21);
        if (rand > 10) rand = 0;
        else rand = 1;
        soundManager.SendMessage("PlaySoundEffect", rushSounds[rand]);
    }
    public void Main() {}
}
