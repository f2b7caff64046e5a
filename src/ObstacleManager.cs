/*
 * Holds a 25-cell grid of 5 rows by 5 lanes and releases it into the scene one row at a time as
 * the player travels. SetPatternObstacle fills the grid from a batch table and arms isSpawn.
 * SetSaJewel, SetSaBonusBox and SetItem then drop item codes into cells that are still empty. Each
 * unpaused Update, SpawnObstacleSlot releases the next row once intervalSpawnDistance of travel
 * has built up. Each filled lane becomes a warning indicator, the current stage's fixed obstacle,
 * or an item from ItemManager. SetFixedObstacle keeps that obstacle prefab matched to the current
 * stage type.
 */
using UnityEngine;

/// <summary>
/// ObstacleManager : 障害物制御
/// </summary>
public class ObstacleManager : MonoBehaviour
{
    public GameObject player;						// Player情報参照
    public GameObject indicator;					// 予告表示オブジェクト
    public Transform indicatorPos;					// 予告表示位置
    public float leftMax;							// 左最大位置
    public float rightMax;							// 右最大位置
    public GameObject obstacleFixedStage01;			// 障害物
    public GameObject obstacleFixedStage02;
    public GameObject obstacleFixedStage03;
    public GameObject obstacleFixedStage04;
    public GameObject fixedObstacle;				// 生成するステージによって障害物を
    /// <summary>
    /// Each element is one grid cell at row*5+lane. A value of 0 is empty. Values 1 to 8 choose an
    /// indicator or obstacle in SpawnObstacleByType. Values at or above itemBaseValue are items: 90
    /// jewel, 91 item box, 92 bonus box.
    /// </summary>
    public int[] obstacleSlot;						// 障害物スロット (0:Nothing,1:SpearL,2:SpearR,3:SpearSetL,4:SpearSetR,5:Wall,6:CastL,7:CastR
    public bool isSpawn;							// スポーン有無
    /// <summary>
    /// Index of the next grid row to release; SetPatternObstacle resets it to 0 and
    /// SpawnObstacleSlot advances it.
    /// </summary>
    public int intervalNow;							// 現在のスポーンスロット位置
    public int intervalCount;						// スポーンスロット数
    /// <summary>
    /// Distance built up since the last row was released, added from PlayDistanceDelta on each
    /// spawning frame.
    /// </summary>
    public float intervalDistance;					// スポーン計測距離
    public float intervalSpawnDistance;				// スポーン間隔距離
    public int obstacleSlotMax;						// スロット最大数
    public int obstacleLineCount;					// ラインをまたががる際の最大数※1ラインに対する数( 障害物数 / 障害物ライン ) としています。5 / 5 なので 1となっています。これを 25 / 5で行えばスロット配列を一つのスロットとして扱えます。
    /// <summary>
    /// Indexed by lane number 0 to obstacleLineCount-1, so it needs at least five entries.
    /// </summary>
    public Transform[] spawnPoint;					// スポーン位置情報
    /* ItemSetting */
    public ItemManager itemManager;					// アイテムマネージャー
    /// <summary>
    /// Item codes are this base plus 0, 1 or 2, which keeps them apart from obstacle types 1 to 8
    /// in the same slot array.
    /// </summary>
    public int itemBaseValue = 90;					// アイテムタイプ判別用	基礎数値
    /// <summary>
    /// Cached stage, so SetFixedObstacle only picks a new prefab when GameSceneInfo.StageType
    /// changes.
    /// </summary>
    public eStageType curStageType;					// 現在のStageType

