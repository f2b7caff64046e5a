/*
 * Counts down from the seconds given to StartTime, rewriting timeLbl only when the whole-second
 * value changes, freezing while the scene's pause bit is set, and hiding its object once less than
 * one second remains.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class CoolTimePanel  : MonoBehaviour {
	public bool isCount;
	public int count;
	public int temp;
	public float nowTime;
	public UILabel timeLbl;
	
	public virtual void  Update (){
		if((((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE)))
		{
			return; // 멈춤 단계이면 갱신 중지
		}
		if((isCount == true))
		{
			if((nowTime < 1))
			{
				isCount = false;
				gameObject.SetActive(false);
			}
			temp = UnityBuiltins.parseInt(nowTime);
			if((count != temp))
			{
				count = temp;
				timeLbl.text = count.ToString();
			}
			nowTime -= Time.deltaTime;
		}
	}
	
	public virtual void  StartTime ( float time  ){
		isCount = true;
		count = UnityBuiltins.parseInt(time);
		timeLbl.text = count.ToString();
		nowTime = time;
	}
}
