using UnityEngine;

//==========================================================================
// effect가 꺼진채 일정 시간 후에 사용되고 다시 꺼지는 타이머
//==========================================================================
using System;

[System.Serializable]
public class EffectTimer : MonoBehaviour
{
		public GameObject effectObj;		// 타이머에 걸리는 오브젝트
		public float      delayTime;		// 사용되지 않은채 꺼져있는 시간
		public float      lifeTime;			// 사용되는 시간
		public EBlendMode blendMode;	// 사용후 사라지는 방식
		public float      blendTime;		// effect->사용->delay->사용..과 같은 반복을 위해 생성과 사라지는 시간
				
	
		[HideInInspector]public  ParticleEmitter particleEmit;		// 이펙트 파티클 핸들
		public eEffectState state;				// 이펙트 상태
		public float tempTime;												// lifeTime, delayTime을 담을 임시 스택
		
	//-----
	// constructor
	//-----
	public EffectTimer()
	{
		blendMode	= EBlendMode.eBM_Soft;
		state		= eEffectState.eS_None;
	}

	//-----
	// initialize :  초기화
	//-----
	public void Awake()
	{
		particleEmit = 
			(ParticleEmitter)effectObj.GetComponent(typeof(ParticleEmitter));
	}
	
	//-----
	// start :  초기화	2
	//-----
	public void Start() {
		// Cycle is Delay, then Run for lifeTime, then Blend, then None, after which Update stops
		// and the effect never repeats.
		effectObj.SetActive(false);
		state = eEffectState.eS_Delay;
		tempTime = delayTime;
	}
		
	//-----
	// update : 갱신
	//-----
	public void Update()
	{
		if(state.Equals(eEffectState.eS_None))
			return;
		
		tempTime -= Time.deltaTime;
		
		if(tempTime <= 0)
		{
			if(state.Equals(eEffectState.eS_Delay))
			{
				effectObj.SetActive(true);
				state = eEffectState.eS_Run;
				tempTime = lifeTime;
			}
			else if(state.Equals(eEffectState.eS_Run))
			{
				state = 	eEffectState.eS_Blend;

				// Soft mode stops emission and lets existing particles fade for blendTime; other
				// modes hide on the next frame.
				if(blendMode.Equals(EBlendMode.eBM_Soft))
				{
					tempTime = 	blendTime;
					particleEmit.emit = 	false;
				}else
					tempTime = 	0;

			}
			else if(state.Equals(eEffectState.eS_Blend))
			{
				effectObj.SetActive(false);
				state = eEffectState.eS_None;
				

				tempTime = 	delayTime;
				
				// Emission is restored so the emitter is ready if the state is set back to Delay.
				particleEmit.emit 	= 	true;
			}
		}
	}
}
