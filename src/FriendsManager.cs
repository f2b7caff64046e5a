/*
 * Spawns the player's equipped friend characters when the scene wakes and adds their bonus
 * abilities into shared SA_ totals on GameSceneInfo. Awake zeroes those totals first. It then
 * instantiates each filled inventory slot at its matching point, hands the friend script its table
 * and level indices, attaches equipment parts and, when the inventory says so, adds the friend's
 * bonus ability. Parts are cloned from Resources, renamed to their resource name and parented
 * under named bone transforms found by a depth-first search. AdjustParts swaps parts on this
 * object's own hierarchy for a given level, matching old parts by that name.
 */
using UnityEngine;

[System.Serializable]
public class FriendsManager : MonoBehaviour {
	
	// 비프랜드 게임매니저 ojbect
	public GameManager gameManager;

	// 프랜드들이 붙어 다니는 위치 정보.
	public Transform[] points;


	// 프랜드1 프리팹 모델들.
	public GameObject rushFarmer;
	/// <summary>
	/// These prefab fields feed MakeFriendObject, which picks one per eFriendType value; shotHammer
	/// is also its fallback for any type the switch does not list.
	/// </summary>
	public GameObject rushPlumber;
	public GameObject rushLion;

	// 프랜드2 프리팹 모델들.
	public GameObject shotHammer;
	public GameObject shotPineapple;
	public GameObject shotCut;

	// 프랜드3 프리팹 모델들.
	public GameObject defFarmer;
	public GameObject defMonkey;
	public GameObject defScare;

	// 프랜드4 프리팹 모델들.
	public GameObject subWizard;
	public GameObject subMonkey;
	public GameObject subToto;
	
