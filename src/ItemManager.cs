using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// Places pickups: it spawns item boxes and lettered bonus boxes one row at a time as the player
/// covers distance. It also answers direct spawn calls from drop info, distance-based jewel tiers
/// and bonus patterns.
/// </summary>
[System.Serializable]
public class ItemManager : MonoBehaviour
{
	public GameObject player;
	public GameObject itemBox;
	public Transform itemPoint;
	public GameObject bonusBoxB;
	public GameObject bonusBoxO;
	public GameObject bonusBoxN;
	public GameObject bonusBoxU;
	public GameObject bonusBoxS;
	public GameObject itemCoinGold;
	public GameObject itemCoinSilver;
	public GameObject itemCoinBronze;
	public GameObject itemJewelDiamond;
	public GameObject itemJewelSapphire;
	public GameObject itemJewelEmerald;
	public GameObject itemJewelRuby;
	/// <summary>
	/// A flat grid of slotMax cells, read as rows of lineCount. Row r uses indices r*lineCount to
	/// r*lineCount+lineCount-1, and column i spawns at spawnPoint[i]. A value of 8 means item box
	/// and 0 means empty.
	/// </summary>
	public int[] itemSlot;
	/// <summary>
	/// Same row and column layout as itemSlot. Values 1 to 5 select the B, O, N, U and S bonus box
	/// prefabs.
	/// </summary>
	public int[] bonusBoxSlot;
	public bool isSpawnItem;
	/// <summary>
	/// Index of the next row to spawn. The paired distance field holds distance travelled since the
	/// last row, including any leftover past the interval.
	/// </summary>
	public int itemIntervalNow;
	public float itemIntervalDistance;
	public bool isSpawnBonus;
	public int bonusIntervalNow;
	public float bonusIntervalDistance;
	/// <summary>
	/// Number of rows in the grid. It is derived in Awake, so it only matches the grids if slotMax
	/// and lineCount keep their Awake values.
	/// </summary>
	public int intervalCount;
	public float intervalSpawnDistance;
	public int slotMax;
	public int lineCount;
	public int nowBonusBoxType;
	/// <summary>
	/// One flag per bonus letter, copied from the player's bonusCheck. FindNextBonusBoxType sets an
	/// entry true whenever it hands that letter out. Its length is not set here, so it must already
	/// be sized to at least bonusCheck's length.
	/// </summary>
	public bool[] bonusResult;
	/// <summary>
	/// Lane positions indexed by column. Slot spawning needs at least lineCount entries.
	/// </summary>
	public Transform[] spawnPoint;
	
	/// <summary>
	/// With slotMax 25 and lineCount 5, intervalCount is 5 rows. The spacing between rows is read
	/// from PatternIntervalDistance once, here, so later changes to that value do not change
	/// spacing.
	/// </summary>
	public virtual void  Awake(){
		isSpawnItem = false;
		isSpawnBonus = false;
		slotMax = 25;
		lineCount = 5;
		itemIntervalNow = 0;
		itemIntervalDistance = 0;
		
		bonusIntervalNow = 0;
		bonusIntervalDistance = 0;
		
		intervalCount = slotMax / lineCount;
		intervalSpawnDistance = GameSceneInfo.PatternIntervalDistance;
		
		itemSlot = new int[slotMax];
		for(int i = 0;i < slotMax;i++) itemSlot[i] = 0;
		
		bonusBoxSlot = new int[slotMax];
		for(int i = 0;i < slotMax;i++) bonusBoxSlot[i] = 0;
		
	}
	
	public virtual void  Start(){
		
	}
	
