/*
 * Blinks touchMsg by flipping it each time more than blinkTime seconds have built up, and on click
 * sets the static GameManager.TouchBtnPush flag.
 */
using UnityEngine;

[System.Serializable]
public class DescriptionTouchBtnInGame  : MonoBehaviour {
	
	public float nowTime = 0;
	public float blinkTime = 0.25f;
	public bool isBlink = false;
	
	public GameObject touchMsg;
	
	public virtual void  Start (){
		isBlink = false;
	}
	
	public virtual void  Update (){
		if(nowTime > blinkTime)
		{
			nowTime = 0;
			isBlink = !isBlink;
			touchMsg.SetActive(isBlink);
		}
		
		nowTime += Time.deltaTime;
	}
	
	public virtual void  OnClick (){
		GameManager.TouchBtnPush = true; 
	}
}
