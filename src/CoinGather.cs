/*
 * Controls the radius of a sphere collider used to collect coins, and temporarily enlarges it
 * while a magnet pickup is active. GetItemMagnet sets the magnet radius, shows the effect and
 * starts the timer, and Update restores the normal radius once magnetTime runs out. Start fixes
 * magnetTime once from the game settings, and SetSphereSize applies the normal radius on demand
 * using the same rule Update uses.
 */
using UnityEngine;

//=========================================================================
// CoinGather
//=========================================================================
[System.Serializable]
public class CoinGather : MonoBehaviour
{
		public float nowTime;		
		public float magnetTime;			// 자석 시간
		public Transform magnetEffect = null;
		public SphereCollider gatherSphere;
		public bool isMagnet = false;			// 코인 자석
	
	//-----
	// initialize :  초기화
	//-----
	public void Awake() {
		nowTime			= 0;		
		
		gatherSphere 	= (SphereCollider)gameObject.GetComponent(typeof(SphereCollider));
		if (gatherSphere == null || magnetEffect == null) {
			Debug.LogError("CoinGather::Awake - gatherSphere, magnetEffect is null");
		}
		magnetEffect.gameObject.SetActive(false);
	}
	
	public void Start() {
		
		magnetTime  = GameSceneInfo.MagnetTime;
		float ext = 0;
		
		// passive AA4 코인습득 범위 및 시간 확장
		if(GameSceneInfo.SA_ExtTimeMagnet > 0)		
			ext += GameSceneInfo.MagnetTime*GameSceneInfo.SA_ExtTimeMagnet*0.01f;
		
		// witch: 스킬향상
		if(GameSceneInfo.PlayerType == ePlayerType.Witch)
		{
			ext += GameSceneInfo.MagnetTime*GameSceneInfo.PlayerSpecialAbility*0.01f;
		}		
		
		magnetTime  += ext;
				
		// 최종 자석 시간
		if(GameSceneInfo.passiveIncItemTime == true)
			magnetTime  += GameSceneInfo.MagnetTime;
	}

		
	//-----
	// update : 갱신
	//-----
	public void Update() {
		if(isMagnet == true) {
			if(nowTime > magnetTime) {
				
				if(GameSceneInfo.PlayerType == ePlayerType.Elf)
				{
					// The Elf radius is the base size raised by PlayerSpecialAbility percent. For
					// example, size 2 with ability 50 gives 3.
					gatherSphere.radius = 
						GameSceneInfo.CoinGatherSizeElf +
						GameSceneInfo.CoinGatherSizeElf * GameSceneInfo.PlayerSpecialAbility*0.01f;
				}
				else
				{
			    	gatherSphere.radius = GameSceneInfo.CoinGatherSize;
				}
				
				isMagnet = false;
				magnetEffect.gameObject.SetActive(false);
			}
			nowTime += Time.deltaTime;
		}
	}
	
	//-----
	// getItemMagnet :  자석 아이 먹어서 이 함수 불렀넹.
	//-----
	public void GetItemMagnet() {
		// Resetting the timer means a second magnet picked up during the first restarts the full
		// duration instead of adding to it.
		nowTime 				= 	0;
		gatherSphere.radius 	= 	GameSceneInfo.MagnetSize;
		isMagnet 				= 	true;
		magnetEffect.gameObject.SetActive(true);
	}
	
	public void SetSphereSize() {
			if(GameSceneInfo.PlayerType == ePlayerType.Elf)
				{
					gatherSphere.radius = 
						GameSceneInfo.CoinGatherSizeElf +
						GameSceneInfo.CoinGatherSizeElf * GameSceneInfo.PlayerSpecialAbility*0.01f;
				}
				else
				{
			    	gatherSphere.radius = GameSceneInfo.CoinGatherSize;
				}
	}
	
}