	public virtual void  Update(){
		// If any of the pause, event or death bits is set, nothing spawns and no distance
		// accumulates, because accumulation only happens inside the slot updates.
		if(((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE)
		   || ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT) == GameSceneInfo.GST_EVENT)
		   || ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH)) {
			return;
		}
		
		UpdateItem();
		UpdateBonusBox();
	}
	
	public virtual void  SpawnItemByInfo(ItemSpawnInfo itemSpawnInfo){
		if(RuntimeServices.EqualityOperator(itemSpawnInfo, null)){
			Debug.LogError("ItemManager::SpawnItemByInfo - itemSpawnInfo is null.");
			return;
		}
		
		// Range(0,100) on ints yields 0 to 99, so an itemRate of 30 passes 30 times in 100.
		// SA_DropRateItem adds percentage points, and a total of 100 or more always passes. The
		// coin roll only happens when the item roll fails, and that path always spawns a gold coin
		// (type 3).
		int rand = UnityEngine.Random.Range(0, 100);
		int rateNum = (int)(itemSpawnInfo.itemRate + GameSceneInfo.SA_DropRateItem);

		if(rand < rateNum){
			

			// Types 0 to 2 pick one outcome directly. Types 3 to 5 choose between two outcomes,
			// taking the first when the roll is 51 to 99 (49 in 100). Type 6 splits 0 to 299 into
			// equal thirds. Any other value spawns nothing.
			switch(itemSpawnInfo.spawnType){
				case 0:
					SpawnItemType(itemSpawnInfo.jewelType, itemSpawnInfo.position, itemSpawnInfo.isOut);
					break;
				case 1:
					SpawnItemBox(itemSpawnInfo.position);
					break;
				case 2:
					SpawnBonusBox(itemSpawnInfo.position);
					break;
				case 3:
					if(UnityEngine.Random.Range(0, 100) > 50) {
						SpawnItemType(itemSpawnInfo.jewelType, itemSpawnInfo.position, itemSpawnInfo.isOut);
					}else{
						SpawnItemBox(itemSpawnInfo.position);
					}
					break;
				case 4:
					if(UnityEngine.Random.Range(0, 100) > 50) {
						SpawnItemType(itemSpawnInfo.jewelType, itemSpawnInfo.position, itemSpawnInfo.isOut);
					}else{
						SpawnBonusBox(itemSpawnInfo.position);
					}
					break;
				case 5:
					if(UnityEngine.Random.Range(0, 100) > 50) {
						SpawnItemBox(itemSpawnInfo.position);
					}else{
						SpawnBonusBox(itemSpawnInfo.position);
					}
					break;
				case 6:
					rand = UnityEngine.Random.Range(0, 300);
					if(rand < 100){
						SpawnItemType(itemSpawnInfo.jewelType, itemSpawnInfo.position, itemSpawnInfo.isOut);
					}else if(rand < 200){
						SpawnItemBox(itemSpawnInfo.position);
					}else {
						SpawnBonusBox(itemSpawnInfo.position);
					}
					break;
			}
		}else{
			rand = UnityEngine.Random.Range(0, 100);
			rateNum = (int)(itemSpawnInfo.coinRate + GameSceneInfo.SA_DropRateCoin);
			if(rand < rateNum){
				SpawnItemType(3, itemSpawnInfo.position, itemSpawnInfo.isOut);
			}
		}
	}
	/// <summary>
	/// Item types 1 to 7 map to prefabs. Type 0 or above 7 leaves the instance null and logs an
	/// error, while a negative type returns earlier with a plain log.
	/// </summary>
	public virtual void  SpawnItemType(int itemType, Vector3 position, bool isOut){
		bool b = true;
		if(itemType < 0){
			Debug.Log("Enemy::spawnItemType() Do not find itemType.");
			return;
		}
		
		var vPos = new Vector3(); 
		vPos.x = UnityEngine.Random.Range(0, 4.0f);
		// PlaySpeed is kept encoded, and DecryptFloat returns it in real units. At speed 10 the
		// bounce z is -24 minus up to 10, so between -34 and -24.
		vPos.z = JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * -2.4f - UnityEngine.Random.Range(0, 10.0f);
		
		GameObject instanceitem = null;
		switch(itemType){
			case 0:
				break;
			case 1:
				instanceitem = (GameObject)Instantiate(itemCoinBronze, position, Quaternion.identity);
				break;
			case 2:
				instanceitem = (GameObject)Instantiate(itemCoinSilver, position, Quaternion.identity);
				break;
			case 3:
				instanceitem = (GameObject)Instantiate(itemCoinGold, position, Quaternion.identity);
				break;
			case 4:
				instanceitem = (GameObject)Instantiate(itemJewelRuby, position, Quaternion.identity);
				break;
			case 5:
				instanceitem = (GameObject)Instantiate(itemJewelEmerald, position, Quaternion.identity);
				break;
			case 6:
				instanceitem = (GameObject)Instantiate(itemJewelSapphire, position, Quaternion.identity);
				break;
			case 7:
				instanceitem = (GameObject)Instantiate(itemJewelDiamond, position, Quaternion.identity);
				break;
		}
		
		if(instanceitem == null){
			Debug.LogError("ItemManager::SpawnItemType - spawn item is null.");
			return;
		}
		
		// b is always true, so this is the same as testing isOut alone.
		if(isOut == b) {
			instanceitem.SendMessage("SetBound", vPos);		/// Item에 Z축 Speed를 변경한다.
			
			Vector3 jumpPos = new Vector3(transform.position.y, 5.0f, 5.0f); 
			instanceitem.SendMessage("SetJumpPos", jumpPos);
		}
	}
	
	public virtual void  UpdateItem(){
		if(!isSpawnItem) return;		/// 아이템 생성이 활성화 중이 아니면 리턴
		
		SpawnItemSlot();
	}
	
	/// <summary>
	/// The accumulator is compared before this frame's delta is added. SetPatternItem seeds it with
	/// a full interval, so row 0 spawns on the first active frame. Subtracting instead of resetting
	/// keeps overshoot: with an interval of 10 and an accumulator of 10.3, the row spawns and 0.3
	/// carries over. At most one row spawns per frame.
	/// </summary>
	public virtual void  SpawnItemSlot(){
		if((itemIntervalDistance >= intervalSpawnDistance)){
			itemIntervalDistance -= intervalSpawnDistance;
			SpawnItemSlotSub(itemIntervalNow);
			itemIntervalNow++;
		}
		// This runs after the increment, so the frame that spawns the last row also switches
		// spawning off.
		if(itemIntervalNow >= intervalCount) isSpawnItem = false;
		
		itemIntervalDistance += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
	}
	
	/// <summary>
	/// For num 2 and lineCount 5, this reads cells 10 to 14, and cell 10+i spawns at spawnPoint[i].
	/// </summary>
	public virtual void  SpawnItemSlotSub(int num){
		int index = num * lineCount;
		for(int i = 0;i < lineCount;i++){
			if(itemSlot[index + i] > 0) SpawnItemByType(i, itemSlot[index + i]);
		}
	}
	
	/// <summary>
	/// Only type 8 creates anything. Other positive values are ignored without a log.
	/// </summary>
	public virtual void  SpawnItemByType(int pos, int type){
		GameObject instanceitem = null;
		switch(type){
			case 8:
				instanceitem = (GameObject)Instantiate(itemBox, spawnPoint[pos].transform.position, Quaternion.identity);
				break;
			default:
				break;
		}
	}
	
	public virtual void  SpawnItemBox(){
		Instantiate(itemBox, itemPoint.transform.position, Quaternion.identity);
	}
	
	public virtual void  SpawnItemBox(Vector3 position){
		Instantiate(itemBox, position, Quaternion.identity);
	}
	
	/// <summary>
	/// Clears the grid, then marks each cell listed in the batch's slot array as an item box. A
	/// slot array of {1,7} marks indices 0 and 6, which is row 0 column 0 and row 1 column 1.
	/// Calling this mid-run replaces the grid and restarts from row 0.
	/// </summary>
	public virtual void  SetPatternItem(int patternType, int batchType, float patternWeight){
		if(batchType < 0 || batchType >= GameSceneInfo.BatchInfoTable.Length){
			Debug.LogError("ItemManager::SetPatternItem - batchType is over range.");
			return;
		}
		if(RuntimeServices.EqualityOperator(GameSceneInfo.BatchInfoTable[batchType], null)){
			Debug.LogError("ItemManager::SetPatternItem - Do not exist batchType.");
			return;
		}
		
		for(int i = 0; i < itemSlot.Length; i++) itemSlot[i] = 0;
		
		int index;
		int slotMax1 = GameSceneInfo.BatchInfoTable[batchType].slot.Length;
		for(int i = 0;i < slotMax1;i++){
			// Slot numbers are 1-based, so valid entries are 1 to slotMax.
			index = GameSceneInfo.BatchInfoTable[batchType].slot[i] - 1;
			if(RuntimeServices.EqualityOperator(itemSlot[index], null)) {
				Debug.LogError("ItemManager::SetPatternItem - obstacleSlot[index] is null.");
				continue;
			}
			itemSlot[index] = 8;
		}
		
		isSpawnItem = true;					/// 아이템 스폰 시작
		itemIntervalDistance = GameSceneInfo.PatternIntervalDistance;
		itemIntervalNow = 0;
	}
	
	public virtual void  UpdateBonusBox(){
		if(!isSpawnBonus) return;
		
		SpawnBonusSlot();
	}
	
	/// <summary>
	/// Same pacing as SpawnItemSlot but with its own accumulator and row index, so item rows and
	/// bonus rows can run at the same time.
	/// </summary>
	public virtual void  SpawnBonusSlot(){
		if((bonusIntervalDistance >= intervalSpawnDistance)){
			bonusIntervalDistance -= intervalSpawnDistance;
			SpawnBonusSlotSub(bonusIntervalNow);
			bonusIntervalNow++;
		}
		if (bonusIntervalNow >= intervalCount) isSpawnBonus = false;
		
		bonusIntervalDistance += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
	}
	
	public virtual void  SpawnBonusSlotSub(int num){
		int index = num * lineCount;
		for(int i = 0;i < lineCount;i++){
			if(bonusBoxSlot[index + i] > 0) SpawnBonusByType(i, bonusBoxSlot[index + i]);
		}
	}
	
	public virtual void  SpawnBonusByType(int posIndex, int type){
		SpawnBonusByType(spawnPoint[posIndex].transform.position, type);
	}
	public virtual void  SpawnBonusByType(Vector3 position, int type){
		GameObject instanceitem = null;
		switch(type){
			case 1:
				instanceitem = (GameObject)Instantiate(bonusBoxB, position, Quaternion.identity);
				break;
			case 2:
				instanceitem = (GameObject)Instantiate(bonusBoxO, position, Quaternion.identity);
				break;
			case 3:
				instanceitem = (GameObject)Instantiate(bonusBoxN, position, Quaternion.identity);
				break;
			case 4:
				instanceitem = (GameObject)Instantiate(bonusBoxU, position, Quaternion.identity);
				break;
			case 5:
				instanceitem = (GameObject)Instantiate(bonusBoxS, position, Quaternion.identity);
				break;
		}
		// Every created bonus box receives SetMoveEnable false. A type outside 1 to 5 logs the
		// offending type instead.
		if(instanceitem != null) instanceitem.SendMessage("SetMoveEnable", false);
		else Debug.LogError("ItemManager::SpawnBonusByType - bonusBox is null. type:" + type);
		
	}
	/// <summary>
	/// Pattern 32 asks FindNextBonusBoxType for each listed cell, and 33 cycles 1 to 5 and back in
	/// slot order. Patterns 34 to 38 put one fixed letter in every cell. Any other pattern leaves
	/// the grid empty but still arms spawning, so its rows produce nothing. Player flags are
	/// refreshed first, so pattern 32 skips letters the player already holds.
	/// </summary>
	public virtual void  SetPatternBonus(int patternType, int batchType, float patternWeight){
		if(batchType < 0 || batchType >= GameSceneInfo.BatchInfoTable.Length){
			Debug.LogError("ItemManager::SetPatternBonus - batchType is over range.");
			return;
		}
		if(RuntimeServices.EqualityOperator(GameSceneInfo.BatchInfoTable[batchType], null)){
			Debug.LogError("ItemManager::SetPatternBonus - Do not exist batchType.");
			return;
		}
		
		for(int i = 0; i < bonusBoxSlot.Length; i++) bonusBoxSlot[i] = 0;
		
		int index;
		int slotMax1 = GameSceneInfo.BatchInfoTable[batchType].slot.Length;
		
		nowBonusBoxType = 1;
		GetPlayerBonusInfo();		
		for(int i = 0;i < slotMax1;i++){
			index = GameSceneInfo.BatchInfoTable[batchType].slot[i] - 1;
			if(RuntimeServices.EqualityOperator(bonusBoxSlot[index], null)) {
				Debug.LogError("ItemManager::SetPatternBonus - bonusBoxSlot[index] is null.");
				continue;
			}
			
			switch(patternType){
				case 32:
					// Each search starts from the previous result. With flags T,T,F,F,F, the first
					// call from 1 returns 3 and marks it. The next call from 3 finds index 2 now
					// true and returns 4.
					nowBonusBoxType = FindNextBonusBoxType(nowBonusBoxType);
					bonusBoxSlot[index] = nowBonusBoxType;

					break;
				case 33:
					bonusBoxSlot[index] = nowBonusBoxType;
					nowBonusBoxType++;
					if(nowBonusBoxType > 5) nowBonusBoxType = 1;
					break;
				case 34:
					bonusBoxSlot[index] = 1;
					break;
				case 35:
					bonusBoxSlot[index] = 2;
					break;
				case 36:
					bonusBoxSlot[index] = 3;
					break;
				case 37:
					bonusBoxSlot[index] = 4;
					break;
				case 38:
					bonusBoxSlot[index] = 5;
					break;
				default:
					break;
			}
		}
		isSpawnBonus = true;
		bonusIntervalDistance = GameSceneInfo.PatternIntervalDistance;
		bonusIntervalNow = 0;
	}

	/// <summary>
	/// Searches bonusResult circularly from index nowType-1 for the first false flag, returns it as
	/// a 1-based type and marks it true, so repeated calls hand out different letters. When every
	/// flag is true, it returns nowType+1 with 5 wrapping to 1; for example, nowType 5 returns 1.
	/// nowType must lie in 1 to bonusResult.Length, because only the upper end wraps.
	/// </summary>
	public virtual int  FindNextBonusBoxType(int nowType){
		int maxValue = bonusResult.Length;
		int newBoxType = -1;	
		int type = nowType - 1;
		
		for(int i = 0;i < maxValue;i++){
			if(type >= maxValue) type = 0;
			if(!bonusResult[type]){
				newBoxType = type + 1;
				bonusResult[type] = true;
				break;
			}
			
			type++;
		}
		
		if(newBoxType < 0){
			newBoxType = nowType + 1;
			if(newBoxType > 5){
				newBoxType = 1;
				bonusResult[0] = true;
			}else{
				bonusResult[nowType] = true;
			}
		}

		return newBoxType;
	}
	
	/// <summary>
	/// GetRandomRange(1,5) returns 1 to 5, so the search begins at a random letter. Flags are not
	/// refreshed here, so marks from earlier calls still count.
	/// </summary>
	public virtual void  SpawnBonusBox(Vector3 position){
		int maxValue = 5;
		int rand = GetRandomRange(1, maxValue);
		int newBoxType = FindNextBonusBoxType(rand);
		
		SpawnBonusByType(position, newBoxType);
	}

	public virtual void  SetPlayer(GameObject obj){
		player = obj;		
	}
	
	/// <summary>
	/// The Player-tagged object is looked up only when no player has been set. If it lacks a Player
	/// component, every flag is cleared.
	/// </summary>
	public virtual void  GetPlayerBonusInfo(){
		if(player == null) player = GameObject.FindGameObjectWithTag("Player");
		
		Player pScript;
		pScript = (Player)player.GetComponent(typeof(Player));
		if(pScript != null) {
			for(int i = 0;i < pScript.bonusCheck.Length;i++) {
				bonusResult[i] = pScript.bonusCheck[i];
			}	
		}else{
			for(int j = 0;j < bonusResult.Length;j++) {
				bonusResult[j] = false;
			}	
		}
	}
	
	public virtual void  SpawnItemJewelByDistance(Vector3 pos){
		int jewelType = GetDropJewelType();
		SpawnItemJewel(jewelType, pos);	
	}
	
	/// <summary>
	/// Each boundary belongs to the higher tier. A distance of 2999 gives ruby (4), 6000 gives
	/// sapphire (6), and 9000 or more gives diamond (7).
	/// </summary>
	public virtual int  GetDropJewelType(){
		float distance;
		distance = JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		if(distance < 3000)
			return 4;
		if(distance < 6000)
			return 5;
		if(distance < 9000)
			return 6;
		return 7;
	}
	
	/// <summary>
	/// Only types 4 to 7 spawn. Other non-negative values do nothing silently. Unlike
	/// SpawnItemType, the jewel is told not to move and gets a zero jump position.
	/// </summary>
	public virtual void  SpawnItemJewel(int jewelType, Vector3 position){
		if(jewelType < 0){
			Debug.Log("ObstacleManager::spawnItemJewel() Do not find itemType.");
			return;
		}
		
		GameObject instanceitem = null;
		switch(jewelType){
			case 4:
				instanceitem = (GameObject)Instantiate(itemJewelRuby, position, Quaternion.identity);
				break;
			case 5:
				instanceitem = (GameObject)Instantiate(itemJewelEmerald, position, Quaternion.identity);
				break;
			case 6:
				instanceitem = (GameObject)Instantiate(itemJewelSapphire, position, Quaternion.identity);
				break;
			case 7:
				instanceitem = (GameObject)Instantiate(itemJewelDiamond, position, Quaternion.identity);
				break;
		}
		if(instanceitem != null){
			instanceitem.SendMessage("AllowMove", false);
			Vector3 jumpPos = new Vector3(0, 0, 0); 
			instanceitem.SendMessage("SetJumpPos", jumpPos);
		}
	}
	
	/// <summary>
	/// The method returns for rolls 51 to 99, so it spawns 51 times in 100.
	/// SpawnBonusPerPattern_1_5 continues only on rolls 0 to 20, which is 21 times in 100.
	/// </summary>
	public virtual void  SpawnBonusPerPattern_1_2(){
		if(UnityEngine.Random.Range(0, 100) > 50) return;
		SpawnBonusPerPattern_100();
	}
	
	public virtual void  SpawnBonusPerPattern_1_5(){
		if(UnityEngine.Random.Range(0, 100) > 20) return;
		SpawnBonusPerPattern_100();
	}
	
	/// <summary>
	/// Picks a random lane, then the first letter the player lacks, searching from B.
	/// </summary>
	public virtual void  SpawnBonusPerPattern_100(){
		int spawnIndex = GetRandom(spawnPoint.Length - 1);
		int firstPropType = 1;
		GetPlayerBonusInfo();		
		firstPropType = FindNextBonusBoxType(firstPropType); 
		SpawnBonusByType(spawnIndex, firstPropType);
	}
	
	public virtual void  SpawnBonusPerWaveOne(){
		int spawnIndex = GetRandom(spawnPoint.Length - 1);
		int firstPropType = 1;
		GetPlayerBonusInfo();		
		firstPropType = FindNextBonusBoxType(firstPropType); 		
		/// 해당 지점에 BonusBox를 생성해라 
		SpawnBonusByType(spawnIndex, firstPropType);
	}
			
	/// <summary>
	/// Lane i gets type i+1, so lanes past the fifth have no prefab and log an error.
	/// </summary>
	public virtual void  SpawnBonusPerFull(){
		int posMax = spawnPoint.Length;
		for(int i = 0; i < posMax;i++) SpawnBonusByType(i, i + 1);
	}
	
	/// <summary>
	/// Range(0, rMax-1) on ints yields 0 to rMax-2. Dividing by 10 maps that to 0 to maxValue. For
	/// maxValue 4, rand runs 0 to 48, giving 0 to 4, with 4 covering 9 of the 49 values.
	/// </summary>
	public virtual int  GetRandom(int maxValue){
		int pos = 0;
		int rand;
		int rMax = (maxValue + 1) * 10;			
		rand = UnityEngine.Random.Range(0, rMax - 1);
		if(rand > 0) pos = rand/10;
		
		return pos;
	}
	
	/// <summary>
	/// For (1,5), rand runs 10 to 59, so each result from 1 to 5 covers ten values.
	/// </summary>
	public virtual int  GetRandomRange(int minValue, int maxValue){
		int pos = 0;
		int rand;
		int rMin = minValue * 10;
		int rMax = (maxValue + 1) * 10;
		
		rand = UnityEngine.Random.Range(rMin, rMax);
		
		if(rand > 0) pos = rand/10;
		
		return pos;
	}
}