	// Use this for initialization
	public virtual void Awake () {
		// The order matters: the totals are reset before FriendsInit adds to them with +=, so
		// bonuses from an earlier run cannot pile up.
		InitFriendSubAbility();
		FriendsInit();
	}
	
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}

	/// <summary>
	/// Walks every inventory slot and builds one friend per filled slot. Any failed lookup logs an
	/// error and skips only the rest of that slot.
	/// </summary>
	public virtual void FriendsInit() {

		bool isEquip = true;

		// Slot i is placed at points[i], so points must hold at least GetMaxSlot() entries.
		int maxSlot = MyInfo.gFriendInventory.GetMaxSlot();
		for(int i = 0 ; i < maxSlot; i++ ) {
			int friendType = MyInfo.gFriendInventory.GetSlotType(i);
			if(friendType == (int)eFriendType.None) {
				continue;
			}

			// The item count becomes a zero-based level. A count of 3 gives index 2, and a count
			// of 0 gives -1, which is raised to 0.
			int friendLevel = MyInfo.gFriendInventory.GetItemCnt(friendType) -1;
			if(friendLevel < 0)	friendLevel = 0;

			// The object is created before the table checks, so a slot skipped further down leaves
			// its friend in the scene without script data or parts.
			GameObject friendObject = MakeFriendObject(friendType, points[i]);
			if(friendObject == null) {
				Debug.LogError("FriendsManager::FriendsInit() - makeFriendObject is error!!");
				continue;
			}

			if(GameSceneInfo.FriendInfoTable == null) {
				Debug.LogError("FriendsManager::FriendsInit() - makeFriendObject is error!!");
				continue;
			}

			// 해당 타입의  세팅값 가져옴.
			int pIndex = -1;
			// Linear search for the first table row whose type matches; pIndex stays -1 if none
			// does.
			for(int j = 0 ; j < GameSceneInfo.FriendInfoTable.Length; j++) {
				if(GameSceneInfo.FriendInfoTable[j].type == friendType) {
					pIndex = j;
					break;
				}
			}
			if(pIndex < 0) {
				Debug.LogError("FriendsManager::FriendsInit - Do not exist FriendInfoTable");
				continue;
			}

			// Clamps the level to the table's range. With levelCount 3, a computed level of 4
			// becomes 2.
			if(friendLevel >= GameSceneInfo.FriendInfoTable[pIndex].levelCount) {
				friendLevel = GameSceneInfo.FriendInfoTable[pIndex].levelCount-1;
			}

			if(GameSceneInfo.FriendInfoTable[pIndex].friendLevel[friendLevel] == null){
				Debug.LogError("FriendsManager::FriendsInit - Do not exist friendLevel");
				continue;
			}

			eFriendActionType pType = GameSceneInfo.FriendInfoTable[pIndex].actionType;
			if(pType == eFriendActionType.Rush) {
				// Every branch sets the same three fields before SendMessage, so SetScriptData
				// runs with the table row and level already in place.
				FriendRush script = (FriendRush)friendObject.GetComponent(typeof(FriendRush));
				script.tableIndex = pIndex;
				script.levelIndex = friendLevel;
				script.isLobby = false;
				
				script.SendMessage("SetScriptData");
			}
			else if(pType == eFriendActionType.Shot) {
				FriendShot script = (FriendShot)friendObject.GetComponent(typeof(FriendShot));
				script.tableIndex = pIndex;
				script.levelIndex = friendLevel;
				script.isLobby = false;
				script.SendMessage("SetScriptData");
			}
			else if(pType == eFriendActionType.Def) {
				FriendDef script = (FriendDef)friendObject.GetComponent(typeof(FriendDef));
				script.tableIndex = pIndex;
				script.levelIndex = friendLevel;
				script.isLobby = false;
				script.SendMessage("SetScriptData");
			}
			else if(pType == eFriendActionType.Sub) {
				FriendSub script = (FriendSub)friendObject.GetComponent(typeof(FriendSub));
				script.tableIndex = pIndex;
				script.levelIndex = friendLevel;
				script.isLobby = false;
				script.SendMessage("SetScriptData");
			}
			else {
				// An unknown action type only logs here; parts and the ability are still applied
				// below.
				Debug.LogError("FriendsManager::FriendInit - Do not exist FriendScriptType");
			}

			// 프랜드 장비 조정
			if(GameSceneInfo.FriendInfoTable[pIndex].friendEquip[friendLevel] == null ) {
				Debug.LogError("FriendManager::FriendsInit - Do not exist friendEquip");
				continue;
			}

			// friendLevel is used directly as the friendEquip index. AdjustParts instead searches
			// friendEquip by each entry's level field.
			FriendAttachParts(friendObject, pIndex, friendLevel);

			// 프랜드 능력치 적용
			InvenItemInfo pInfo = new InvenItemInfo();
			// The bonus is added only when GetInfo returns true. Its value is passed as a level,
			// which AddFriendAblility turns into a table row by subtracting 1.
			if(MyInfo.gFriendInventory.GetInfo(friendType, pInfo) == isEquip) {
				AddFriendAblility((eFriendAbility)pInfo.mBonusAbilityType, pInfo.mBonusAbilityValue);
			}
		}
	}

	/// <summary>
	/// Clones the prefab for the given friend type at the position and rotation of pos and returns
	/// the new object.
	/// </summary>
	public virtual GameObject MakeFriendObject(int type , Transform pos) {
		GameObject friendObj = null;
		switch(type) {
			case (int)eFriendType.RushFarmer: {
				friendObj = (GameObject)Instantiate(rushFarmer, pos.transform.position, pos.transform.rotation);
				break;
			}
			case (int)eFriendType.RushPlumber: {
				friendObj = (GameObject)Instantiate(rushPlumber, pos.transform.position, pos.transform.rotation);
				break;
			}
			case (int)eFriendType.RushLion: {
				friendObj = (GameObject)Instantiate(rushLion, pos.transform.position, pos.transform.rotation);
				break;
			}
		
			case (int)eFriendType.ShotHammer: {
				friendObj = (GameObject)Instantiate(shotHammer, pos.transform.position, pos.transform.rotation);
				break;
			}
			case (int)eFriendType.ShotPineapple: {
				friendObj = (GameObject)Instantiate(shotPineapple, pos.transform.position, pos.transform.rotation);
				break;
			}
			case (int)eFriendType.ShotCut: {
				friendObj = (GameObject)Instantiate(shotCut, pos.transform.position, pos.transform.rotation);
				break;
			}
		
			case (int)eFriendType.DefFarmer: {
				friendObj = (GameObject)Instantiate(defFarmer, pos.transform.position, pos.transform.rotation);
				break;
			}
			case (int)eFriendType.DefMonkey: {
				friendObj = (GameObject)Instantiate(defMonkey, pos.transform.position, pos.transform.rotation);
				break;
			}
			case (int)eFriendType.DefScare: {
				friendObj = (GameObject)Instantiate(defScare, pos.transform.position, pos.transform.rotation);
				break;
			}
			
			case (int)eFriendType.SubWizard: {
				friendObj = (GameObject)Instantiate(subWizard, pos.transform.position, pos.transform.rotation);
				break;
			}
			case (int)eFriendType.SubMonkey: {
				friendObj = (GameObject)Instantiate(subMonkey, pos.transform.position, pos.transform.rotation);
				break;
			}
			case (int)eFriendType.SubToto: {
				friendObj = (GameObject)Instantiate(subToto, pos.transform.position, pos.transform.rotation);
				break;
			}

			default: {
				// Any type value outside the listed cases still spawns the shotHammer prefab, so
				// the caller's null check does not catch unknown types.
				friendObj = (GameObject)Instantiate(shotHammer, pos.transform.position, pos.transform.rotation);
				break;
			}
		}
		return friendObj;
	}

	/// <summary>
	/// Zeroes every SA_ total that AddFriendAblility adds to. It must run before any friend's
	/// ability is applied.
	/// </summary>
	public virtual void InitFriendSubAbility() {	// 초기화

		GameSceneInfo.SA_DropRateCoin = 0;				
		GameSceneInfo.SA_DropRateItem = 0;				
		GameSceneInfo.SA_ExtDistanceBoss = 0;			
		GameSceneInfo.SA_ExtDistanceBonusEvent = 0;	
		GameSceneInfo.SA_ExtTimeMagnet = 0;			
		GameSceneInfo.SA_ExtTimePanel = 0;				
		GameSceneInfo.SA_ExtDistanceRush = 0;			
		GameSceneInfo.SA_IncObstacleScore = 0;			
		GameSceneInfo.SA_IncComboScore = 0;			
		GameSceneInfo.SA_IncCloseComboDistance = 0;	
		GameSceneInfo.SA_WaveMakeJewel = 0;			
		GameSceneInfo.SA_WaveMakeBonusBox = 0;			
		GameSceneInfo.SA_IncScore = 0;					
		GameSceneInfo.SA_IncExp = 0;					
		GameSceneInfo.SA_Shield = 0;					
		GameSceneInfo.SA_ObstacleScaleDown = 0;		
		GameSceneInfo.SA_DecSpeedInc = 0;				

	}

	/// <summary>
	/// Finds the ability row for type, reads the value for the given level and adds it to the
	/// matching SA_ total. Types with no case in the switch are ignored after the checks.
	/// </summary>
	public virtual void AddFriendAblility(eFriendAbility type, int level) {

		// 해당 타입의 세팅값 가져옴.
		int pIndex = -1;
		int pLength = GameSceneInfo.FriendAbilityInfoTable.Length;
		for(int i = 0 ; i < pLength; i++) {
			if(GameSceneInfo.FriendAbilityInfoTable[i].type == (int)type) {
				pIndex = i;
				break;
			}
		}
		if( pIndex < 0) {
			Debug.LogError("FriendsManager::AddFriendAbility - Do not find type in table.");
			return;
		}

		// The table row is zero-based while the ability level from the inventory starts at 1, so
		// level 1 reads level[0]. A level of 0 gives -1, which is reported as out of range.
		int Level = level - 1;

		// The checks run in order, so a negative index or a missing array is caught before
		// level[Level] is read.
		if( Level < 0 ||
				GameSceneInfo.FriendAbilityInfoTable[pIndex].level == null ||
				GameSceneInfo.FriendAbilityInfoTable[pIndex].level.Length <= Level ||
				GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level] ==  null ) 
		{
			Debug.LogError("FriendManager::AddFriendAbility - level range is error.");
			return;
		}

		// playSpeedInc is only set and used by the DecSpeedInc case.
		float playSpeedInc = 0;

		switch(type) {
			
			case eFriendAbility.DropRateCoin: {
				GameSceneInfo.SA_DropRateCoin += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.DropRateItem: {
				GameSceneInfo.SA_DropRateItem += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.ExtDistanceBoss: {
				GameSceneInfo.SA_ExtDistanceBoss += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.ExtDistanceBonusEvent: {
				GameSceneInfo.SA_ExtDistanceBonusEvent += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.ExtTimeMagnet: {
				GameSceneInfo.SA_ExtTimeMagnet += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.ExtTimePanel: {
				GameSceneInfo.SA_ExtTimePanel += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.ExtDistanceRush: {
				GameSceneInfo.SA_ExtDistanceRush += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.IncObstacleScore: {
				GameSceneInfo.SA_IncObstacleScore += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.IncComboScore: {
				GameSceneInfo.SA_IncComboScore += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.IncCloseComboDistance: {
				GameSceneInfo.SA_IncCloseComboDistance += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.WaveMakeJewel: {
				GameSceneInfo.SA_WaveMakeJewel += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.WaveMakeBonusBox: {
				GameSceneInfo.SA_WaveMakeBonusBox += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.IncScore: {
				GameSceneInfo.SA_IncScore += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.IncExp: {
				GameSceneInfo.SA_IncExp += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.Shield: {
				// Shield is the only total whose entry goes through parseInt before it is added;
				// all other entries are added as read.
				GameSceneInfo.SA_Shield += UnityScript.Lang.UnityBuiltins.parseInt(GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level]);
				break;
			}
			case eFriendAbility.ObstacleScaleDown: {
				GameSceneInfo.SA_ObstacleScaleDown += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				break;
			}
			case eFriendAbility.DecSpeedInc: {
				GameSceneInfo.SA_DecSpeedInc += GameSceneInfo.FriendAbilityInfoTable[pIndex].level[Level];
				// This uses the running total, not just this friend's share. With PlaySpeedInc 2
				// and a total of 10, it passes 2 * 10 * 0.01 = 0.2 to the game manager.
				playSpeedInc = GameSceneInfo.PlaySpeedInc * GameSceneInfo.SA_DecSpeedInc * 0.01f;
				gameManager.DecPlaySpeedInc(playSpeedInc);
				break;
			}
			default: {
				break;
			}
		}
	}

	/// <summary>
	/// Looks up the row for type, finds the friendEquip entries whose level field equals level and
	/// level-1, and either attaches a fresh set of parts or swaps only the slots that differ. It
	/// works on this component's own gameObject.
	/// </summary>
	public virtual void AdjustParts(int type, int level) {
		if(GameSceneInfo.FriendInfoTable == null) {
			Debug.LogError("Friend::AdjustParts - GameSceneInfo.FriendInfoTable is null");
			return;
		}

		// 해당 타입의 세팅값 가져옴.
		int typeIndex = -1;
		for(int i = 0 ; i < GameSceneInfo.FriendInfoTable.Length; i++) {
			if(GameSceneInfo.FriendInfoTable[i].type == type) {
				typeIndex = i;
				break;
			}
		}

		if(typeIndex < 0) {
			Debug.LogError("Friend::AdjustParts - typeIndex is null");
			return;
		}

		int levelIndex = 0;
		int prevLevelIndex = 0;
		int equipLength = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip.Length;
		// There is no break, so when several entries share a level, the last one wins. If no entry
		// matches, the index stays 0.
		for(int j = 0 ; j < equipLength; j++){
			if(GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[j].level == level) {
				levelIndex = j;
			}
			if(GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[j].level == level-1) {
				prevLevelIndex = j;
			}
		}

		// Level 1 has no earlier set to replace, so every part is attached. Higher levels compare
		// against the level-1 entry.
		if(level == 1) {
			FriendAttachParts(gameObject, typeIndex, levelIndex);
		}
		else {
			AdjustPartsSub(typeIndex , levelIndex, prevLevelIndex);
		}
	}

	/// <summary>
	/// Attaches up to five parts (head, both hands, both clavicles) from one friendEquip entry. A
	/// negative model index means that slot has no part.
	/// </summary>
	public virtual void FriendAttachParts(GameObject friendObj, int typeIndex, int levelIndex) {

		int head = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		if(head >= 0) {
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[head].partName, "Dummy_head");
		}

		int weaponLeft = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		if(weaponLeft >= 0) {
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[weaponLeft].partName, "Dummy_hand_L");
		}

		int weaponRight = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		if(weaponRight >= 0) {
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[weaponRight].partName, "Dummy_hand_R");
		}

		int armLeft = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		if(armLeft >= 0) {
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[armLeft].partName, "Dummy_clavicle_L");
		}

		int armRight = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		if(armRight >= 0) {
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[armRight].partName, "Dummy_clavicle_R");
		}
	}

	/// <summary>
	/// Applies AdjustPartsDeleteAndAttach to each of the five bone slots in turn, pairing the
	/// previous level's model index with the new one.
	/// </summary>
	public virtual void AdjustPartsSub(int typeIndex, int levelIndex, int prevLevelIndex) {
		int prevModelIndex = 0;
		int modelIndex = 0;

		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].head;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_head");
		
		
		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponLeft;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_hand_L");
		
		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponRight;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_hand_R");
		
		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armLeft;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_clavicle_L");
		
		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armRight;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_clavicle_R");
	}

	public virtual void AdjustPartsDeleteAndAttach(int prevModelIndex, int modelIndex, string bipName) {
		// A negative new index does nothing, so the old part, if any, stays attached. An equal
		// index also does nothing, which avoids destroying and recreating the same part.
		if( modelIndex >= 0 ) {
			if(prevModelIndex == -1) {
				FriendAttachPartsSub(gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
			}
			else if(modelIndex != prevModelIndex) {
				// The old part is found by its partName. Attached parts are renamed to their
				// partName, so this search matches the part attached for the previous level.
				DeleteFriendPart(gameObject, GameSceneInfo.FriendEquipModelTable[prevModelIndex].partName);
				FriendAttachPartsSub(gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
			}
		}
	}	
	
	/// <summary>
	/// Destroys the first descendant of parentModel whose name matches prevModelName; if none
	/// matches, nothing happens.
	/// </summary>
	public virtual void DeleteFriendPart(GameObject parentModel, string prevModelName) {
		Transform pAtt = null;
		pAtt = searchChild(parentModel.transform , prevModelName);
		if(pAtt != null) {
			Object.DestroyObject(pAtt.gameObject);
		}
	}

	// 프랜드의 몸에 프랜드 파츠들을 붙여주기.
	public virtual void FriendAttachPartsSub(GameObject parentModel, string partName, string parentBipName) {
		
		float pX = 0;
		float pY = 0;
		float pZ = 0;
		
		int i , length;
		
		Transform childTrans = null;
	    GameObject attachPart = null;
		
		// The part is loaded from Resources by partName and cloned at the origin; its place is set
		// below, relative to its new parent.
		attachPart = (GameObject)Instantiate(Resources.Load(partName), new Vector3(0, 0 ,0), Quaternion.identity);
		if(attachPart == null) {
			Debug.LogError("FriendAttachPartsSub:" + parentModel + "," + partName + "," + parentBipName);
			return;
		}
		// Without this rename the clone would keep Unity's "(Clone)" suffix, and a name search for
		// partName would not find it.
		attachPart.name = partName;

		// If the bone name is not found, searchChild returns null, and the part ends up at the
		// scene root instead of on the friend.
		attachPart.transform.parent = searchChild(parentModel.transform, parentBipName );

		pX = 0;
		pY = 0;
		pZ = 0;

		// Local position is set to zero, so the part sits exactly on the bone's origin. The local
		// y and z are zeroed again below.
		attachPart.transform.localPosition = new Vector3(pX, pY , pZ);
		
		Vector3 localPos = attachPart.transform.localPosition;
		pX = 0;
		localPos.y = pX;
		pX = 0;
		localPos.z = pX;
		attachPart.transform.localPosition = localPos;
		
		// Only x, y and z of the local rotation quaternion are zeroed; w keeps the value it
		// already had.
		Quaternion localRot = attachPart.transform.localRotation;
		pX = 0;
		localRot.x = pX;
		pX = 0;
		localRot.y = pX;
		pX = 0;
		localRot.z = pX;
		attachPart.transform.localRotation = localRot;
		
		// The part's scale and that of its direct children are forced to 1. Deeper descendants
		// keep their own scale.
		Vector3 localScale = attachPart.transform.localScale;
		pX = 1;
		localScale.x = pX;
		pX = 1;
		localScale.y = pX;
		pX = 1;
		localScale.z = pX;
		attachPart.transform.localScale = localScale;

		length = attachPart.transform.GetChildCount();
		
		for(i = 0 ; i < length; i++) {
			childTrans = attachPart.transform.GetChild(i);
			if(childTrans != null){
				Vector3 childScale = childTrans.localScale;
				pX = 1;
				childScale.x = pX;
				pX = 1;
				childScale.y = pX;
				pX = 1;
				childScale.z = pX;
				childTrans.localScale = childScale;
			}
		}
	}
	
	/// <summary>
	/// Depth-first search below childTrans, which is not itself compared. Each child's name is
	/// checked before its subtree, so the first match in that order is returned, or null if there
	/// is none.
	/// </summary>
	public virtual Transform searchChild(Transform childTrans, string compareName)
	{
		int i;

		Transform nowTrans = null;
		Transform resultTrans = null;

		for (i = 0; i < childTrans.GetChildCount(); i++) {
			
			nowTrans = childTrans.GetChild(i);
			if (nowTrans.name.Equals(compareName)) {
				return nowTrans;
			}
			if (nowTrans.GetChildCount() > 0) {
				resultTrans = searchChild(nowTrans, compareName);
				if (resultTrans != null) {
					return resultTrans;
				}
			}
		}
		return null;
	}

	public virtual void Main() {}
}