    void Awake()
    {
        GameObject pl = GameObject.Find("PlayerLeft");
        GameObject pr = GameObject.Find("PlayerRight");
        if ((pl == null) || (pr == null)) Debug.LogError("ObstacleManager::Awake() Do not find PlayerLeft or PlayerRight.");
        // Lane bounds are read from the two player marker objects, each shifted half a unit to the
        // left.
        leftMax = pl.transform.position.x - 0.5f;						
        rightMax = pr.transform.position.x - 0.5f;						
        indicatorPos = transform.Find("IndicatorPos");
        if (indicatorPos == null) Debug.LogError("ObstacleManager::Awake() Do not find Indicator.");
        isSpawn = false;
        obstacleSlotMax = 25;
        obstacleLineCount = 5;
        intervalNow = 0;
        // 25 slots over 5 lanes gives 5 rows, so a full pattern spawns in five steps.
        intervalCount = obstacleSlotMax / obstacleLineCount;
        intervalDistance = 0;
        // Spacing between rows; each later row waits for this much travel.
        intervalSpawnDistance = GameSceneInfo.PatternIntervalDistance;
        obstacleSlot = new int[obstacleSlotMax];
        for (int slot = 0; slot < obstacleSlotMax; slot++) obstacleSlot[slot] = 0;
        // Picks the stage obstacle prefab before any pattern can spawn type 5.
        SetFixedObstacle();
    }

    void Start()
    {
    }

    void Update()
    {
        // Spawning and stage checks stop while the pause, event or death bit is set in the scene
        // flags.
        if (((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE) ||
			((GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT) == GameSceneInfo.GST_EVENT) ||
            ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH)) return;
        SpawnObstacle();
        SetFixedObstacle();
    }

    /// <summary>
    /// 警告表示破棄関数
    /// </summary>
    public void CloseSpawnObstacle()
    {
        // Stops row release and destroys every indicator already placed, so no pending warning
        // stays behind.
        isSpawn = false;
        GameObject[] goObstIndicator = null;
        goObstIndicator = GameObject.FindGameObjectsWithTag("ObstacleIndicator");
        foreach (GameObject goIndicator in goObstIndicator)
        {
            Destroy(goIndicator);
        }
    }

    /// <summary>
    /// 障害物スポーン関数
    /// </summary>
    public void SpawnObstacle()
    {
        // Rows only come out between SetPatternObstacle arming isSpawn and the last row being
        // released.
        if (!isSpawn) return;
        SpawnObstacleSlot();
    }

    /// <summary>
    /// スロットチェック→生成処理
    /// </summary>
    public void SpawnObstacleSlot()
    {
        // Subtracting instead of zeroing keeps the overshoot, so row spacing does not drift with
        // frame length; e.g. spacing 10 and distance 12.5 releases a row and carries 2.5 forward.
        if (intervalDistance >= intervalSpawnDistance)
        {
            intervalDistance -= intervalSpawnDistance;
            SpawnObstacleSlotSub(intervalNow);
            intervalNow++;
        }
        // Once row 4 is released, intervalNow reaches 5 and spawning stops until the next pattern.
        if (intervalNow >= intervalCount) isSpawn = false;
        // Distance is added after the check, so travel is measured from the frame after a row is
        // released.
        intervalDistance += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
    }

    /// <summary>
    /// スロットから生成
    /// </summary>
    /// <param id="num"></param>
    public void SpawnObstacleSlotSub(int num)
    {
        // Row num covers slots num*5 to num*5+4, and lane lcnt uses spawnPoint[lcnt]; e.g. row 2
        // reads slots 10 to 14.
        int val = num * obstacleLineCount;
        for (int lcnt = 0; lcnt < obstacleLineCount; lcnt++)
            if (obstacleSlot[val + lcnt] > 0) SpawnObstacleByType(lcnt, obstacleSlot[val + lcnt]);
    }

