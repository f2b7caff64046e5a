/*
 * Animates a bar toward a target fill between 0 and 1. SetGauge sets the target; Update moves the
 * shown value one changeValue step per frame toward it and writes it to the panel's x scale;
 * SetGaugeNow jumps straight to the target. gaugeType decides whether the object faces the main
 * camera once in Start, every frame, or only when RefreshLookAt is called.
 */
using UnityEngine;

[System.Serializable]
public class Gauge : MonoBehaviour {
	
	public eGaugeType gaugeType;
	
	public bool useBase = true;
	
	public float changeValue = 0.05f;
	public float changeValueCheck;
	public float changeGauge = 1f;
	public float nowGauge = 1f;
	
	public float temp;
	
	public GameObject gaugePanel;
	public GameObject gaugeBasePanel;
	public GameObject mainCamera;
	
	public void Awake()
	{
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		if(mainCamera == null) Debug.LogError("Gauge::Awake - mainCamera is null.");
		
		if(gaugePanel == null || gaugeBasePanel == null) Debug.LogError("Gauge::Awake - gaugePanel, gaugeBasePanel is null.");
		
		if(!useBase) gaugeBasePanel.SetActive(false);
		
		// The 0.95 factor stops stepping once the gap is smaller than one step, so the bar never
		// overshoots and flips back; with changeValue 0.05, going from 1 to 0.5 takes 10 frames
		// and halts once the gap falls below 0.0475.
		changeValueCheck = changeValue*0.95f;
		
	}
	
	
	public void Start()
	{
		if(gaugeType == eGaugeType.FirstLook)  transform.LookAt(mainCamera.transform.position);
	}
	
	public void Update()
	{
		if(gaugeType == eGaugeType.AlwaysLooK) transform.LookAt(mainCamera.transform.position);
		
		temp = nowGauge - changeGauge;
		if(temp >= changeValueCheck) {
			nowGauge-= changeValue;
			float x = nowGauge;
			Vector3 v = gaugePanel.transform.localScale;
			v.x = x;
			gaugePanel.transform.localScale = v;
		}else if(temp <= -changeValueCheck){
			nowGauge += changeValue;	
			float x = nowGauge;
			Vector3 v = gaugePanel.transform.localScale;
			v.x = x;
			gaugePanel.transform.localScale = v;
		}
		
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
		Vector3 v = gaugePanel.transform.localScale;
		v.x = x;
		gaugePanel.transform.localScale = v;
	}
		
	public void RefreshLookAt()
	{
		transform.LookAt(mainCamera.transform.position);
	}
	
	
}
