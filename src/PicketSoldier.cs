/*
 * Drives one picket soldier that moves along +z each frame and is removed with an effect once it
 * passes the EnemyManager's CheckPoint. OnTriggerEnter sorts hits by the other collider's tag.
 * Bullets drain HP and drop coins, while rush attacks, defenders, the rushing player and bombs
 * score and launch it away through OutAwayDefault. Once launched, isOut stops movement and further
 * hits, and Update destroys it after outTime. Scores go through AddGameScore, which multiplies the
 * point when the soldier is close enough. CheckCloseCombo widens those thresholds from skill
 * values.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// PicketSoldier : ピケットソルジャーの動作（生成、移動、消滅）
/// </summary>
public class PicketSoldier : MonoBehaviour
{
    //ピケットソルジャーのHP
    public int HP;
    public int maxHP;
    public int point;

    //ピケットソルジャーのエフェクトモデル
    public GameObject model;
    public GameObject modelSub;
    public Transform checkPoint;

    //ピケットソルジャーの移動速度
    public float moveSpeed = 1.2f;
    /// <summary>
    /// Seconds since launch; OutAwayDefault resets it and Update compares it with outTime.
    /// </summary>
    public float nowTime;

    /// <summary>
    /// Set once launched; after that the soldier ignores triggers and only waits to be destroyed.
    /// </summary>
    public bool isOut;
    /// <summary>
    /// Guards the death branch so overlapping triggers cannot count the kill twice.
    /// </summary>
    private bool isDead;
    public float outTime = 0.7f;
    /// <summary>
    /// Randomised in Awake so each launched soldier flies off in a different direction.
    /// </summary>
    public Vector3 outDir;
    public float outPower;

    //弾に当たった時のエフェクト
    public Transform effectHit;

    //死亡時のエフェクト
    public Transform effectDie;

    /// <summary>
    /// Download handle for the friend picture; null until SetFriendImageURL starts.
    /// </summary>
    public WWW friendImage;
    public string friendImagePath;

    //GoldCoinオブジェクト
    public GameObject coinGold;
    //SilverCoinオブジェクト
    public GameObject coinSilver;
    //BronzeCoinオブジェクト
    public GameObject coinBronze;

    public GameObject recordManager;

    //ボーナスポイント
    public float closeCombo15;
    /// <summary>
    /// Z thresholds for the x1.5 and x2 bonuses, filled by CheckCloseCombo at Start.
    /// </summary>
    public float closeCombo2;

    //ボーナスエフェクト
    public GameObject bonusEffect15;
    public GameObject bonusEffect2;

    //サウンド
    public GameObject soundManager;

    public AudioClip[] bulletHitSounds;
    public AudioClip[] deadSounds;
    public AudioClip[] outSounds;
    public AudioClip[] rushSounds;

    void Awake()
    {
        if (model == null) Debug.LogError("PicketSoldier::Awake - model is null");

        GameObject tmp = GameObject.Find ("EnemyManager");
        // The checkpoint is looked up under the EnemyManager object; its z is the point past which
        // the soldier is removed.
        checkPoint = tmp.transform.Find("CheckPoint");
        if (checkPoint == null) Debug.LogError ("PicketSoldier::Awake() - checkPoint is NULL!");

        recordManager = GameObject.Find("RecordManager");
        if (recordManager == null) Debug.LogError("Enemy::Awake() - recordManager is NULL!");

        soundManager = GameObject.Find("SoundManager");
        if (soundManager == null) Debug.LogError("PicketSoldier::Awake() - soundManager is NULL!");

        // Launch direction has y from 4 to 8 (upward) and z from -8 to -4, against the direction
        // of travel. The strength of 80 to 100 scales it in AddForce.
        outDir.x = Random.Range(-3f, +3f);
        outDir.y = Random.Range(+4f, +8f);
        outDir.z = Random.Range(-8f, -4f);

        outPower = Random.Range(80f, 100f);
        friendImage = null;
    }

    // Use this for initialization
    void Start()
    {
        // Health equals three bullets; e.g. BulletDamage 10 gives HP 30, which reaches 0 on the
        // third hit.
        HP = GameSceneInfo.BulletDamage * 3;
        maxHP = HP;
        // 近接ボーナス値取得、補正計算
        CheckCloseCombo();
    }

    // Update is called once per frame
    void Update()
    {
        if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE ||
            (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH ) return;

        if (!isOut)
        {
            // PlaySpeed is stored encrypted and decoded each frame.
            float speed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * moveSpeed * Time.deltaTime;

            //ピケットソルジャーを手前に動かす

            transform.position = 
                new Vector3(
                    transform.position.x,
                    transform.position.y,
                    transform.position.z + speed
                    );

            //チェックポイントを越えたら消滅
            if (transform.position.z > checkPoint.position.z)
            {
                // The removal effect is placed at height 1, not at the soldier's own y.
                Vector3 pos = transform.position;
                pos.y = 1.0f;
                Instantiate(effectDie, pos, Quaternion.identity);
                Destroy(gameObject);
            }
        }
        else
        {
            // Launched soldiers no longer move themselves; physics carries them until outTime
            // passes.
            nowTime += Time.deltaTime;

            if (nowTime >= outTime)
            {
                Instantiate(effectDie, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// ピケットソルジャーに対してのトリガー
    /// </summary>
    /// <param id="other"></param>
    void OnTriggerEnter(Collider other)
    {
        // Launched soldiers take no further hits, scores or coins.
        if(isOut)
            return;

        // Always true, so the Player branch only scores while the player is rushing.
        bool isRush = true;
        // Bullet and FriendBullet hits are handled the same way: a coin burst, a hit effect, and
        // one BulletDamage taken off HP.
        if (other.tag == "Bullet")
        {
            //コインを生成する
            HitCoin();

            //当たったエフェクトを生成
            Instantiate(effectHit, other.transform.position, Quaternion.identity);

            HP -= GameSceneInfo.BulletDamage;
        }
        else if (other.tag == "FriendBullet")
        {
            //コインを生成する
            HitCoin();

            //当たったエフェクトを生成
            Instantiate(effectHit, other.transform.position, Quaternion.identity);

            HP -= GameSceneInfo.BulletDamage;
        }
        else if (other.tag == "Friend")
        {
            Instantiate(effectHit, other.transform.position, Quaternion.identity);

            FriendRush friendRush = null;
            friendRush = (FriendRush)other.GetComponent(typeof(FriendRush));
            if (friendRush != null)
            {
                // Only attack-phase rushes count. The RushFarmer type deals bullet damage; any
                // other type scores and launches the soldier.
                if (friendRush.rushType == eRushType.Attack)
                {
                    if (friendRush.FriendType == eFriendType.RushFarmer)
                    {
                        HP -= GameSceneInfo.BulletDamage;
                    }
                    else
                    {
                        AddGameScore(point);
                        StartCoroutine(OutAwayDefault());
                    }
                    PlayRushHitSound();
                }
            }

            FriendDef friendDef = null;
            friendDef = (FriendDef)other.GetComponent(typeof(FriendDef));
            // Any FriendDef on the collider scores and launches, whatever the FriendRush check
            // above found.
            if (friendDef != null)
            {
                AddGameScore(point);
                StartCoroutine(OutAwayDefault());
            }
        }
        else if (other.tag == "Player")
        {
            Player player = null;
            player = (Player)other.GetComponent(typeof(Player));
            if (player != null)
            {
                if (player.isRush == isRush)
                {
                   AddGameScore(point);
                    StartCoroutine(OutAwayDefault());
                    PlayRushHitSound();
                }
            }
        }
        else if (other.tag == "Boom")
        {
            // Touching a Boom always scores and launches.
            AddGameScore(point);
            StartCoroutine(OutAwayDefault());
        }

        //HPが0になったら消滅
        if (HP <= 0 && !isDead)
        {
            // The kill runs once: score, a second coin burst, the dead sound, then the GameManager
            // is told of one event before the object is destroyed.
            isDead = true;
            //消滅エフェクトを生成
            Instantiate(effectDie, other.transform.position, Quaternion.identity);

            AddGameScore(point);
            HitCoin();

            PlayDeadSound();

            //敵削除（ゲーム全体に通知）
            GameObject tmp = GameObject.FindGameObjectWithTag("GameManager");
            tmp.SendMessage("AddEventCount", 1);
            Destroy(gameObject);

        }
    }

    public void AddGameScore(int pointValue)
    {
        PointResult pointResult = new PointResult();
        pointResult.position = transform.position;
        // The x2 threshold is checked first, so a soldier past both gets x2. E.g. closeCombo15 10
        // and closeCombo2 12: z 11 gives x1.5, z 13 gives x2.
        if (transform.position.z >= closeCombo2)
        {
            Instantiate(bonusEffect2, transform.position, Quaternion.identity);
            pointResult.point = point * 2f;
        }
        else if (transform.position.z >= closeCombo15)
        {
            Instantiate(bonusEffect15, transform.position, Quaternion.identity);
            pointResult.point = point * 1.5f;
        }
        else pointResult.point = point;
        recordManager.SendMessage("AddScoreEnemy", pointResult);
    }

    /// <summary>
    /// 近接ボーナス値補正
    /// </summary>
    public void CheckCloseCombo()
    {
        float value;

        value = 0;
        closeCombo15 = GameSceneInfo.CloseCombo15;
        if (GameSceneInfo.SA_IncCloseComboDistance > 0)
        {
        	// The skill widens each threshold by a percent of itself; e.g. CloseCombo15 of 10 with
        	// skill 20 becomes 12.
        	value = closeCombo15 * GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
        	closeCombo15 = closeCombo15 + value;
        }

        closeCombo2 = GameSceneInfo.CloseCombo2;
        if (GameSceneInfo.SA_IncCloseComboDistance > 0)
        {
            value = closeCombo2 * GameSceneInfo.SA_IncCloseComboDistance * 0.01f;
            closeCombo2 = closeCombo2 + value;
        }
    }

    public IEnumerator OutAwayDefault()
    {
        isOut = true;
        nowTime = 0;

        // Making the collider solid and the rigidbody dynamic hands the soldier to physics, so the
        // force below moves it.
        collider.isTrigger = false;
        rigidbody.isKinematic = false;

        rigidbody.AddForce(outDir * outPower);

        // The out sound plays a short delay after the launch.
        yield return new WaitForSeconds(0.2f);
        PlayOutSound();
    }

    /// <summary>
    /// コイン生成
    /// </summary>
    public void HitCoin()
    {
        int count;

        count = 0;

        // Integer Random.Range leaves out its upper bound, so Range(1, 2) always returns 1 and
        // each call drops one coin of each kind.
        count = Random.Range(1, 2);

        SpawnCoin(coinGold, count);

        count = Random.Range(1, 2);
        SpawnCoin(coinSilver, count);

        count = Random.Range(1, 2);
        SpawnCoin(coinBronze, count);
    }

    /// <summary>
    /// コイン生成
    /// </summary>
    /// <param id="coinObj"></param>
    /// <param id="count"></param>
    public void SpawnCoin(GameObject coinObj,int count)
    {
        Vector3 targetPos;
        targetPos = new Vector3();

        GameObject tmp = null;
        float speed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);

        for (int i = 0; i < count; i++)
        {
            // Each coin gets its own landing offset passed on through SetBound. E.g. PlaySpeed 5
            // puts z between -22 and -12; x is always between 0 and 8.
            targetPos.x = Random.Range(0f, 8f);
            targetPos.z = (speed * -2.4f) - Random.Range(0f, 10f);
            //生成する。
            tmp = (GameObject)Instantiate(coinObj, transform.position, Quaternion.identity);
            tmp.SendMessage("SetBound", targetPos);

        }
    }

	//Timing drop Picket's image
	public IEnumerator SetFriendImageURL(string imageURL)
	{

		// An empty URL is logged and the coroutine ends without making a request.
		if (imageURL.Length <= 0)
		{
			Debug.LogError("PicketSoldier::SetFriendImage - imageURL is incorrect.");
			yield break;
		}

		friendImage = new WWW(imageURL);
		
		// Yielding the WWW pauses the coroutine until the download finishes.
		yield return friendImage;
		
		if (friendImage == null)
		{
			Debug.LogError("PicketSoldier::SetFriendImage - friendImage is null.");
			yield break;
		}

		int countMaterials = modelSub.renderer.materials.Length;
		for (int i = 0; i < countMaterials; i++)
		{
			Debug.Log(modelSub.renderer.materials[i].name);
			
			// Only materials whose name contains item_picket02 get the downloaded texture; the
			// others keep theirs.
			if (modelSub.renderer.materials[i].name.Contains("item_picket02"))
				modelSub.renderer.materials[i].mainTexture = friendImage.texture;
		}
	}
    
    public void SetFriendImagePath(string path)
    {
        friendImagePath = path;
    }

    /// <summary>
    /// ピケットソルジャーのヒット音
    /// </summary>
    public void PlayBulletHitSound()
    {
        if (soundManager == null) return;

        int i;
        // Range(0,4)-1 gives -1 to 2, clamped to 0 to 2, so index 0 comes up twice as often (from
        // -1 and 0).
        i = Random.Range(0, 4) - 1;
        if (i < 0) i = 0;
        if (i > 2) i = 2;
        soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[i]);

    }

    /// <summary>
    ///  ピケットソルジャーの死亡時の音
    /// </summary>
    public void PlayDeadSound()
    {
        if (soundManager == null) return;

        int i;
        i = Random.Range(0, 21);
        // Range gives 0 to 20: values 11 to 20 pick clip 0 and 0 to 10 pick clip 1, close to an
        // even split.
        if (i > 10) i = 0;	// png
        else i = 1;	// so-so
        soundManager.SendMessage("PlaySoundEffect", deadSounds[i]);
    }

    /// <summary>
    /// ピケットソルジャーの通過時の音
    /// </summary>
    public void PlayOutSound()
    {
        if (soundManager == null) return;

        int i;
        i = Random.Range(0, 21);
        // Same near-even split as PlayDeadSound between the two out clips.
        if (i > 10) i = 0;	// oh..
        else i = 1;	//nice
        soundManager.SendMessage("PlaySoundEffect", outSounds[i]);
    }

    /// <summary>
	/// ピケットソルジャーのラッシュ時の音
    /// </summary>
    public void PlayRushHitSound()
    {
        if (soundManager == null) return;

        int i;
        i = Random.Range(0, 21);

        // Same split between the two rush hit clips.
        if (i > 10) i = 0;	// pong
        else i = 1;	// pong-pong

        soundManager.SendMessage("PlaySoundEffect", rushSounds[i]);
    }
}