    /// <summary>
    /// 配置する場所,タイプごとに生成する。
    /// </summary>
    /// <param id="pos"></param>
    /// <param id="type"></param>
    public void SpawnObstacleByType(int pos, int type)
    {
        // Item codes go to ItemManager at the lane's spawn point and never reach the obstacle
        // switch.
        if (type >= itemBaseValue)
        {
            SpawnItemByType(type - itemBaseValue, spawnPoint[pos].transform.position);
            return;
        }
        GameObject objClone = null;
        // Indicators take height and depth from indicatorPos and only x from the lane, so all
        // warnings line up on one row.
        Vector3 posSpawn = indicatorPos.transform.position;
        switch (type)
        {
            // Types 1 to 4 and 6 to 8 all place the same indicator prefab and pass their type on
            // through SetIndicatorType; only type 5 creates a real object here.
            case 1:
                posSpawn.x = spawnPoint[pos].transform.position.x;
                objClone = (GameObject)Instantiate(indicator, posSpawn, Quaternion.identity);
                objClone.SendMessage("SetIndicatorType", type);
                break;
            case 2:
                posSpawn.x = spawnPoint[pos].transform.position.x;
                objClone = (GameObject)Instantiate(indicator, posSpawn, Quaternion.identity);
                objClone.SendMessage("SetIndicatorType", type);
                break;
            // 幅広槍
            case 3:
                posSpawn.x = spawnPoint[pos].transform.position.x;
                objClone = (GameObject)Instantiate(indicator, posSpawn, Quaternion.identity);
                objClone.SendMessage("SetIndicatorType", type);
                break;
            // 幅広槍用
            case 4:
                posSpawn.x = spawnPoint[pos].transform.position.x;
                objClone = (GameObject)Instantiate(indicator, posSpawn, Quaternion.identity);
                objClone.SendMessage("SetIndicatorType", type);
                break;
            // 障害物
            case 5:
                // Type 5 puts the current stage's fixed obstacle straight at the lane point, with
                // no warning.
                objClone = (GameObject)Instantiate(fixedObstacle, spawnPoint[pos].transform.position, Quaternion.identity);

                // SA_ObstacleScaleDown( 計算式 : Obstacle scale down ) % だけサイズを縮小する処理
                if (GameSceneInfo.SA_ObstacleScaleDown > 0)
                {
                    // SA_ObstacleScaleDown is a percentage on all three axes; e.g. 20 gives factor
                    // 0.8, so a 1,1,1 scale becomes 0.8,0.8,0.8.
                    float tmpScaleFactor = 1.0f - ((float)GameSceneInfo.SA_ObstacleScaleDown * 0.01f);
                    float tmpScale = objClone.transform.localScale.x * tmpScaleFactor;
                    Vector3 tmpWork = objClone.transform.localScale;
                    tmpWork.x = tmpScale;
                    objClone.transform.localScale = tmpWork;

                    tmpScale = objClone.transform.localScale.y * tmpScaleFactor;
                    tmpWork = objClone.transform.localScale;
                    tmpWork.y = tmpScale;
                    objClone.transform.localScale = tmpWork;

                    tmpScale = objClone.transform.localScale.z * tmpScaleFactor;
                    tmpWork = objClone.transform.localScale;
                    tmpWork.z = tmpScale;
                    objClone.transform.localScale = tmpWork;
                }

                break;
            case 6:
                posSpawn.x = spawnPoint[pos].transform.position.x;
                objClone = (GameObject)Instantiate(indicator, posSpawn, Quaternion.identity);
                objClone.SendMessage("SetIndicatorType", type);
                break;
            case 7:
                posSpawn.x = spawnPoint[pos].transform.position.x;
                objClone = (GameObject)Instantiate(indicator, posSpawn, Quaternion.identity);
                objClone.SendMessage("SetIndicatorType", type);
                break;
            case 8:
                posSpawn.x = spawnPoint[pos].transform.position.x;
                objClone = (GameObject)Instantiate(indicator, posSpawn, Quaternion.identity);
                objClone.SendMessage("SetIndicatorType", type);
                break;
        }
    }

