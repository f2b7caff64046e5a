/*
 * Works like Gauge but splits the bar into two pieces with x scales of nowGauge and 1 - nowGauge,
 * so together they always span the full width. When the shown value reaches 1, the object's
 * Animation plays and isFlashAni is set, which freezes further stepping until FlashAniOff runs.
 * Enabling the object calls FlashAniOff, so each activation starts unfrozen.
 */
using UnityEngine;

[System.Serializable]
public class GaugeSplit : MonoBehaviour {
	
	public eGaugeType gaugeType;
	
	public float changeValue = 0.05f;
	public float changeValueCheck;
	public float changeGauge = 1f;
	public float nowGauge = 1f;
	
	public float temp;
	
	public GameObject gaugeLeft;
	public GameObject gaugeRight;
	public GameObject mainCamera;
	
	public bool isFlashAni;
	
	public void Awake()
	{
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		if(mainCamera == null) Debug.LogError("Gauge::Awake - mainCamera is null.");
		
		if(gaugeLeft == null || gaugeRight == null) Debug.LogError("Gauge::Awake - gaugeLeft, gaugeRight is null.");
		
		changeValueCheck = changeValue*0.95f;
		
	}
	
	
	public void Start()
	{
		if(gaugeType == eGaugeType.FirstLook)  transform.LookAt(mainCamera.transform.position);
	}
	
	public void OnEnable()
	{
		FlashAniOff();
	}
	
	public void Update()
	{
		if(gaugeType == eGaugeType.AlwaysLooK) transform.LookAt(mainCamera.transform.position);
		
		// While flashing, Update neither moves nowGauge nor resizes the pieces, though SetGauge
		// still records the target for when flashing stops.
		if(!isFlashAni) {
			temp = nowGauge - changeGauge;
			if(temp >= changeValueCheck) {
				nowGauge-= changeValue;
				float x = nowGauge;
				Vector3 v = gaugeLeft.transform.localScale;
				v.x = x;
				gaugeLeft.transform.localScale = v;
				
				x = 1.0f- nowGauge;
				v = gaugeRight.transform.localScale;
				v.x = x;
				gaugeRight.transform.localScale = v;
			}else if(temp <= -changeValueCheck){
				nowGauge += changeValue;	
				
				float x = nowGauge;
				Vector3 v = gaugeLeft.transform.localScale;
				v.x = x;
				gaugeLeft.transform.localScale = v;
				
				x = 1.0f- nowGauge;
				v = gaugeRight.transform.localScale;
				v.x = x;
				gaugeRight.transform.localScale = v;
			}
		}
		
		// This check runs every frame, so FlashAniOn is called again on each frame that nowGauge
		// stays at or above 1; SetGaugeNow(1) sets the value to exactly 1 and triggers it on the
		// next Update.
		if(nowGauge >= 1.0f) FlashAniOn();
		
	}
	
	
	public void SetScale(Vector2 scale2)
	{
		
		float x = scale2.x;
		Vector3 v = transform.localScale;
		v.x = x;
		transform.localScale = v;		
		
		float y = scale2.y;
		v = transform.localScale;
		v.y = y;
		transform.localScale = v;	
		
	}
	
	
	public void SetGauge(float gauge)
	{
		if(gauge <0 ) gauge = 0;
		else if(gauge > 1) gauge = 1;
		
		changeGauge = gauge;	
	}
	
	public void SetGaugeNow(float gauge)
	{
		if(gauge <0 ) gauge = 0;
		else if(gauge > 1) gauge = 1;
		
		changeGauge = gauge;
		nowGauge = gauge;
		
		float x = gauge;
		Vector3 v = gaugeLeft.transform.localScale;
		v.x = x;
		gaugeLeft.transform.localScale = v;
		
			x = 1.0f- nowGauge;
			v = gaugeRight.transform.localScale;
			v.x = x;
			gaugeRight.transform.localScale = v;

	}
		
	public void RefreshLookAt()
	{
		transform.LookAt(mainCamera.transform.position);
	}
	
	public void FlashAniOn()
	{
		animation.Play();
		isFlashAni = true;
	}
	
	public void FlashAniOff()
	{
		animation.Stop();
		isFlashAni = false;
		
	}
	
	
}
