/*
 * Destroys its GameObject endTime seconds (default 0.5) after creation, counting up from nowTime's
 * initial zero.
 */
using UnityEngine;

//==========================================================================
// effect 꺼지는 타이머
//==========================================================================
[System.Serializable]
public class EffectDestroy : MonoBehaviour
{
		public float 	nowTime;
		public float    endTime;
			
	//-----
	// constructor
	//-----
	public EffectDestroy()
	{
		endTime		= 0.5f;
	}

	//-----
	// update : 갱신
	//-----
	public void Update()
	{
		nowTime += Time.deltaTime;
		
		if(nowTime > endTime) {
			Destroy(gameObject);
		}
	}
}
