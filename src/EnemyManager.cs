/*
 * Spawns enemies and pickups row by row as play distance grows. SetPatternEnemy or
 * shuffleEnemySlot fills the 25-cell enemySlot grid with codes: 0 is empty, values below
 * itemBaseValue are an enemy level plus one, and itemBaseValue and above are an item kind. Only
 * SetPatternEnemy also arms isSpawn. Each unpaused Update adds the per-frame distance and,
 * whenever the total passes intervalSpawnDistance, emits the next five-cell row at the appear
 * points. CreateEnemy pairs a model loaded in Awake with a family prefab picked by FindEnemyType,
 * then copies table stats and item rates onto the enemy's script.
 */
using UnityEngine;

[System.Serializable]
public class EnemyManager : MonoBehaviour {
	
	// 敵の出現空間
	public float intervalDistance;
	/// <summary>
	/// intervalDistance accumulates play distance since the last emitted row, and
	/// intervalSpawnDistance is the threshold Start takes from PatternIntervalDistance; only the
	/// threshold is subtracted on emission, so any excess carries over.
	/// </summary>
	public float intervalSpawnDistance;
	
	/// <summary>
	/// intervalNow is the next row to emit, from 0 to intervalCount-1; intervalCount is rows per
	/// pattern, 25 / 5 = 5 with Start's values; isSpawn gates SpawnEnemySlot and is cleared once
	/// all rows are out.
	/// </summary>
	public int intervalNow;
	public int intervalCount;
	public bool isSpawn;
	
	// 行数
	public int enemyAppearCount;
	/// <summary>
	/// enemyAppearCount is how many cells shuffleEnemySlot fills, 5 after Start.
	/// </summary>
	public int enemyAppearCountMax;
	
	/// <summary>
	/// enemySlotMax cells are split into rows of enemyLineCount lanes, and each lane number is also
	/// an index into appearPoints.
	/// </summary>
	public int enemySlotMax;
	public int enemyLineCount;
	
	/// <summary>
	/// Row-major grid where cell = row * enemyLineCount + lane; with the 5x5 layout, cell 13 is row
	/// 2, lane 3.
	/// </summary>
	public int[] enemySlot;
	/// <summary>
	/// Permutation of 0..enemySlotMax-1 built in Start; shuffleEnemySlot swaps pairs in it and
	/// fills the cells named by its first enemyAppearCount entries, so swaps accumulate across
	/// calls.
	/// </summary>
	public int[] randomSlot;
	/// <summary>
	/// Must already hold at least enemyLineCount elements when Start runs, because Start fills it
	/// from the children Point1..Point5 but does not allocate it.
	/// </summary>
	public Transform[] appearPoints;
	
	// Enemy prefab
	public GameObject enemyDefPref;
	public GameObject enemyKnightPref;
	public GameObject enemyScythePref;
	public GameObject enemyEggPref;
	public GameObject enemyFrogPref;	// 毒
	public GameObject enemyHatPref;		// 風
	public GameObject enemyJokerPref;	// 分身
	/// <summary>
	/// Indexed by EnemyInfoTable[type].modelType and filled by LoadEnemy with Resources prefabs
	/// carrying run, attack and hit clips.
	/// </summary>
	public GameObject[] enemyModel;
	
	// アイテム出現確率
	public int coinRate;
	/// <summary>
	/// coinRate, itemRate and itemSpawnType are copied onto each enemy when it is created, so
	/// SetItem affects only enemies created afterwards.
	/// </summary>
	public int itemRate;
	public int itemSpawnType;
	public ItemManager itemManager;
	// 敵スポナー用
	public int itemBaseValue;
	
	// 徘徊パターン敵
	public int sideWalkMin;
	/// <summary>
	/// The defaults 30 and 34 equal the level range that FindEnemyType maps to family 3.
	/// </summary>
	public int sideWalkMax;
	public GameObject picketSoldier;	// 歩哨兵
	public float picketLength;			// 生存時間
	public float picketNow;
	
	
	/// <summary>
	/// itemBaseValue 90 is the boundary between enemy codes and item codes in enemySlot, so an
	/// enemy level must stay below 89 for its stored code, level + 1, to decode as an enemy.
	/// </summary>
	public EnemyManager() {
		itemBaseValue = 90;
		
		// 徘徊パターン敵
		sideWalkMin = 30;
		sideWalkMax = 34;
		
		// 歩哨兵
		picketLength = 1000;
	}
	
