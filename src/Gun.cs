/*
 * Fires bursts of bullet prefabs while in the Run state. BulletInit reads the weapon level, caps
 * it by the player type's maximum, finds the matching BulletInfo row and fills bulletObject with
 * the prefabs named for each shot. UpdatePlayerBullet then times the bursts from Time.deltaTime. A
 * lobby gun moves the spawned bullets' children onto the ShopWeapon layer.
 */
using UnityEngine;

[System.Serializable]
public class Gun : MonoBehaviour {
	
	//상점에서 보여지고 있는 총
	public EGunLocation gunLocation = EGunLocation.eGL_Lobby;
	 
	
	public EGunState gunState = EGunState.eGS_Stop;
	
	public bool isShot = false;
	public float bulletRespawnTime = 0.5f;
	public float bulletRespawnInc = 0.08f;
	public float bulletNowTime = 0f;
	public float bulletNowSubTime = 0f;
	public int nowShot = 0;
	public int shotCount = 1;
	
	public GameObject[] bulletObject;
	public GameObject[] bulletTypes;
	public Transform[] bulletPoints;
	 
	[HideInInspector]
	public GameObject bulletObj;
	
	
	//최초호출
	public void Start()
	{
		BulletInit();
	}

	
	//반복호출
	public void Update()
	{
		// Time from frames that return here is not added to the shot timers, because only
		// UpdatePlayerBullet accumulates Time.deltaTime.
		if(UIControl.DoSkip(5)) return;
		
		if(gunState.Equals(EGunState.eGS_Run))	UpdatePlayerBullet();
		
	}
	
	public void BulletInit()
	{
		int bulletLevel = MyInfo.gCharInventory.GetWeaponLevel();
		BulletInit(bulletLevel);
	}
	
	public void BulletInit(int bulletLevel)
	{
		
		if(GameSceneInfo.BulletInfoTable == null || GameSceneInfo.BulletInfoTable.Length <= 0
		|| GameSceneInfo.BulletMaxLevelTable == null  || GameSceneInfo.BulletMaxLevelTable.Length <= 0)
			Debug.LogError("Player::BulletInit - BulletInfoTable or BulletLevelMaxTable is null");
		
		
		//레벨체크후 레벨을 낮춤 - 최고레벨보다 더 올라가 있는 경우는 없지만...
		if(bulletLevel <= 0) bulletLevel = 1;
		
		// The level has already been raised to at least 1, and each matching cap row can only
		// lower it; for example, a request of 7 against a cap of 5 becomes 5.
		int count = (int)GameSceneInfo.BulletMaxLevelTable.Length;
		int i=0;
		for(i = 0 ; i < count ; i++){
			if(GameSceneInfo.BulletMaxLevelTable[i].playerType == (int)GameSceneInfo.PlayerType)
				if(bulletLevel > GameSceneInfo.BulletMaxLevelTable[i].maxLevel) bulletLevel = GameSceneInfo.BulletMaxLevelTable[i].maxLevel;
		}
		
		//칼라 선택
		BulletInfo tInfo = null;
		count = (int)GameSceneInfo.BulletInfoTable.Length;	
		for(i = 0 ; i < count ; i++){
			if(GameSceneInfo.BulletInfoTable[i].playerType == (int)GameSceneInfo.PlayerType && GameSceneInfo.BulletInfoTable[i].level == bulletLevel)
				{
					tInfo = GameSceneInfo.BulletInfoTable[i];
					break;
				}
		}
		
		if(tInfo == null) Debug.LogError("Player::BulletInit - Do not exist BulletInfo");
		else {
			GameSceneInfo.BulletDamage = tInfo.damage;
			bulletRespawnTime = tInfo.timeNormal;
			bulletRespawnInc = tInfo.timeInter;
			shotCount = tInfo.shotCount;
			
			int bulletTypesNum = bulletTypes.Length;
			int tCount = 0;
			int j = 0;
			// For each shot index, every prefab whose name contains bulletName[i] is appended in
			// order, so one name can fill several slots; bulletObject needs room for all matches,
			// and more matches than shotCount are reported below.
			for(i = 0 ; i < (int)shotCount ; i++){
				for(j = 0 ; j < bulletTypesNum ; j++){
					if(bulletTypes[j].name.Contains(tInfo.bulletName[i])){
						bulletObject[tCount] = bulletTypes[j];
						tCount++;
					}
				}
			}
			if(tCount > shotCount) Debug.LogError("Player::Bullet - Too many BulletTypes");
		}
	}
	
	public void UpdatePlayerBullet()
	{
		
		bool boo = true;
		bulletNowTime += Time.deltaTime;
		// Subtracting keeps the overshoot instead of discarding it, so bursts stay on the
		// bulletRespawnTime rhythm even when frame lengths vary.
		if(bulletNowTime > bulletRespawnTime) {
			isShot = true;
			bulletNowTime -= bulletRespawnTime;
		}
		
		if(isShot == boo) {
			
			if(nowShot == 0){
				bulletObj = (GameObject)Instantiate(bulletObject[nowShot], bulletPoints[nowShot].transform.position, bulletPoints[nowShot].transform.rotation);
				if(gunLocation.Equals(EGunLocation.eGL_Lobby)) ChangeLayersRecursively(bulletObj.transform, "ShopWeapon");
				
				nowShot++;
			}
			
			// At most one follow-up shot fires per frame. With timeInter 0.08 and shotCount 3,
			// shot 0 fires when the burst starts and shots 1 and 2 follow roughly 0.08 s apart,
			// each using the bulletObject and bulletPoints entries at its own index.
			if(bulletNowSubTime > bulletRespawnInc){
				bulletNowSubTime -= bulletRespawnInc;
				
				bulletObj = (GameObject)Instantiate(bulletObject[nowShot], bulletPoints[nowShot].transform.position, bulletPoints[nowShot].transform.rotation);
				if(gunLocation.Equals(EGunLocation.eGL_Lobby)) ChangeLayersRecursively(bulletObj.transform, "ShopWeapon");
				
				nowShot++;
			}
			
			
			if(nowShot >= shotCount) {
				isShot = false;
				nowShot = 0;
				bulletNowSubTime = 0;
			}
			
			bulletNowSubTime += Time.deltaTime;
		}
		
	}

	public void Run()
	{
		gunState = EGunState.eGS_Run;
	}

	public void Stop()
	{
		gunState = EGunState.eGS_Stop;
	}
	
	public void ChangeLayersRecursively(Transform trans, string name){
		
		// Only the children of the passed transform change layer; the root object keeps its own.
		foreach(Transform child in trans) {
			child.gameObject.layer = LayerMask.NameToLayer(name);
			ChangeLayersRecursively(child, name);
		}
	}
}
