/*
 * Switches its own GameObject off once endTime seconds (default 0.5) have passed since it was
 * enabled. OnEnable zeroes the timer, so each reactivation gets the full time again.
 */
using UnityEngine;

//==========================================================================
// effect 꺼지는 타이머
//==========================================================================
[System.Serializable]
public class EffectActive : MonoBehaviour
{
		public float 	nowTime;
		public float    endTime;
			
	//-----
	// constructor
	//-----
	public EffectActive()
	{
		endTime		= 0.5f;
	}

	//-----
	// initialize : 초기화
	//-----
	public void Awake()
	{
		nowTime		= 0;
	}

	//-----
	// update : 갱신
	//-----
	public void Update()
	{
		nowTime += Time.deltaTime;
		
		if(nowTime > endTime) {
			gameObject.SetActive(false);
		}
	}
	
	public void OnEnable() {
		nowTime = 0;
	}
}
