/*
 * Plays this object's UIButtonTween forward on both fade-in and fade-out.
 */
using UnityEngine;

public class NoticePanelOld : MonoBehaviour {
	
	void OnFadeIn()
	{
		 this.GetComponent<UIButtonTween>().Play(true);
	}
	
	void OnFadeOut()
	{
		 this.GetComponent<UIButtonTween>().Play(true);
	}
}