    /// <summary>
    /// Live用Obstacle生成関数
    /// </summary>
    /// <param id="patternType"></param>
    /// <param id="batchType"></param>
    public void SetPatternObstacle(int patternType, int batchType, float patternWeight)
    {
        // -1 marks an unmapped pattern and is logged. Only positive slot values spawn, so cells
        // holding it do nothing.
        int obstacleType = -1;
        switch (patternType)
        {
            case 11: obstacleType = 1; break;
            case 12: obstacleType = 5; break;
            case 13: obstacleType = 6; break;
            case 14: obstacleType = 2; break;
            case 15: obstacleType = 7; break;
            case 16: obstacleType = 3; break;
            case 17: obstacleType = 4; break;
            case 18: obstacleType = 8; break;
        }
        if (obstacleType < 0) Debug.LogError("ObstacleManager::SetPatternObstacle - obstacleType is error.");
        // A bad batch index or an empty table entry is logged, and the current grid and spawn
        // state stay as they were.
        if ((batchType < 0) || (batchType >= GameSceneInfo.BatchInfoTable.Length)) Debug.LogError("ObstacleManager::SetPatternObstacle - batchType is over range.");
        else if (GameSceneInfo.BatchInfoTable[batchType] == null) Debug.LogError("ObstacleManager::SetPatternObstacle - Do not exist batchType.");
        else 
        { 
            // 配列初期化
            for(int i = 0 ; i < obstacleSlot.Length ; i ++ ) obstacleSlot[i] = 0;
            // パターン情報から、障害物を生成。
            int index = 0;
            // Batch slot entries are 1-based grid positions, hence the minus one; e.g. entry 7
            // fills slot 6, which is row 1, lane 1.
            int cntMax = GameSceneInfo.BatchInfoTable[batchType].slot.Length;
            for (int cnt = 0; cnt < cntMax; cnt++)
            {
                index = GameSceneInfo.BatchInfoTable[batchType].slot[cnt] - 1;
                if (obstacleSlot[index] == null) Debug.LogError("ObstacleManager::SetPatternObstacle - obstacleSlot[index] is null.");
                else obstacleSlot[index] = obstacleType;
            }
            // 生成状態を有効に
            // 生成感覚数を制御
            isSpawn = true;
            // Starting at the full spacing makes SpawnObstacleSlot release row 0 on the next
            // spawning frame.
            intervalDistance = GameSceneInfo.PatternIntervalDistance;
            intervalNow = 0;
            // SkillAbility
            SetSaJewel();
            // Skill items are added after the pattern is written, so they land in slots the
            // pattern left empty unless the grid is full.
            SetSaBonusBox();
        }

    }

    /// <summary>
    /// ジュエル出現数アップ
    /// </summary>
    public void SetSaJewel()
    {
        if (GameSceneInfo.SA_WaveMakeJewel > 0)
        {
            int val;
            // Range(0,100) gives 0 to 99, so SA_WaveMakeJewel works as a percent chance; e.g. 30
            // succeeds for 30 of the 100 values.
            val = Random.Range(0, 100);
            if (val < GameSceneInfo.SA_WaveMakeJewel)  {
                // The search starts at a random slot and steps forward with wraparound until it
                // finds an empty one. If all 25 are taken, the loop ends back at the start slot
                // and overwrites it.
                int index = GetRandom(obstacleSlotMax - 1);
                // スロットが開くまで
                for (int cnt = 0; cnt < obstacleSlotMax; cnt++) {
                    if (obstacleSlot[index] == 0) break;
                    index++; if (index >= obstacleSlotMax)index = 0;
                }
                obstacleSlot[index] = itemBaseValue + 0;
            }
        }
    }

    /// <summary>
    /// ボーナスボックス出現数アップ
    /// </summary>
    public void SetSaBonusBox()
    {
        if (GameSceneInfo.SA_WaveMakeBonusBox > 0)
        {
            int val;
            val = Random.Range(0, 100);
            if (val < GameSceneInfo.SA_WaveMakeBonusBox)
            {
                // Same search as SetSaJewel, but stores the bonus box code itemBaseValue+2.
                int index = GetRandom(obstacleSlotMax - 1);
                // スロットが開くまで
                for (int cnt = 0; cnt < obstacleSlotMax; cnt++)
                {
                    if (obstacleSlot[index] == 0) break;
                    index++; if (index >= obstacleSlotMax) index = 0;
                }
                obstacleSlot[index] = itemBaseValue + 2;
            }
        }
    }