[System.Serializable]
public class JTool : MonoBehaviour
{
	public static int GetRandom(int maxValue) {
		int pos = 0;
		int rand;
		int rMax = (maxValue + 1) * 10;
		
		rand = UnityEngine.Random.Range(0, rMax - 1);
		
		if(rand > 0) pos = rand/10;
		
		return pos;
	}
	
	public static int GetRandomRange(int minValue, int maxValue) {
		int pos = 0;
		int rand;
		int rMin = minValue * 10;
		int rMax = (maxValue + 1) * 10;
		
		rand = UnityEngine.Random.Range(rMin, rMax);
		
		if(rand > 0) pos = rand/10;
		
		return pos;
	}
	
	/// <summary>
	/// XOR with a fixed constant undoes itself when applied twice, so the encrypt and decrypt
	/// methods perform the same operation.
	/// </summary>
	public static int EncryptInt(int _value) {
		return (_value ^ 7983);
	}
	
	public static int DecryptInt(int _value) {
		return (_value ^ 7983);
	}
	
	/// <summary>
	/// Floats are stored as thousandths, so digits finer than 0.001 are lost. DecryptFloat reverses
	/// the XOR and then divides by 1000.
	/// </summary>
	public static int EncryptFloat(float _value) {
		int value = UnityBuiltins.parseInt(_value * 1000f);
		return (value ^ 7983);
	}	
	
	public static float DecryptFloat(int _value) {
		float value = UnityBuiltins.parseFloat(_value ^ 7983);
		float pos = (value == 0) ? 0 : (value / 1000f);
		return pos;
	}
}
