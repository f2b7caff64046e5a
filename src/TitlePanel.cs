/*
 * Drives the title screen's animated objects and login button. OnFadeIn plays each object's
 * UIButtonTween and then shows the network button. It stops at the first object without a tween,
 * and in that case the network button is left as it was. OnFadeOut disables each TweenPosition,
 * snaps its object back to the tween's from position and hides the network button. LoginGameServer
 * hides the login button before calling Login. The end of the upper panel's animation sets the
 * login state to touch-wait.
 */
using UnityEngine;

[System.Serializable]
public class TitlePanel : MonoBehaviour
{
	public GameObject[] animationObj;
	public LoginBtn loginBtn;
	public GameObject networkBtnObj;
	public GameObject	guestLoginBtnObj;

	public virtual void  Start (  )  {
	}
	
	public virtual void  OnFadeIn (  )  {
		UIButtonTween fade = null;
		for (int i = 0; i < animationObj.Length; ++i)
		{
			fade = (UIButtonTween)animationObj[i].GetComponent(typeof(UIButtonTween));
			if (fade == null) 
				return;
				
			fade.Play(true);
		}
		
		networkBtnObj.SetActive(true);
	}
	
	public virtual void  OnFadeOut (  )  {
		TweenPosition tweenPos = null;
		for (int i = 0; i < animationObj.Length; ++i)
		{
			tweenPos = (TweenPosition)animationObj[i].GetComponent(typeof(TweenPosition));
			if (null != tweenPos)
			{
				tweenPos.enabled = false;
				Vector3 tempPos = animationObj[i].transform.position;
				tempPos.x = tweenPos.from.x;
				animationObj[i].transform.position = tempPos;
				
				tempPos = animationObj[i].transform.position;
				tempPos.y = tweenPos.from.y;
				animationObj[i].transform.position = tempPos;
				
				tempPos = animationObj[i].transform.position;
				tempPos.z = tweenPos.from.z;
				animationObj[i].transform.position = tempPos;
			}
		}

		networkBtnObj.SetActive(false);
	}

	public virtual void  SetLoginBtnActive ( bool state  )  {
		loginBtn.gameObject.SetActive(state);
	}

	public virtual void  LoginGameServer (  )  {
		loginBtn.gameObject.SetActive(false);
		loginBtn.Login();
	}
	
	public virtual void  OnUpPanelAnimationEnd (  )  {
		HomeSceneMain.SetNextLoginState(ELoginState.eLS_TouchWait);
	}
}
