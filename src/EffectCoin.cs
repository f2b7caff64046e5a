/*
 * Keeps the effect at the Player-tagged object's x position and destroys the effect after endTime
 * (0.45 seconds). If no player exists, the effect is destroyed at once. The player is looked up
 * only once, in Start.
 */
using UnityEngine;

//==========================================================================
// EffectCoin
//==========================================================================
[System.Serializable]
public class EffectCoin : MonoBehaviour
{
		public float 		nowTime;
		public float    	endTime;
		public GameObject 	trackObj;
	//-----
	// constructor
	//-----
	public EffectCoin()
	{
		endTime		= 0.45f;
	}

	//-----
	// initialize :  초기화
	//-----
	public void Start()
	{
		trackObj 	= GameObject.FindGameObjectWithTag("Player");
	}

		
	//-----
	// update : 갱신
	//-----
	public void Update()
	{
		if(trackObj == null) {
			Destroy(gameObject);
		}else {
			float t = trackObj.transform.position.x;
			Vector3 tempPos = transform.position;
			tempPos.x = t;
			transform.position = tempPos;
			
			nowTime += Time.deltaTime;
			
			if(nowTime > endTime) {
				Destroy(gameObject);
			}
		}
	}
}