	/// <summary>
	/// LoadEnemy runs in Awake so enemyModel is filled before any Start, including this one, and
	/// before the first SpawnEnemySlot can call CreateEnemy.
	/// </summary>
	public void Awake() {
		LoadEnemy();
	}
	
	public void Start() {
		
		int i = 0;
		
		intervalDistance = 0;
		intervalSpawnDistance = GameSceneInfo.PatternIntervalDistance;
		
		isSpawn = false;
		
		enemyAppearCount = 5;
		enemyAppearCountMax = 20;
		enemySlotMax = 25;
		enemyLineCount = 5;
		
		intervalNow = 0;
		// With 25 slots and 5 lanes this gives 5 rows; the row-major layout holds only while
		// enemySlotMax is a multiple of enemyLineCount.
		intervalCount = enemySlotMax / enemyLineCount;
		
		enemySlot = new int[enemySlotMax];
		for(i=0; i<enemySlotMax; ++i)
			enemySlot[i] = 0;
		
		randomSlot = new int[enemySlotMax];
		for(i=0; i<enemySlotMax; ++i)
			randomSlot[i] = i;
		
		for(i=0; i<enemyLineCount; ++i)
			appearPoints[i] = transform.Find("Point" + (i+1));
		
		picketNow = 0;
	}
	
	public void Update() {
		
		// GameSceneType is a bit set. While the pause or event bit is on, no rows spawn and no
		// distance accumulates, since SpawnEnemySlot is the only place distance is added.
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE
			|| (GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT) == GameSceneInfo.GST_EVENT)
			return;
		
