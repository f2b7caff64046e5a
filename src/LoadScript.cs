/*
 * Loads the game's data tables from text assets when the object wakes, filling the GameSceneInfo
 * tables with friends, friend levels and equipment, abilities, bullets, events, enemies, bosses,
 * waves, patterns and batches. Each loader asks ReadFileCSV for the lines of one file, splits each
 * line on commas, parses columns by fixed position and writes one object per line into a table on
 * GameSceneInfo. The loaders must run in the order Awake uses. The friend level and equipment
 * loaders fill slots that FriendInfoInit pre-allocates, and CalcBulletMaxLevel reads the table
 * built by BulletInfoInit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LoadScript : MonoBehaviour {
	
	/// <summary>
	/// Once GameSceneInfo.isScriptLoad is set, later Awake calls on this or any other LoadScript
	/// skip the loading, so the tables are built once and not rebuilt on scene reloads.
	/// </summary>
	public virtual void Awake(){
		if(GameSceneInfo.isScriptLoad == false){
			GameSceneInfo.isScriptLoad = true;
			// Must come before FriendLevelInit and FriendEquipInfoInit, which look up rows by type
			// in FriendInfoTable and write into the arrays this call allocates.
			FriendInfoInit();
			FriendLevelInit();
			FriendEquipInfoInit();
			FriendEquipModelInit();
			FriendAbilityInfoInit();
			BulletInfoInit();
			// Must follow BulletInfoInit because it scans BulletInfoTable.
			CalcBulletMaxLevel();
			EventInfoInit();
			EnemyModelInfoInit();
			EnemyInfoInit();
			BossInfoInit();
			BossLevelInfoInit();
			WaveInfoInit();
			PatternInfoInit();
			BatchInfoInit();
		}
	}
	
	
	/// <summary>
	/// The path is relative to a Resources folder and has no extension. On a missing asset it logs
	/// and returns null; every caller then logs again and leaves its table unassigned.
	/// </summary>
	public virtual string[] ReadFileCSV(string path){
	    
		string[] values = null;
		
		
		TextAsset asset = null;
    	asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		
		if(asset == null){
   			Debug.LogError("ReadFileCSV Error! " + path);
			return null;
		}
		
		// Splits on the newline character only, so each line keeps any carriage return. Fields
		// read as text are trimmed for that reason.
		values = asset.text.Split("\n"[0]);
		
		return values;
	}
	
	
	/// <summary>
	/// Builds one FriendInfo per line and pre-creates its per-level FriendLevel and FriendEquipInfo
	/// objects, so the later friend loaders only fill existing slots.
	/// </summary>
	public virtual void FriendInfoInit(){
	string[] temp = null;
			
			temp = ReadFileCSV("SaveLoad/friendInfo");
			
			if(temp == null)
				Debug.LogError("CSV Load Error ! SaveLoad/friendInfo");
			else{
				int length = temp.Length -1;
				int i = 0;
				int j = 0;
				int _maxFriendLevelCount = 0;
				
				GameSceneInfo.FriendInfoTable = new FriendInfo[length];
				
				
				for(i = 0; i < length; i++){
					string[] value = temp[i].Split(","[0]);
			
					
					GameSceneInfo.FriendInfoTable[i] = new FriendInfo();
					
					// The type column is parsed as hexadecimal without a prefix, so "1A" gives 26.
					// The same type text must match in the level and equip files, which parse it
					// the same way.
					GameSceneInfo.FriendInfoTable[i].type = int.Parse(value[0], System.Globalization.NumberStyles.AllowHexSpecifier);
					GameSceneInfo.FriendInfoTable[i].model = int.Parse(value[1]);
					// Column 3 holds the action type and column 2 the level count, which is the
					// reverse of the order they are assigned here.
					GameSceneInfo.FriendInfoTable[i].actionType = (eFriendActionType)int.Parse(value[3]);
					_maxFriendLevelCount = int.Parse(value[2]);
					GameSceneInfo.FriendInfoTable[i].levelCount = _maxFriendLevelCount;
					GameSceneInfo.FriendInfoTable[i].name = value[4].Trim();
					GameSceneInfo.FriendInfoTable[i].grade = int.Parse(value[5]);
					GameSceneInfo.FriendInfoTable[i].icon = value[6].Trim();
					GameSceneInfo.FriendInfoTable[i].openType = int.Parse(value[7]);
					GameSceneInfo.FriendInfoTable[i].openValue = int.Parse(value[8]);
					GameSceneInfo.FriendInfoTable[i].message = value[9].Trim();
					GameSceneInfo.FriendInfoTable[i].desc = value[10].Trim();
					
					// Both arrays are sized by the level count, so a friend with a level count of
					// 5 accepts level and equip rows for levels 1 to 5.
					GameSceneInfo.FriendInfoTable[i].friendLevel = new FriendLevel[_maxFriendLevelCount];
					GameSceneInfo.FriendInfoTable[i].friendEquip = new FriendEquipInfo[_maxFriendLevelCount]; 
						
					
					
					for(j = 0; j < _maxFriendLevelCount;j++){
						GameSceneInfo.FriendInfoTable[i].friendLevel[j] = new FriendLevel();
						GameSceneInfo.FriendInfoTable[i].friendLevel[j].paramTable = new Hashtable();
						GameSceneInfo.FriendInfoTable[i].friendEquip[j] = new FriendEquipInfo();
						
					}
				}
			}
	}
	
	/// <summary>
	/// Each line names a friend type and a level, then name and value pairs that go into that
	/// level's paramTable.
	/// </summary>
	public virtual void FriendLevelInit(){
		string[] temp = null;
			
			temp = ReadFileCSV("SaveLoad/friendLevelInfo");
			
			if(temp == null)
				Debug.LogError("CSV Load Error ! SaveLoad/friendLevelInfo");
			else{
				int length = temp.Length -1;
				int friendInfo_Length = GameSceneInfo.FriendInfoTable.Length;
				int i = 0;
				int j = 0;
				int type = 0;
				int index = 0;
				int _friendInfo_index = 0;
				int _columnLen = 0;
				
				for(i = 0; i < length; i++){
					string[] value = temp[i].Split(","[0]);
					_columnLen = value.Length - 1;
					
					_friendInfo_index = -1;
					
					type = int.Parse(value[0], System.Globalization.NumberStyles.AllowHexSpecifier);
					
					// A linear search for the first friend with this type. If several friends
					// share a type, only the first receives the data.
					for(j = 0; j < friendInfo_Length;j++){
						if(GameSceneInfo.FriendInfoTable[j].type == type){
							_friendInfo_index = j;
							break;
						}
						
					}
					
					if(_friendInfo_index < 0){
						Debug.LogError("LoadScript::FriendLevelInit - GameSceneInfo.FriendInfoTable" + type + "is nothing");
						continue;
					}
					
					
					
					// The level column is 1-based: a value of 3 fills friendLevel[2].
					index = int.Parse(value[1]) - 1;
					
					
					if(GameSceneInfo.FriendInfoTable[_friendInfo_index] == null || GameSceneInfo.FriendInfoTable[_friendInfo_index].friendLevel[index] == null){
						Debug.LogError("Type :" + _friendInfo_index + " Level :" + index + " is null");
						continue;
					}
							
					
					
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendLevel[index].level = index+1;
					
					//로드
					for(j = 2; j < _columnLen; j+=2){
						string param = value[j].Trim();
						// An empty name or "0" marks an unused pair and is skipped.
						if(param.Length <= 0 || param == "0")
							continue;
						// Hashtable.Add throws if the same parameter name appears twice for one
						// friend level.
						GameSceneInfo.FriendInfoTable[_friendInfo_index].friendLevel[index].paramTable.Add(value[j].Trim(), float.Parse(value[j+1]));
					}
					
				}
			}
	}
	
	/// <summary>
	/// Fills each friend's equipment slot for one level with part ids and the money and cash
	/// figures in columns 2 to 8. The type lookup and the 1-based level mirror FriendLevelInit.
	/// </summary>
	public virtual void FriendEquipInfoInit(){
		string[] temp = null;
			
			temp = ReadFileCSV("SaveLoad/friendEquipInfo");
			
			if(temp == null)
				Debug.LogError("CSV Load Error ! SaveLoad/friendEquipInfo");
			else{
				int length = temp.Length -1;
				int friendInfo_Length = GameSceneInfo.FriendInfoTable.Length;
				int i = 0;
				int j = 0;
				int type = 0;
				int equipLevel = 0;
				int _friendInfo_index = 0;
				int _columnLen = 0;
				
				for(i = 0; i < length; i++){
					string[] value = temp[i].Split(","[0]);
					_columnLen = value.Length - 1;
					
					
					_friendInfo_index = -1;
					
					type = int.Parse(value[0], System.Globalization.NumberStyles.AllowHexSpecifier);
					
					for(j = 0; j < friendInfo_Length;j++){
						if(GameSceneInfo.FriendInfoTable[j].type == type){
							_friendInfo_index = j;
							break;
						}
						
					}
					
					if(_friendInfo_index < 0){
						// The message names FriendLevelInit even though it is logged from the
						// equipment loader.
						Debug.LogError("LoadScript::FriendLevelInit - GameSceneInfo.FriendInfoTable" + type + "is nothing");
						continue;
					}
						
					
					equipLevel = int.Parse(value[1]) - 1;
					
					if(GameSceneInfo.FriendInfoTable[_friendInfo_index] == null || GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel] == null){
						Debug.LogError("Type :" + _friendInfo_index + " EquipLevel :" + equipLevel + " is null");
						continue;
					}
					
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel].level = equipLevel+1;
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel].head = int.Parse(value[2]);
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel].weaponLeft = int.Parse(value[3]);
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel].weaponRight = int.Parse(value[4]);
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel].armLeft = int.Parse(value[5]);
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel].armRight = int.Parse(value[6]);
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel].money = int.Parse(value[7]);
					GameSceneInfo.FriendInfoTable[_friendInfo_index].friendEquip[equipLevel].cash = int.Parse(value[8]);
					
				}
			}
	}
	
	
	/// <summary>
	/// A flat table pairing a decimal type id with a part name.
	/// </summary>
	public virtual void FriendEquipModelInit(){
		string[] temp = null;
			
			temp = ReadFileCSV("SaveLoad/friendEquipModelInfo");
			
			if(temp == null)
				Debug.LogError("CSV Load Error ! SaveLoad/friendEquipModelInfo");
			else{
				int length = temp.Length -1;
				int i = 0;
				
				
				GameSceneInfo.FriendEquipModelTable = new FriendEquipModel[length];
				
				
				for(i = 0; i < length; i++){
					string[] value = temp[i].Split(","[0]);
			
					
					GameSceneInfo.FriendEquipModelTable[i] = new FriendEquipModel();
					
					GameSceneInfo.FriendEquipModelTable[i].type = int.Parse(value[0]);
					GameSceneInfo.FriendEquipModelTable[i].partName = value[1].Trim();
					
				}
			}
	}
	
	/// <summary>
	/// Each line has a type, a level count n, then n float values and one more integer after them.
	/// </summary>
	public virtual void FriendAbilityInfoInit(){
		string[] temp = null;
			
			temp = ReadFileCSV("SaveLoad/friendAbilityInfo");
			
			if(temp == null)
				Debug.LogError("CSV Load Error ! SaveLoad/friendAbilityInfo");
			else{
				int length = temp.Length -1;
				int i = 0;
				int j = 0;
				int _maxLevel = 0;
				
				GameSceneInfo.FriendAbilityInfoTable = new FriendAbilityInfo[length];
				
				
				for(i = 0; i < length; i++){
					string[] value = temp[i].Split(","[0]);
			
					
					GameSceneInfo.FriendAbilityInfoTable[i] = new FriendAbilityInfo();
					
					GameSceneInfo.FriendAbilityInfoTable[i].type = int.Parse(value[0]);
					_maxLevel = int.Parse(value[1]);
					GameSceneInfo.FriendAbilityInfoTable[i].maxLevel = _maxLevel;
					GameSceneInfo.FriendAbilityInfoTable[i].level = new float[_maxLevel];
					
					
					for(j = 0; j < _maxLevel;j++){
						GameSceneInfo.FriendAbilityInfoTable[i].level[j] = float.Parse(value[j + 2]);
					}
					
					// After the loop j equals _maxLevel, so this reads the column right after the
					// level values. With a level count of 3, the levels come from columns 2 to 4
					// and this value from column 5.
					GameSceneInfo.FriendAbilityInfoTable[i].randomValue = int.Parse(value[j + 2]);//Random
				}
			}
	}
	
	
	/// <summary>
	/// Builds one BulletInfo per line. The player type and bullet type are hexadecimal, like the
	/// friend type.
	/// </summary>
	public virtual void BulletInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/bulletInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/bulletInfo");
		else{
			int length = temp.Length -1;
			int i = 0;
			int j = 0;
			int _shotCount = 0;
			
			GameSceneInfo.BulletInfoTable = new BulletInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				
				GameSceneInfo.BulletInfoTable[i] = new BulletInfo();
				GameSceneInfo.BulletInfoTable[i].playerType = int.Parse(value[0], System.Globalization.NumberStyles.AllowHexSpecifier);
				GameSceneInfo.BulletInfoTable[i].bulletType = int.Parse(value[1], System.Globalization.NumberStyles.AllowHexSpecifier);
				
				GameSceneInfo.BulletInfoTable[i].level = int.Parse(value[2]);
				GameSceneInfo.BulletInfoTable[i].damage = int.Parse(value[3]);
				GameSceneInfo.BulletInfoTable[i].timeNormal = float.Parse(value[4]);
				GameSceneInfo.BulletInfoTable[i].timeInter = float.Parse(value[5]);
				_shotCount = int.Parse(value[6]);
				GameSceneInfo.BulletInfoTable[i].shotCount = _shotCount;
				GameSceneInfo.BulletInfoTable[i].bulletName =  new string[_shotCount];
				
				// The bullet names start at column 7, one per shot. The fields after them are read
				// from fixed columns 10 to 16 whatever the shot count, so the name cells fill
				// columns 7 to 9.
				for(j = 0; j < _shotCount;j++){
					GameSceneInfo.BulletInfoTable[i].bulletName[j] = value[7 + j].Trim();
				}
				
				GameSceneInfo.BulletInfoTable[i].speed = float.Parse(value[10]);
				GameSceneInfo.BulletInfoTable[i].scale = float.Parse(value[11]);
				
				GameSceneInfo.BulletInfoTable[i].money = int.Parse(value[12]);
				GameSceneInfo.BulletInfoTable[i].cash = int.Parse(value[13]);
				GameSceneInfo.BulletInfoTable[i].openType = int.Parse(value[14]);
				GameSceneInfo.BulletInfoTable[i].openValue = int.Parse(value[15]);
				GameSceneInfo.BulletInfoTable[i].specialAbility = float.Parse(value[16]);
				
			}
		}
	}
	
	/// <summary>
	/// Builds a max-level entry for five player types, numbered 1 to 5. Entry i uses bullet type
	/// 0x20001 + i, so i = 2 gives player type 3 and bullet type 0x20003.
	/// </summary>
	public virtual void CalcBulletMaxLevel(){
		int _playerCount = 5;
		int length =GameSceneInfo.BulletInfoTable.Length;
		
		// An empty bullet table leaves BulletMaxLevelTable unassigned.
		if(length <= 0){
			Debug.LogError("LoadScript::CalcBulletLevelMax - BulletInfoTable is null");
			return;
		}
		
		GameSceneInfo.BulletMaxLevelTable = new BulletMaxLevel[_playerCount];
		
		for(int i = 0; i < _playerCount ; i++){
			GameSceneInfo.BulletMaxLevelTable[i] = new BulletMaxLevel();
			GameSceneInfo.BulletMaxLevelTable[i].playerType = i+1; //PlayerType
			GameSceneInfo.BulletMaxLevelTable[i].maxLevel = FindBulletMaxLevel((eBulletType)(0x20001 + i));
		}
		
	}
	
	/// <summary>
	/// Returns the highest level among rows with this bullet type. If no row matches, it returns 1.
	/// </summary>
	public virtual int FindBulletMaxLevel(eBulletType bulletType){
		int bulletInfolength = GameSceneInfo.BulletInfoTable.Length;
		int level = 1;
		
		for(int i = 0; i < bulletInfolength; i++){
			if(GameSceneInfo.BulletInfoTable[i].bulletType == (int)bulletType){
				if(GameSceneInfo.BulletInfoTable[i].level > level)
					level = GameSceneInfo.BulletInfoTable[i].level;
			}
		}
		
		return level;
	}
	
	/// <summary>
	/// Turns each event's rate into a cumulative range [rateLow, rateHigh], with the running sum
	/// kept in GameSceneInfo.EventRateTotal, which is reset first.
	/// </summary>
	public virtual void EventInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/eventInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/eventInfo");
		else{
			int i = 0;
			GameSceneInfo.EventRateTotal = 0;
			int length = temp.Length -1;
			
			GameSceneInfo.EventInfoTable = new EventInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				
				GameSceneInfo.EventInfoTable[i] = new EventInfo();
				GameSceneInfo.EventInfoTable[i].eventType = int.Parse(value[0]);
				GameSceneInfo.EventInfoTable[i].rate = int.Parse(value[1]);
				
				// Any positive value in column 2 sets isTime, and zero or negative clears it.
				if(int.Parse(value[2]) > 0)
					GameSceneInfo.EventInfoTable[i].isTime = true;
				else
					GameSceneInfo.EventInfoTable[i].isTime = false;
				
				GameSceneInfo.EventInfoTable[i].length = int.Parse(value[3]);
				GameSceneInfo.EventInfoTable[i].pre = int.Parse(value[4]);
				GameSceneInfo.EventInfoTable[i].finish = int.Parse(value[5]);
				GameSceneInfo.EventInfoTable[i].speed = int.Parse(value[6]);
				
				// The first range starts at the total itself and each later one starts one past
				// the previous high. With rates 10 and 20, the ranges are 0 to 10 and 11 to 30,
				// and the total ends at 30.
				if(i == 0)
					GameSceneInfo.EventInfoTable[i].rateLow = GameSceneInfo.EventRateTotal;
				else
					GameSceneInfo.EventInfoTable[i].rateLow = GameSceneInfo.EventRateTotal + 1;
				
				GameSceneInfo.EventRateTotal += GameSceneInfo.EventInfoTable[i].rate;
				
				GameSceneInfo.EventInfoTable[i].rateHigh = GameSceneInfo.EventRateTotal;
				
				
			}
		}
	}
	
	/// <summary>
	/// Column 0 is not read. Entries are identified by their row position only.
	/// </summary>
	public virtual void EnemyModelInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/enemyModelInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/enemyModelInfo");
		else{
			int length = temp.Length -1;
			int i = 0;
			
			
			GameSceneInfo.EnemyModelInfoTable = new EnemyModelInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				
				GameSceneInfo.EnemyModelInfoTable[i] = new EnemyModelInfo();
				
				GameSceneInfo.EnemyModelInfoTable[i].name = value[1].Trim();
				GameSceneInfo.EnemyModelInfoTable[i].ani_run = value[2].Trim();
				GameSceneInfo.EnemyModelInfoTable[i].ani_attack = value[3].Trim();
				GameSceneInfo.EnemyModelInfoTable[i].ani_hit = value[4].Trim();
				
				
			}
		}
	}
	
	/// <summary>
	/// Column 0 is skipped here as well. modelType is stored as a number and is not resolved
	/// against the enemy model table.
	/// </summary>
	public virtual void EnemyInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/enemyInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/enemyInfo");
		else{
			int length = temp.Length -1;
			int i = 0;
			
			
			GameSceneInfo.EnemyInfoTable = new EnemyInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				
				GameSceneInfo.EnemyInfoTable[i] = new EnemyInfo();
				
				GameSceneInfo.EnemyInfoTable[i].modelType = int.Parse(value[1]);
				GameSceneInfo.EnemyInfoTable[i].HP= int.Parse(value[2]);
				GameSceneInfo.EnemyInfoTable[i].Point = int.Parse(value[3]);
				GameSceneInfo.EnemyInfoTable[i].Scale = float.Parse(value[4]);
				GameSceneInfo.EnemyInfoTable[i].collision = float.Parse(value[5]);
				
			}
		}
	}
	
	/// <summary>
	/// Reads the kill count, type and level from columns 1 to 3 and ignores column 0.
	/// </summary>
	public virtual void BossInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/bossInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/bossInfo");
		else{
			int length = temp.Length -1;
			int i = 0;
			int _length = 0;
			
			GameSceneInfo.BossInfoTable = new BossInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				_length = value.Length;
				
				GameSceneInfo.BossInfoTable[i] = new BossInfo();
				
				GameSceneInfo.BossInfoTable[i].killCount = int.Parse(value[1]);
				GameSceneInfo.BossInfoTable[i].type = int.Parse(value[2]);
				GameSceneInfo.BossInfoTable[i].level = int.Parse(value[3]);
				
			}
		}
	}
	
	/// <summary>
	/// Each line gives a boss type and level, then name and value pairs starting at column 2. Empty
	/// or "0" names are skipped, and a repeated name in one row makes Hashtable.Add throw.
	/// </summary>
	public virtual void BossLevelInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/bossLevelInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/bossLevelInfo");
		else{
			int length = temp.Length -1;
			int i = 0;
			int _length = 0;
			int j= 0;
			
			GameSceneInfo.BossLevelInfoTable = new BossLevelInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				_length = value.Length;
				
				GameSceneInfo.BossLevelInfoTable[i] = new BossLevelInfo();
				GameSceneInfo.BossLevelInfoTable[i].paramTable = new Hashtable();
				
				GameSceneInfo.BossLevelInfoTable[i].type = int.Parse(value[0]);
				GameSceneInfo.BossLevelInfoTable[i].level = int.Parse(value[1]);
				
				
				for(j = 2; j < _length; j+=2){
					string param = value[j].Trim();
					if(param.Length <= 0 || param == "0")
						continue;
					
					GameSceneInfo.BossLevelInfoTable[i].paramTable.Add(value[j].Trim(), float.Parse(value[j+1]));
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Columns 1 to 7 are fixed fields. Column 7 gives the number of pattern ids that follow from
	/// column 8.
	/// </summary>
	public virtual void WaveInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/waveInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/waveInfo");
		else{
			int length = temp.Length -1;
			int i = 0;
			int j= 0;
			int _length = 0;
			int _patternCount = 0;
			
			GameSceneInfo.WaveInfoTable = new WaveInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				_length = value.Length;
				
				GameSceneInfo.WaveInfoTable[i] = new WaveInfo();
				
				GameSceneInfo.WaveInfoTable[i].count = int.Parse(value[1]);
				GameSceneInfo.WaveInfoTable[i].action = int.Parse(value[2]);
				GameSceneInfo.WaveInfoTable[i].coinRate = int.Parse(value[3]);
				GameSceneInfo.WaveInfoTable[i].itemRate = int.Parse(value[4]);
				GameSceneInfo.WaveInfoTable[i].itemSpawnType = int.Parse(value[5]);
				GameSceneInfo.WaveInfoTable[i].patternWeight = float.Parse(value[6]);
				_patternCount = int.Parse(value[7]);
				GameSceneInfo.WaveInfoTable[i].patternCount = _patternCount;
				
				// With a pattern count of zero, patternType is left unassigned rather than set to
				// an empty array.
				if(_patternCount > 0){
					GameSceneInfo.WaveInfoTable[i].patternType =  new int[_patternCount];
					
					for(j = 0; j < _patternCount;j++){
						GameSceneInfo.WaveInfoTable[i].patternType[j] = int.Parse(value[8 + j]);
					}
				}
			}
		}
	}
	
	public virtual void PatternInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/patternInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/patternInfo");
		else{
			int length = temp.Length -1;
			int i = 0;
			
			
			GameSceneInfo.PatternInfoTable = new PatternInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				
				GameSceneInfo.PatternInfoTable[i] = new PatternInfo();
				
				GameSceneInfo.PatternInfoTable[i].index = int.Parse(value[0]);
				GameSceneInfo.PatternInfoTable[i].type = int.Parse(value[1]);
				GameSceneInfo.PatternInfoTable[i].batchType = int.Parse(value[2]);
				
				
			}
		}
	}
	
	/// <summary>
	/// Keeps only the positive values from column 1 onward, in order, as the batch slots. Column 0
	/// is ignored.
	/// </summary>
	public virtual void BatchInfoInit(){
		string[] temp = null;
		
		temp = ReadFileCSV("SaveLoad/batchInfo");
		
		if(temp == null)
			Debug.LogError("CSV Load Error ! SaveLoad/batchInfo");
		else{
			int length = temp.Length -1;
			int i = 0;
			int j= 0;
			int _length = 0;
			int _dataCount = 0;
			int _index = 0;
			
			GameSceneInfo.BatchInfoTable = new BatchInfo[length];
			
			for(i = 0; i < length; i++){
				string[] value = temp[i].Split(","[0]);
				_length = value.Length;
				
				GameSceneInfo.BatchInfoTable[i] = new BatchInfo();
				
				// Two passes over the row: the first counts the positive cells to size the array,
				// and the second copies them. The row "7,3,0,5" gives slot {3, 5}.
				_dataCount = 0;
				
				for(j = 1; j < _length; j++){
					if(int.Parse(value[j]) > 0)
						_dataCount++;
				}
				
				
				// A row with no positive cells leaves slot unassigned.
				if(_dataCount > 0){
					GameSceneInfo.BatchInfoTable[i].slot = new int[_dataCount];
					_index = 0;
					
					for(j = 1; j < _length; j++){
						if(int.Parse(value[j]) > 0){
							GameSceneInfo.BatchInfoTable[i].slot[_index] = int.Parse(value[j]);
							_index++;
						}
					}
				}
				
			}
		}
	}
}
