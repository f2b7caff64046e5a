/*
 * Drives one egg enemy: it waits, runs forward along +z toward a checkpoint, and is removed when
 * it is killed, knocked out of the field, or passes the checkpoint. Awake finds the managers by
 * name and Start sets HP from the player's bullet damage. Each frame Update moves the enemy or
 * runs the knock-out timers. OnTriggerEnter applies damage or a knock-out for each kind of
 * collider and ends with one shared death check. Score, item drops and sounds are passed to the
 * record, item and sound managers through SendMessage, and nowTime is shared by the wait, move and
 * knock-out phases.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyEgg : MonoBehaviour
{
    public int type;
    public int level;
    public int HP;
    public int maxHP;
    public int Point;
    public GameObject model;
    public Transform checkPoint;
    public float moveSpeed = 1.0f;
    public float moveSpeedMax = 4.0f;
    public bool isOut = false;
    private bool isDead;
    public float outTime = 0.7f;
    public Vector3 outDir;
    public float outPower;
    public float outItemTime = 0.5f;
    public bool isOutItemSpawn = false;
    public bool isSlow = false;                         //슬로우 상태인지
    public bool isSlowHit = false;                      //슬로우에 공격을 받았는지

    public float nowTime;                               //현재 시간
    public float waitTime = 2.0f;                       //생성 후 대기하는 시간

    public float tempGauge;
    public GameObject gaugePanel;                       //체력 게이지 패널
    public Transform effectHit;                         //공격효과
    public Transform effectDie;                         //소멸효과
    public GameObject effectSlow;                       //슬로우 효과
    public GameObject effectChange;                     //변신 효과
    public GameObject itemCoinGold;                     //골드 아이템
    public GameObject itemCoinSilver;                   //실버 아이템
    public GameObject itemCoinBronze;                   //브론즈 아이템
    public GameObject itemJewelRuby;                    //루비 보석 아이템
    public GameObject itemJewelEmerald;                 //에메랄드 보석 아이템
    public GameObject itemJewelSapphire;                //사파이어 보석 아이템
    public GameObject itemJewelDiamond;                 //다이아몬드 보석 아이템
    public GameObject itemManager;                      //아이템 매니저 객체

    public int coinRate = 0;                            //코인 드랍률
    public int itemRate = 0;                            //아이템 드랍률
    public int itemSpawnType = 0;                       //아이템 스폰 타입

    public GameObject recordManager;                    //기록매니저 객체
    public float closeCombo15;                          //근접 콤보 기준
    public float closeCombo2;                           //근접 콤보 기준
    public GameObject bonusEffect15;                    //근접 콤보 이팩트
    public GameObject bonusEffect2;                     //근접 콤보 이팩트 

    public GameObject soundManager;                     //사운드 매니저
    public AudioClip[] bulletHitSounds;                 //총알 공격 사운드
    public AudioClip[] deadSounds;                      //죽는 사운드
    public AudioClip[] outSounds;                       //튕겨져 나가는 사운드
    public AudioClip[] rushSounds;                      //밀림 공격 사운드

    // Use this for initialization
    public virtual void Awake()
    {
        //초기화
        GameObject m = GameObject.Find("EnemyManager");
        //체크 포인트 설정
        checkPoint = m.transform.Find("CheckPoint");
        // Each manager lookup only logs an error when it fails; checkPoint, itemManager and
        // recordManager are still used later without further checks.
        if (checkPoint == null)
            Debug.LogError("EnemyFrog::Awake() - checkPoint is NULL!");
        //아이템 매니저 참조
        itemManager = GameObject.Find("ItemManager");
        if (itemManager == null)
            Debug.LogError("Enemy::Awake() - itemManager is NULL!");
        //기록매니저 참조
        recordManager = GameObject.Find("RecordManager");
        if (recordManager == null)
            Debug.LogError("Enemy::Awake() - recordManager is NULL!");
        //사운드 매니저 참조
        soundManager = GameObject.Find("SoundManager");
        if (soundManager == null)
            Debug.LogError("EnemyFrog::Awake() - soundManager is NULL!");
        //꽝 날아갈 방향 타격시 참조할 방향입니다.
        outDir.x = Random.Range(-3.0f, 3.0f);
        outDir.y = Random.Range(4.0f, 8.0f);
        outDir.z = Random.Range(-8.0f, -4.0f);
        //날아갈 힘값
        outPower = Random.Range(80.0f, 100.0f);
        //시간 초기화
        nowTime = 0;
    }

    // Use this for initialization
    public virtual void Start()
    {
        if (model == null)
            Debug.LogError("EnemyFrog::Awake - model is null");
        model.animation.CrossFade("run");
        // A full-health enemy takes three player bullets. Each hit through TakeDamage subtracts
        // BulletDamage, so with BulletDamage 10, HP goes 30, 20, 10, 0.
        HP = GameSceneInfo.BulletDamage * 3;
        // maxHP is the denominator of the gauge ratio in TakeDamage.
        maxHP = HP;
        nowTime = 0;
        // The combo thresholds are computed once here, so later changes to the scene values do not
        // affect an enemy that is already spawned.
        CheckCloseCombo();
    }
	
    // Update is called once per frame
    public virtual void Update()
    {
        //멈춤 상태일경우 or 죽음 상태일경우 로직업데이트 하지 않기
        if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE
            || (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH)
            return;

        // Hit and attack clips are queued with PlayNow. Once a clip finishes, this line returns
        // the model to the run loop.
        if(!model.animation.isPlaying) model.animation.CrossFade("run");

        //대기 시간이 지나면 전진
        if (isOut)
        {
            // nowTime was reset by the knock-out coroutine, so the item drops 0.5 s after the
            // knock and the object is destroyed at 0.7 s. The isOutItemSpawn flag keeps the drop
            // to a single spawn.
            if (!isOutItemSpawn && nowTime > outItemTime)
            {
                isOutItemSpawn = true;
                SpawnItem();
            }
            if (nowTime > outTime)
                Destroy(gameObject);
        }
        else if (nowTime > waitTime)
        {
            // PlaySpeed is stored encrypted and decrypted each frame. The per-frame step is the
            // global play speed times this enemy's own speed times the frame time.
            float temp = transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * moveSpeed * Time.deltaTime;
            transform.position = new Vector3(transform.position.x, transform.position.y, temp);

            // The acceleration is per frame, not per second. From 1.0 it reaches the cap of 4.0
            // after about 30 updates, and it can pass the cap by up to 0.1.
            if (moveSpeed < moveSpeedMax)
                moveSpeed += 0.1f;
        }

        //체크포인트 도달시 이펙트 출력 후 오브젝트 제거
        if (transform.position.z > checkPoint.position.z)
        {
            // The die effect is placed at y = 1 whatever the enemy's height. Passing the
            // checkpoint this way adds no score and drops no item.
            Vector3 temp = transform.position;
            temp.y = 1;
            Instantiate(effectDie, temp, Quaternion.identity);
            Destroy(gameObject);
        }


        //시간 합산
        nowTime += Time.deltaTime;
    }

    //충돌 시 발생하는 이벤트
    public virtual void OnTriggerEnter(Collider other)
    {
        // A knocked-out enemy ignores all further triggers, so it cannot score or drop items
        // twice.
        if(isOut)
            return;

        //러쉬 상태 비교값
        bool successEvent = true;

        if (other.tag == "Bullet")
        {
            Instantiate(effectHit, other.transform.position, Quaternion.identity);
            PlayBulletHitSound();
            TakeDamage(GameSceneInfo.BulletDamage);
        }

        //적사용총알
        else if (other.tag == "FriendBullet")
        {
            model.animation.CrossFadeQueued("hit", 0.2f, QueueMode.PlayNow);
            Instantiate(effectHit, other.transform.position, Quaternion.identity);
            FriendBullet friendDamage = null;
            friendDamage = (FriendBullet)other.GetComponent(typeof(FriendBullet));
            if (friendDamage != null)
            {
                switch(friendDamage.friendBulletType)
                {
                    //노말 타입 총알
                    case eFriendBulletType.Normal:
                        // Damage from friend bullets changes HP directly and does not update the
                        // gauge panel. Death is handled by the check at the end of this method.
                        HP = (int)(HP - friendDamage.shotDamage);
                        break;
                    //슬로우 타입 총알
                    case eFriendBulletType.Slow:
                        // Each slow hit halves the speed while it is above 0.2. Update keeps
                        // adding 0.1 per frame, so the halved speed climbs back toward
                        // moveSpeedMax.
                        if (moveSpeed != 0 && moveSpeed > 0.2f)
                            moveSpeed = moveSpeed / 2;

                        // isSlowHit is never cleared, so the slowed run animation and the attached
                        // slow effect are applied only on the first slow hit.
                        if (!isSlowHit)
                        {
                            isSlowHit = true;
                            model.animation["run"].speed = 0.4f;
                            model.animation.CrossFade("run", 0.2f);

                            Vector3 temp = transform.position;
                            GameObject obj = (GameObject)Instantiate(effectSlow, temp, Quaternion.identity);
                            obj.transform.parent = transform;
                        }                      
                        break;
                    //스플레시 타입 총알
                    case eFriendBulletType.Splash:
                        HP = (int)(HP - friendDamage.shotDamage);
                        break;
                    //충격파 타입 총알
                    case eFriendBulletType.Shockwave:
                        HP = (int)(HP - friendDamage.shotDamage);
                        break;
                    //체인지 타입 총알
                    case eFriendBulletType.Change:
                        // A Change bullet turns the enemy into an item at once. It skips the HP
                        // check, and shotDamage is reused as the drop chance in percent.
                        GameObject gm = GameObject.FindGameObjectWithTag("GameManager");
                        gm.SendMessage("AddEventCount", 1);
                        Instantiate(effectChange, other.transform.position, Quaternion.identity);
                        AddGameScore(this.Point);
                        SpawnItemInChange((int)friendDamage.shotDamage);
                        PlayDeadSound();
                        Destroy(gameObject);
                        break;
                }
            }
        }

        //미사일
        else if (other.tag == "Friend")
        {
            //이펙트 출력
            Instantiate(effectHit, other.transform.position, Quaternion.identity);
            FriendRush friendRush = null;
            //데미지 배율 처리
            friendRush = (FriendRush)other.GetComponent(typeof(FriendRush));
            if (friendRush != null)
            {
                // Only rushes in Attack mode hurt. A RushFarmer subtracts rushDamage, and any
                // other friend type scores and knocks the enemy out at once.
                if (friendRush.rushType == eRushType.Attack)
                {
                    //미사일은 데미지를 입게함
                    if (friendRush.FriendType == eFriendType.RushFarmer)
                        HP -= friendRush.rushDamage;
                    //포탄은 바로 죽임
                    else
                    {
                        AddGameScore(this.Point);
                        StartCoroutine(OutAwayDefault());
                    }

                    model.animation.CrossFadeQueued("hit", 0.2f, QueueMode.PlayNow);
                    PlayRushHitSound();
                }
            }

            //밀림 방어
            FriendDef friendDef = null;
            // This check runs whether or not a FriendRush component was found, so a collider
            // carrying both components triggers both branches.
            friendDef = (FriendDef)other.GetComponent(typeof(FriendDef));
            if (friendDef != null)
            {
                AddGameScore(this.Point);
                StartCoroutine(OutAwayDefault());
            }
        }

        //장애물
        else if (other.tag == "Obstacle")
        { 
            //장애물의 충돌시 특별한 이벤트 X
        }

        //플레이어
        else if (other.tag == "Player")
        {
            Player player = null;
            player = (Player)other.GetComponent(typeof(Player));
            if (player != null)
            {
                //플레이어가 러쉬 도중이면 죽임
                if (player.isRush == successEvent)
                {
                    AddGameScore(this.Point);
                    StartCoroutine(OutAwayDefault());
                    PlayRushHitSound();
                }
                //플레이어가 러쉬 도중이 아니면 수비 애니메이션 출력
                else
                {
                    model.animation.CrossFadeQueued("attack", 0.2f, QueueMode.PlayNow);
                }
            }

        }

        else if (other.tag == "Boom")
        {
            AddGameScore(this.Point);
            StartCoroutine(OutAwayDefault());
        }

        else if (other.tag == "SlowField")
        {
            
        }

        // isDead guards against a second death in the frame before Destroy takes effect. The
        // effect spawns at the collider's position, not the enemy's.
        if (HP <= 0 && !isDead)
        {
            isDead = true;
            GameObject gm = GameObject.FindGameObjectWithTag("GameManager");
            gm.SendMessage("AddEventCount", 1);
            Instantiate(effectDie, other.transform.position, Quaternion.identity);
            AddGameScore(this.Point);
            SpawnItem();
            PlayDeadSound();
            Destroy(gameObject);
        }
    }

    //데미지
    public virtual void TakeDamage(int damage)
    {
        // The health gauge stays hidden until the first player-bullet hit.
        if (!gaugePanel.active)
            gaugePanel.SetActive(true);

        HP -= damage;

        // This gives the remaining health as a fraction; for example 20 / 30 leaves 0.667 of the
        // gauge. After an overkill the ratio can go negative.
        tempGauge = (float)HP / (float)maxHP;
        gaugePanel.SendMessage("SetGauge", tempGauge);
    }

    //충돌체가 벗어나는 순간에 발생
    public virtual void OnTriggerExit(Collider other)
    {
    }

    //게임 점수 추가
    public virtual void AddGameScore(int point)
    {
        PointResult temp = new PointResult();

        temp.position = transform.position;
        // closeCombo2 is tested first, so a position past both thresholds gets the double bonus.
        // With Point 10, the score is 20 past closeCombo2 and 15 past closeCombo15.
        if (transform.position.z >= closeCombo2)
        {
            Instantiate(bonusEffect2, transform.position, Quaternion.identity);
            temp.point = point * 2;
        }
        else if (transform.position.z >= closeCombo15)
        {
            Instantiate(bonusEffect15, transform.position, Quaternion.identity);
            // 2.0f keeps the factor at 1.5; integer division 3 / 2 would give 1.
            temp.point = point * (3 / 2.0f);
        }
        else
            temp.point = point;

        //기록 매니저의 함수 호출
        recordManager.SendMessage("AddScoreEnemy", temp);

        // Every scoring path also counts one egg kill.
        recordManager.SendMessage("KillEnemyEgg");
    }

    //근접 콤보에 대한 조건 확인
    public virtual void CheckCloseCombo()
    {
        float temp = 0;
        //근접콤보 1.5배
        closeCombo15 = GameSceneInfo.CloseCombo15;
        //추가 근접 거리가 있다면
        if (GameSceneInfo.SA_IncCloseComboDistance > 0)
        {
            // The skill value is a percentage increase. For example, CloseCombo15 = 10 with
            // SA_IncCloseComboDistance = 20 gives 10 + 2 = 12.
            temp = closeCombo15 * GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
            closeCombo15 += temp;
        }

        //근접콤보 2배
        closeCombo2 = GameSceneInfo.CloseCombo2;
        //추가 근접 거리가 있다면
        if (GameSceneInfo.SA_IncCloseComboDistance > 0)
        {
            temp = closeCombo2 * GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
            closeCombo2 += temp;
        }
    }

    //필드 튕김
    public virtual IEnumerator OutAwayDefault()
    {
        // Setting isOut blocks new triggers and starts the Update timers. Turning off the trigger
        // and kinematic flags hands the body to physics so the force can throw it.
        isOut = true;
        nowTime = 0;
        this.collider.isTrigger = false;
        this.rigidbody.isKinematic = false;
        this.rigidbody.AddForce(this.outDir * this.outPower);
        // The sound plays 0.2 s after the knock.
        yield return new WaitForSeconds(0.2f);
        PlayOutSound();
    }

    //XZ 튕김(노느중)
    public virtual IEnumerator OutAway(Vector3 dir)
    {
        // Same as OutAwayDefault, except the caller supplies the full force vector instead of
        // outDir times outPower.
        isOut = true;
        nowTime = 0;
        this.collider.isTrigger = false;
        this.rigidbody.isKinematic = false;
        this.rigidbody.AddForce(dir);
        yield return new WaitForSeconds(0.2f);
        PlayOutSound();
    }

    //아이템 생성
    public virtual void SpawnItem()
    {
        ItemSpawnInfo temp = new ItemSpawnInfo();

        // The drop decision is left to the item manager. isOut lets it tell a knock-out drop from
        // a kill drop.
        temp.spawnType = itemSpawnType;
        temp.itemRate = itemRate;
        temp.coinRate = coinRate;
        temp.jewelType = GetDropJewelType();
        temp.position = transform.position;
        temp.isOut = isOut;

        itemManager.SendMessage("SpawnItemByInfo", temp);
    }

    //아이템 생성 - 체인지 이펙트 공격 시 필드 아이템 생성
    public virtual void SpawnItemInChange(int rate)
    {
        // Random.Range over ints excludes 100, so temp runs 0 to 99. A rate of 30 passes for 0 to
        // 30, a 31% chance.
        int temp = Random.Range(0, 100);
        if (temp > rate)
            return;

        GameObject item = null;

        temp = Random.Range(0, 100);
        // Values 0 to 69 give a gold coin, 70% of drops; the rest give a jewel chosen by level.
        if (temp < 70)          // 0.7
        {
            item = (GameObject)Instantiate(itemCoinGold, transform.position, Quaternion.identity);
            item.SendMessage("AllowMove", false);
            item.SendMessage("SetJumpPos", new Vector3(0, 0, 0));
        }
        else
        {
            // GetDropJewelType always returns one of the four jewel values tested below.
            temp = GetDropJewelType();
            if (temp == (int)eDropItemType.JewelRuby)
                item = (GameObject)Instantiate(itemJewelRuby, transform.position, Quaternion.identity);
            else if (temp == (int)eDropItemType.JewelEmerald)
                item = (GameObject)Instantiate(itemJewelEmerald, transform.position, Quaternion.identity);
            else if (temp == (int)eDropItemType.JewelSapphire)
                item = (GameObject)Instantiate(itemJewelSapphire, transform.position, Quaternion.identity);
            else if (temp == (int)eDropItemType.JewelDiamond)
                item = (GameObject)Instantiate(itemJewelDiamond, transform.position, Quaternion.identity);

            item.SendMessage("AllowMove", false);
            item.SendMessage("SetJumpPos", new Vector3(0, 0, 0)); 
        }
    }

    //드랍할 보석타입 결정
    public virtual int GetDropJewelType()
    {
        //35 이하는 루비
        if (level <= GameInfo.spawnJewelLv)
        {
            return (int)eDropItemType.JewelRuby;
        }
        //36은 에메랄드
        else if (level > (GameInfo.spawnJewelLv) && level <= (GameInfo.spawnJewelLv + 1))
        {
            // Because level is an int, each middle band holds exactly one level, spawnJewelLv + 1
            // or + 2. Every level above that drops a diamond.
            return (int)eDropItemType.JewelEmerald;
        }
        //37은 사파이어
        else if (level > (GameInfo.spawnJewelLv + 1) && level <= (GameInfo.spawnJewelLv + 2))
        {
            return (int)eDropItemType.JewelSapphire;
        }
        //나머지는 다이아
        else
        {
            return (int)eDropItemType.JewelDiamond;
        }

    }

    public virtual void PlayBulletHitSound()
    {
        //사운드 매니저 초기화 실패시 사운드 재생하지 않음
        if (soundManager == null)
            return;

        // This yields -1 to 3 excluded, so -1 to 2, and -1 is raised to 0. Clip 0 plays half the
        // time and clips 1 and 2 a quarter each, so the array needs at least three clips.
        int tempRand = Random.Range(0, 4) - 1;
        //예외처리
        if (tempRand < 0)
            tempRand = 0;
        if (tempRand > 2)
            tempRand = 2;

        soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[tempRand]);
    }

    public virtual void PlayDeadSound()
    {
        //사운드 매니저 초기화 실패시 사운드 재생하지 않음
        if (soundManager == null)
            return;

        // Values 11 to 20 pick clip 0 (10 of 21) and 0 to 10 pick clip 1 (11 of 21). The array
        // needs at least two clips.
        int temp = Random.Range(0, 21);
        if (temp > 10)
            temp = 0;
        else
            temp = 1;

        soundManager.SendMessage("PlaySoundEffect", deadSounds[temp]);
    }

    public virtual void PlayOutSound()
    {
        //사운드 매니저 초기화 실패시 사운드 재생하지 않음
        if (soundManager == null)
            return;
  
        // Same 10-in-21 against 11-in-21 split between two clips as the death sound.
        int temp = Random.Range(0, 21);
        if (temp > 10)
            temp = 0;
        else
            temp = 1;

        soundManager.SendMessage("PlaySoundEffect", outSounds[temp]);
    }

    public virtual void PlayRushHitSound()
    {
        //사운드 매니저 초기화 실패시 사운드 재생하지 않음
        if (soundManager == null)
            return;

        // Same two-clip split again, used for rush and bomb-like knock hits.
        int temp = Random.Range(0, 21);
        if (temp > 10)
            temp = 0;
        else
            temp = 1;

        soundManager.SendMessage("PlaySoundEffect", rushSounds[temp]);
    }
}