		SpawnEnemy();
		
	}
	
	public void SpawnEnemy() {
		
		if(isSpawn == false)
			return;
		
		SpawnEnemySlot();
		
	}
	
	/// <summary>
	/// type picks a level band (1: 0-29, 2: 55-59, 3: 30-34, 4: 35-39, 5: 40-44, 6: 45-49, 7:
	/// 50-54) that matches FindEnemyType, so the spawned family number equals type; any other type
	/// keeps band 0-29 with base level 0. patternWeight offsets the level inside the band.
	/// </summary>
	public void SetPatternEnemy(int type, int batchType, float patternWeight) {
		
		// 敵のレベルを設定
		int level = 0;
		int levelMin = 0;
		int levelMax = 29;
		
		switch(type) {
			case 1 :
				level = 0 + (int)patternWeight;
				
				levelMin = 0;
				levelMax = 29;
				break;
			
			case 2 :
				level = 55 + (int)patternWeight;
				
				levelMin = 55;
				levelMax = 59;
				break;
			
			case 3 :
				level = 30 + (int)patternWeight;
				
				levelMin = 30;
				levelMax = 34;
				break;
			
			case 4 :
				level = 35 + (int)patternWeight;
				
				levelMin = 35;
				levelMax = 39;
				break;
			
			case 5 :
				level = 40 + (int)patternWeight;
				
				levelMin = 40;
				levelMax = 44;
				break;
			
			case 6 :
				level = 45 + (int)patternWeight;
				
				levelMin = 45;
				levelMax = 49;
				break;
			
			case 7 :
				level = 50 + (int)patternWeight;
				
				levelMin = 50;
				levelMax = 54;
				break;
		}
		
		// null参照チェック
		if(batchType < 0 || batchType >= GameSceneInfo.BatchInfoTable.Length) {
			Debug.LogError("EnemyManager::SetPatternEnemy - batchType is over range.");
			return;
		}
		
		if(GameSceneInfo.BatchInfoTable[batchType] == null) {
			Debug.LogError("EnemyManager::SetPatternEnemy - Do not exist batchType.");
			return;
		}
		
		int i = 0;
		// 出現配列(enemySlot1)を初期化
		for(i=0; i<enemySlot.Length; ++i)
			enemySlot[i] = 0;
		
		float rand = 0;
		int enemyBatch = 0;
		int index = 0;
		// Each slot entry of the chosen BatchInfoTable row is a 1-based cell number, hence the
		// minus one below.
		int max = GameSceneInfo.BatchInfoTable[batchType].slot.Length;
		
		for(i=0; i<max; ++i) {
			index = GameSceneInfo.BatchInfoTable[batchType].slot[i] - 1;
			
			// 配列要素番号の参照チェック
			if(enemySlot[index] == null) {
				Debug.LogError("EnemyManager::SetPatternEnemy - enemeySlot[index] is null.");
				continue;
			}
			
			// ランダム値を取得
			rand = Random.Range(0.0f, 2.0f) - 2.0f;
			// rand lies in [-2, 0) and the cast truncates toward zero. For type 3 with weight 2,
			// level is 32: rand -1.5 gives 30 and rand -0.3 gives 31. For type 1 with weight 0,
			// rand -1.5 gives -1, so the clamp to levelMin matters. The stored code is level + 1,
			// keeping 0 free to mean an empty cell.
			enemyBatch = (int)(level + rand);
			if(enemyBatch < levelMin) enemyBatch = levelMin;
			if(enemyBatch > levelMax) enemyBatch = levelMax;
			
			// enemySlotに敵タイプを設定
			enemySlot[index] =  enemyBatch + 1;
		}
		
		// パターンスポナー用
		isSpawn = true;
		// Presetting the distance to PatternIntervalDistance makes the first row emit on the next
		// SpawnEnemySlot call, as long as intervalSpawnDistance still holds the value Start gave
		// it.
		intervalDistance = GameSceneInfo.PatternIntervalDistance;
		intervalNow = 0;
		
		// The jewel and bonus box are placed after the batch, so their probes land on cells the
		// batch left empty, and the box probes past the jewel.
		SetSaJewel();
		SetSaBonusBox();
	}
	
	// ジュエルをランダムに配置
	public void SetSaJewel() {
		if(GameSceneInfo.SA_WaveMakeJewel <= 0)
			return;
		
		// SA_WaveMakeJewel is a percent chance: Random.Range(0, 100) returns 0..99, so a value of
		// 30 succeeds on 30 of 100 outcomes.
		int rand = Random.Range(0, 100);
		
		if(rand < GameSceneInfo.SA_WaveMakeJewel) {
			// Starts at a random cell 0..24 and walks forward, wrapping to 0, to the first empty
			// cell. If all 25 cells are full, the 25 steps bring it back to its start cell, which
			// is then overwritten.
			int slotNum = GetRandom(enemySlotMax - 1);
			
			for(int i=0; i<enemySlotMax; ++i) {
				if(enemySlot[slotNum] == 0)
					break;
				
				slotNum += 1;
				if(slotNum >= enemySlotMax)
					slotNum = 0;
			}
			
			// Code itemBaseValue + 0 decodes to item kind 0, a jewel, in SpawnItemByType.
			enemySlot[slotNum] = 0 +itemBaseValue;
		}
	}
	
	// ボーナスボックスをランダムに配置
	public void SetSaBonusBox() {
		if(GameSceneInfo.SA_WaveMakeBonusBox <= 0)
			return;
		
		int rand = Random.Range(0, 100);
		
		if(rand < GameSceneInfo.SA_WaveMakeBonusBox) {
			int slotNum = GetRandom(enemySlotMax - 1);
			
			for(int i=0; i<enemySlotMax; ++i) {
				if(enemySlot[slotNum] == 0)
					break;
				
				slotNum += 1;
				if(slotNum >= enemySlotMax)
					slotNum = 0;
			}
			
			// Code itemBaseValue + 2 decodes to item kind 2, which SpawnItemByType sends to
			// SpawnBonusBox.
			enemySlot[slotNum] = 2 + itemBaseValue;
		}
	}
			
	
	public void SpawnEnemySlot() {
		
		// 間隔距離を超えたら
		if(intervalDistance >= intervalSpawnDistance) {
			// Only one row is emitted per call even if several intervals of distance have built
			// up, and the remainder is tested on later frames.
			intervalDistance -= intervalSpawnDistance;
			
			// 敵出現
			SpawnEnemySlotSub(intervalNow);
			intervalNow += 1;
		}
		
		// Checked after emission, so the last row, intervalNow 4, still spawns and isSpawn drops
		// on that same call. The frame's distance is added after both checks, so it counts toward
		// the next call's test.
		if(intervalNow >= intervalCount)
			isSpawn = false;
		
		// プレイ開始からの距離を増加
		intervalDistance += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		
		return;
	}
	
	public void SpawnEnemySlotSub(int num) {
		
		// Row num covers cells num*5 to num*5+4, and lane i spawns at appearPoints[i]. Nonzero
		// cells go to SpawnEnemyLevel, which sends codes from itemBaseValue up to SpawnItemByType
		// and turns lower codes back into 0-based levels for CreateEnemy.
		int newNum = num * enemyLineCount;
		for(int i=0; i<enemyLineCount; ++i)
			if(enemySlot[newNum + i] > 0)
				SpawnEnemyLevel(i, enemySlot[newNum + i]);
		
		return;
	}
	
	// 敵出現停止
	public void CloseSpawnEnemy() {
		// Rows not yet emitted stay in enemySlot until SetPatternEnemy or shuffleEnemySlot clears
		// the grid.
		isSpawn = false;
	}
	
	// 敵出現(値による出し分け)
	public void SpawnEnemyLevel(int pos, int type) {
		
		// 敵出現
		if(type >= itemBaseValue)
			SpawnItemByType(type - itemBaseValue, appearPoints[pos].transform.position);	// アイテム出現処理
		else
			CreateEnemy(type - 1, pos);
	}
	
	// 敵出現列をランダム変化
	public void shuffleEnemySlot(float weight) {
		int i = 0;
		int index = 0;
		int batch = 0;
		float rand = 0;
		
		// Five random pair swaps of the persistent permutation choose which cells get filled.
		for(i=0; i<5; ++i)
			ShuffleRandomSlot();
		
		for(i=0; i<enemySlotMax; ++i)
			enemySlot[i] = 0;
		
		for(i=0; i<enemyAppearCount; ++i) {
			rand = Random.Range(0.0f, 2.0f) - 2.0f;
			// With rand in [-2, 0), weight 3 and rand -0.5 give (int)3.5 = 3, which later spawns
			// level 2. The floor of 1 keeps the cell non-empty as level 0. This path does not set
			// isSpawn.
			batch = (int)(1 + (weight + rand));
			if(batch < 1)
				batch = 1;
			
			index = randomSlot[i];
			enemySlot[index] = batch;
		}
	}
	
	// 行数シャッフル用の配列要素をランダムで変更
	public void ShuffleRandomSlot() {
		// The int overload of Random.Range excludes its upper bound, so both indices are
		// 0..enemySlotMax-1, and resampling num2 guarantees two distinct cells are swapped.
		int num1 = Random.Range(0, enemySlotMax);
		int num2 = Random.Range(0, enemySlotMax);
	
		while(num1 == num2)
			num2 = Random.Range(0, enemySlotMax);
		
		ChangeRandomSlot(num1, num2);
	}
	
	// 行数シャッフル用の配列要素を入れ替え
	public void ChangeRandomSlot(int num1, int num2) {
		
		if(num1 >= enemySlotMax || num2 >= enemySlotMax)
			Debug.Log("mixEnemySlot : enemy slot number is over "+ num1 +" , "+ num2);
		
		int temp = 0;
		temp = randomSlot[num1];
		randomSlot[num1] = randomSlot[num2];
		randomSlot[num2] = temp;
	}

	public void SpawnVsFriend(string url) {
		// GetRandom(4) yields 0..4, one of the five lanes. The url reaches the new picket soldier
		// through SendMessage, which by default logs an error when no component has a
		// SetFriendImageURL receiver.
		int num = GetRandom(4);
		GameObject obj = (GameObject)Instantiate(picketSoldier, appearPoints[num].transform.position, appearPoints[num].transform.rotation);
		obj.SendMessage("SetFriendImageURL", url);
	}
	
	// 敵モデルのロード
	public void LoadEnemy() {
		AnimationClip[] ClipArray = null;
		
		// One model per EnemyModelInfoTable entry; the prefab and all clip paths are resolved
		// under the Resources folder "Enemy/".
		int max = GameSceneInfo.EnemyModelInfoTable.Length;
		enemyModel = new GameObject[max];
		
		// ClipArray is reused on every iteration, and each clip is handed to AddClip before its
		// entry is overwritten.
		ClipArray = new AnimationClip[3];
		
		for(int i=0; i<max; ++i) {
			enemyModel[i] = (GameObject)Resources.Load("Enemy/" + GameSceneInfo.EnemyModelInfoTable[i].name);
			
			// 走行アニメ
			ClipArray[0] = (AnimationClip)Resources.Load("Enemy/" + GameSceneInfo.EnemyModelInfoTable[i].ani_run, typeof(AnimationClip));
			// 攻撃アニメ
			ClipArray[1] = (AnimationClip)Resources.Load("Enemy/" + GameSceneInfo.EnemyModelInfoTable[i].ani_attack, typeof(AnimationClip));
			// ダメージアニメ
			ClipArray[2] = (AnimationClip)Resources.Load("Enemy/" + GameSceneInfo.EnemyModelInfoTable[i].ani_hit, typeof(AnimationClip));
			
			// Clips are added to the loaded prefab's Animation component, so instances later
			// cloned from enemyModel carry the run, attack and hit clips.
			enemyModel[i].gameObject.animation.AddClip(ClipArray[0], "run");
			enemyModel[i].gameObject.animation.AddClip(ClipArray[1], "attack");
			enemyModel[i].gameObject.animation.AddClip(ClipArray[2], "hit");
		}
	}
	
	// 敵生成(座標から生成)
	public GameObject CreateEnemy(int type, int position) {
		// position here is a lane index into appearPoints, not a coordinate.
		return CreateEnemy(type, appearPoints[position].transform.position, appearPoints[position].transform.rotation);
	}
	
	// 敵生成(座標&回転から生成)
	public GameObject CreateEnemy(int type, Vector3 position, Quaternion rotation) {
		
		// The family comes from the level band. Levels outside 0..59 yield -1 with an error log
		// and fall to the default branch, provided EnemyInfoTable has that entry.
		int enemyType = FindEnemyType(type);
		
		// 型情報の配列要素チェック
		if(type < 0 || type >= GameSceneInfo.EnemyInfoTable.Length) {
			Debug.LogError("EnemyManager::CreateEnemy - type is over range");
			return null;
		}
		
		GameObject cloneParent = null;
		GameObject cloneModel = null;
		
		// モデルの配列要素チェック
		int modelType = GameSceneInfo.EnemyInfoTable[type].modelType;
		if(modelType < 0 || modelType >= enemyModel.Length) {
			Debug.LogError("EnemyManager::CreateEnemy - modelType is over range");
			return null;
		}
		// The model is created first and then parented under the family prefab, so the scale below
		// is set on the model and the collider radius on the parent.
		cloneModel = (GameObject)Instantiate(enemyModel[modelType], position, rotation);
		
		switch(enemyType) {
		case 1	: 	// カード型
			cloneParent = (GameObject)Instantiate(enemyDefPref, position, rotation);
			if(cloneParent == null) {
				Debug.LogError("Enemy::CreateEnemy - createEnemey (card) is null.");
				return null;
			}
			
			cloneModel.transform.parent = cloneParent.transform;
			
			// Enemy系スクリプトの取得
			Enemy enemyScriptCard = (Enemy)cloneParent.GetComponent(typeof(Enemy));
			
			if(enemyScriptCard == null) {
				Debug.LogError("Enemy::CreateEnemy - Enemy Script (card) is null.");
				return null;
			}
			
			enemyScriptCard.type = type;
			enemyScriptCard.HP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptCard.maxHP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptCard.Point = GameSceneInfo.EnemyInfoTable[type].Point;
			enemyScriptCard.level = type;
			enemyScriptCard.model = cloneModel.transform;
			
			// EnemyManagerから受け取る、アイテム情報
			enemyScriptCard.coinRate = coinRate;
			enemyScriptCard.itemRate = itemRate;
			enemyScriptCard.itemSpawnType = itemSpawnType;
			break;
		
		case 2	:	// 騎士型
			cloneParent = (GameObject)Instantiate(enemyKnightPref, position, rotation);
			if(cloneParent == null) {
				Debug.LogError("Enemy::CreateEnemy - createEnemey (knight) is null.");
				return null;
			}
			
			cloneModel.transform.parent = cloneParent.transform;
			
			// Enemy系スクリプトの取得
			Enemy enemyScriptKnight = (Enemy)cloneParent.GetComponent(typeof(Enemy));
			
			if(enemyScriptKnight == null) {
				Debug.LogError("Enemy::CreateEnemy - Enemy Script (knight) is null.");
				return null;
			}
			
			enemyScriptKnight.type = type;
			enemyScriptKnight.HP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptKnight.maxHP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptKnight.Point = GameSceneInfo.EnemyInfoTable[type].Point;
			enemyScriptKnight.level = type;
			enemyScriptKnight.model = cloneModel.transform;
			
			// EnemyManagerから受け取る、アイテム情報
			enemyScriptKnight.coinRate = coinRate;
			enemyScriptKnight.itemRate = itemRate;
			enemyScriptKnight.itemSpawnType = itemSpawnType;
			break;
		
		case 3	:	// 死神型
			cloneParent = (GameObject)Instantiate(enemyScythePref, position, rotation);
			if(cloneParent == null) {
				Debug.LogError("Enemy::CreateEnemy - createEnemey (scythe) is null.");
				return null;
			}
			
			cloneModel.transform.parent = cloneParent.transform;
			
			// Enemy系スクリプトの取得
			Enemy enemyScriptScythe = (Enemy)cloneParent.GetComponent(typeof(Enemy));
			
			if(enemyScriptScythe == null) {
				Debug.LogError("Enemy::CreateEnemy - Enemy Script (scythe) is null.");
				return null;
			}
			
			enemyScriptScythe.type = type;
			enemyScriptScythe.HP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptScythe.maxHP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptScythe.Point = GameSceneInfo.EnemyInfoTable[type].Point;
			enemyScriptScythe.level = type;
			enemyScriptScythe.model = cloneModel.transform;
			
			// EnemyManagerから受け取る、アイテム情報
			enemyScriptScythe.coinRate = coinRate;
			enemyScriptScythe.itemRate = itemRate;
			enemyScriptScythe.itemSpawnType = itemSpawnType;
			
			// 徘徊パターン
			enemyScriptScythe.isSideWalk = true;
			break;
		
		case 4	:	// 卵型
			cloneParent = (GameObject)Instantiate(enemyEggPref, position, rotation);
			if(cloneParent == null) {
				Debug.LogError("Enemy::CreateEnemy - createEnemey (egg) is null.");
				return null;
			}
			
			cloneModel.transform.parent = cloneParent.transform;
			
			// Enemy系スクリプトの取得
			EnemyEgg enemyScriptEgg = (EnemyEgg)cloneParent.GetComponent(typeof(EnemyEgg));
			
			if(enemyScriptEgg == null) {
				Debug.LogError("Enemy::CreateEnemy - Enemy Script (egg) is null.");
				return null;
			}
			
			enemyScriptEgg.type = type;
			enemyScriptEgg.HP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptEgg.maxHP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptEgg.Point = GameSceneInfo.EnemyInfoTable[type].Point;
			enemyScriptEgg.level = type;
			// The egg, frog and hat scripts take the model GameObject, while the other families
			// take its Transform.
			enemyScriptEgg.model = cloneModel.gameObject;
			
			// EnemyManagerから受け取る、アイテム情報
			enemyScriptEgg.coinRate = coinRate;
			enemyScriptEgg.itemRate = itemRate;
			enemyScriptEgg.itemSpawnType = itemSpawnType;
			break;
		
		case 5	:	// カエル型(毒)
			cloneParent = (GameObject)Instantiate(enemyFrogPref, position, rotation);
			if(cloneParent == null) {
				Debug.LogError("Enemy::CreateEnemy - createEnemey (frog) is null.");
				return null;
			}
			
			cloneModel.transform.parent = cloneParent.transform;
			
			// Enemy系スクリプトの取得
			EnemyFrog enemyScriptFrog = (EnemyFrog)cloneParent.GetComponent(typeof(EnemyFrog));
			
			if(enemyScriptFrog == null) {
				Debug.LogError("Enemy::CreateEnemy - Enemy Script (frog) is null.");
				return null;
			}
			
			enemyScriptFrog.type = type;
			enemyScriptFrog.HP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptFrog.maxHP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptFrog.Point = GameSceneInfo.EnemyInfoTable[type].Point;
			enemyScriptFrog.level = type;
			enemyScriptFrog.model = cloneModel.gameObject;
			
			// EnemyManagerから受け取る、アイテム情報
			enemyScriptFrog.coinRate = coinRate;
			enemyScriptFrog.itemRate = itemRate;
			enemyScriptFrog.itemSpawnType = itemSpawnType;
			break;
		
		case 6	:	// 风帽(ハット型)
			cloneParent = (GameObject)Instantiate(enemyHatPref, position, rotation);
			if(cloneParent == null) {
				Debug.LogError("Enemy::CreateEnemy - createEnemey (hat) is null.");
				return null;
			}
			
			cloneModel.transform.parent = cloneParent.transform;
			
			// Enemy系スクリプトの取得
			EnemyHat enemyScriptHat = (EnemyHat)cloneParent.GetComponent(typeof(EnemyHat));
			
			if(enemyScriptHat == null) {
				Debug.LogError("Enemy::CreateEnemy - Enemy Script (hat) is null.");
				return null;
			}
			
			enemyScriptHat.type = type;
			enemyScriptHat.HP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptHat.maxHP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptHat.Point = GameSceneInfo.EnemyInfoTable[type].Point;
			enemyScriptHat.level = type;
			enemyScriptHat.model = cloneModel.gameObject;
			
			// EnemyManagerから受け取る、アイテム情報
			enemyScriptHat.coinRate = coinRate;
			enemyScriptHat.itemRate = itemRate;
			enemyScriptHat.itemSpawnType = itemSpawnType;
			
			// WayTypeを設定
			int rand = Random.Range(0, 5) - 1;
			if(rand < 0)
				rand = 0;
			else if(rand > 3)
				rand = 3;
			
			cloneParent.SendMessage("SetWayType", rand);
			
			break;
		
		case 7	:	// ジョーカー型(分身)
			cloneParent = (GameObject)Instantiate(enemyJokerPref, position, rotation);
			if(cloneParent == null) {
				Debug.LogError("Enemy::CreateEnemy - createEnemey (joker) is null.");
				return null;
			}
			
			cloneModel.transform.parent = cloneParent.transform;
			
			// Enemy系スクリプトの取得
			EnemyJoker enemyScriptJoker = (EnemyJoker)cloneParent.GetComponent(typeof(EnemyJoker));
			
			if(enemyScriptJoker == null) {
				Debug.LogError("Enemy::CreateEnemy - Enemy Script (joker) is null.");
				return null;
			}
			
			enemyScriptJoker.type = type;
			enemyScriptJoker.HP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptJoker.maxHP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScriptJoker.Point = GameSceneInfo.EnemyInfoTable[type].Point;
			enemyScriptJoker.level = type;
			enemyScriptJoker.model = cloneModel.transform;
			
			// 行動パターン
			enemyScriptJoker.cloneCount = 2;
			
			// EnemyManagerから受け取る、アイテム情報
			enemyScriptJoker.coinRate = coinRate;
			enemyScriptJoker.itemRate = itemRate;
			enemyScriptJoker.itemSpawnType = itemSpawnType;
			break;
		
		default :
			cloneParent = (GameObject)Instantiate(enemyDefPref, position, rotation);
			if(cloneParent == null) {
				Debug.LogError("Enemy::CreateEnemy - createEnemey (def) is null.");
				return null;
			}
			
			cloneModel.transform.parent = cloneParent.transform;
			
			// Enemy系スクリプトの取得
			Enemy enemyScript = (Enemy)cloneParent.GetComponent(typeof(Enemy));
			
			if(enemyScript == null) {
				Debug.LogError("Enemy::CreateEnemy - Enemy Script (def) is null.");
				return null;
			}
			
			enemyScript.type = type;
			enemyScript.HP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScript.maxHP = GameSceneInfo.EnemyInfoTable[type].HP;
			enemyScript.Point = GameSceneInfo.EnemyInfoTable[type].Point;
			enemyScript.level = type;
			enemyScript.model = cloneModel.transform;
			
			// EnemyManagerから受け取る、アイテム情報
			enemyScript.coinRate = coinRate;
			enemyScript.itemRate = itemRate;
			enemyScript.itemSpawnType = itemSpawnType;
			break;
		}
		
		// 親のタグを設定
		cloneParent.tag = "Enemy";
		
		// モデルのサイズを変更
		Vector3 scale = cloneModel.transform.localScale;
		// A uniform scale from the table replaces the model prefab's own scale.
		scale.x = scale.y = scale.z = GameSceneInfo.EnemyInfoTable[type].Scale;
		cloneModel.transform.localScale = scale;
		
		// コライダのサイズを変更
		SphereCollider collider;
		{
			collider = null;
			
			// The parent prefab needs a SphereCollider whose radius is set from the table. The
			// enemy is returned only when that collider is found; otherwise the caller gets null.
			collider = (SphereCollider)cloneParent.GetComponent(typeof(SphereCollider));
			
			if(collider == null)
				Debug.LogError("Enemy::CreateEnemy - SphereCollider is null.");
			else {
				collider.radius = GameSceneInfo.EnemyInfoTable[type].collision;
				
				return cloneParent;
			}
		}
		
		return null;
	}
	
	// 敵タイプチェック
	public int FindEnemyType(int type) {
		// The bands are disjoint, so the order of the tests does not matter: 57 gives 2, 31 gives
		// 3 and 60 gives -1.
		int enemyType = -1;
		
		if(0 <= type && type <= 29)
			enemyType = 1;
		
		else if(55 <= type && type <= 59)
			enemyType = 2;
		
		else if(30 <= type && type <= 34)
			enemyType = 3;
		
		else if(35 <= type && type <= 39)
			enemyType = 4;

		else if(40 <= type && type <= 44)
			enemyType = 5;
		
		else if(45 <= type && type <= 49)
			enemyType = 6;
		
		else if(50 <= type && type <= 54)
			enemyType = 7;
		
		if(enemyType < 0)
			Debug.LogError("EnemyManager::FindEnemyType - enemy type is null.");
		
		return enemyType;
	}
	
	public void SpawnEnemyEgg(Vector3[] val) {
		
		// val must hold exactly two vectors: val[0].x is the level offset inside the egg band and
		// val[1] is the spawn position.
		if(val.Length > 2 || val.Length <= 1) {
			Debug.LogError("EnemyManager::SpawnEnemyEgg - parameter is error.");
			return;
		}
		
		// The offset is truncated and added to 35, then capped at 39: x 2.7 gives 37 and x 9 gives
		// 39.
		int type = (int)val[0].x;
		type += 35;
		
		if(type > 39)
			type = 39;
		
		CreateEnemy(type, val[1], Quaternion.identity);
	}
	
	public void SetItem(int coinRateVal, int itemRateVal, int itemSpawnTypeVal)
	{
		// These values reach only enemies that CreateEnemy builds after this call.
		coinRate		= coinRateVal;
		itemRate		= itemRateVal;
		itemSpawnType	= itemSpawnTypeVal;
	}
	
	public void SpawnItemByType(int itemType, Vector3 position) {
		
		// Item kinds 0, 1 and 2 map to jewel, item box and bonus box; any other kind spawns
		// nothing.
		switch(itemType) {
			case 0	:
				itemManager.SpawnItemJewelByDistance(position);
				break;
			
			case 1	:
				itemManager.SpawnItemBox(position);
				break;
			
			case 2	:
				itemManager.SpawnBonusBox(position);
				break;
		}
	}

	public int GetRandom(int maxValue) {
		int num = 0;
		
		int rand;
		{
			rand = 0;
			
			// Returns 0..maxValue. For maxValue 24, max is 250, Random.Range(0, 249) gives 0..248,
			// and dividing by 10 gives 0..24.
			int max = (maxValue + 1) * 10;
			rand = Random.Range(0, max - 1);
			
			if(rand > 0)
				num = rand / 10;
		}
		
		return num;
	}
}