    /// <summary>
    /// Stage変化時の障害物変更関数
    /// </summary>
    public void SetFixedObstacle()
    {
        // Update calls this every frame, and the cached stage keeps it to one comparison.
        if ((int)curStageType == GameSceneInfo.StageType) return;
        curStageType = (eStageType)GameSceneInfo.StageType;
        fixedObstacle = null;
        switch (GameSceneInfo.StageType)
        {
            // Stage types 5 to 8 reuse the obstacles of types 1 to 4; any other value leaves
            // fixedObstacle null and logs an error.
            case 1:
            case 5: fixedObstacle = obstacleFixedStage01; break;
            case 2:
            case 6: fixedObstacle = obstacleFixedStage02; break;
            case 3:
            case 7: fixedObstacle = obstacleFixedStage03; break;
            case 4:
            case 8: fixedObstacle = obstacleFixedStage04; break;
        }
        if (fixedObstacle == null) Debug.LogError("ObstacleManager::SetFixedObstacle - fixedObstacle is null.");
    }

    /// <summary>
    /// Item 設置ルーチン
    /// </summary>
    public void SetItem(int itemRate,int itemSpawnType)
    {
        int val;
        val = Random.Range(0, 100);
        // Goes on when val is at most itemRate; e.g. itemRate 30 passes for 31 of the 100 values 0
        // to 99.
        if(val > itemRate) return;
        int resultItemType = -1;
        switch (itemSpawnType)
        {
            case 0:
                resultItemType = 0;
                break;
            case 1:
                resultItemType = 1;
                break;
            case 2:
                resultItemType = 2;
                break;
            case 3:
                // Values 51 to 99 choose the first item and 0 to 50 the second, so the second wins
                // 51 times against 49.
                if (Random.Range(0, 100) > 50) resultItemType = 0;
                else resultItemType = 1;
                break;
            case 4:
                if (Random.Range(0, 100) > 50) resultItemType = 0;
                else resultItemType = 2;
                break;
            case 5:
                if (Random.Range(0, 100) > 50) resultItemType = 1;
                else resultItemType = 2;
                break;
            case 6:
                // Three equal bands of 100 give jewel, item box and bonus box one third each.
                val = Random.Range(0, 300);
                if (val < 100) resultItemType = 0;
                else if (val < 200) resultItemType = 1;
                else resultItemType = 2;
                break;
        }
        if (resultItemType < 0)	Debug.LogError("ObstacleManager::SetItem - resultItemType is error.");
        else
        {
            // どこか開いたスロットを探してセット
            int index = GetRandom(obstacleSlotMax - 1);
            for (int cnt = 0; cnt < obstacleSlotMax; cnt++)
            {
                if (obstacleSlot[index] == 0) break;
                index++; if (index >= obstacleSlotMax) index = 0;
            }
            obstacleSlot[index] = itemBaseValue + resultItemType;
        }

    }

   /// <summary>
   /// Item 生成
   /// </summary>
   /// <param name="itemType"></param>
    public void SpawnItemByType(int itemType , Vector3 position)
    {
        // Item codes outside 0 to 2 are ignored.
        switch (itemType)
        {
            case 0: itemManager.SpawnItemJewelByDistance(position); break;
            case 1: itemManager.SpawnItemBox(position); break;
            case 2: itemManager.SpawnBonusBox(position); break;
        }
    }

    /* Extmethod Public Functions ------------------------------------------------------------------- */
    public int GetRandom(int maxValue) {
        // Returns a number from 0 to maxValue by drawing over ten times the range and dividing by
        // ten; e.g. maxValue 24 gives limit 250, rdm 0 to 248, result 0 to 24.
        int result = 0;
        int rdm;
        int limit = (maxValue + 1) * 10;
        rdm = Random.Range(0, (limit - 1));
        if (rdm > 0) result = rdm / 10;
        return result;
    }

}
