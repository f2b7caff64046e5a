/*
 * Toggles the attached UIButtonTween's play direction at each animation end, hiding this object
 * after a reverse play and restoring Forward so the next opening plays normally.
 */
using UnityEngine;

[System.Serializable]
public class InviteEventPanelCloseBtn : MonoBehaviour {
	
	//---------------------
	// MonoBehaviour 함수
	//---------------------
	public virtual void OnAnimationEnd ()
	{
		if( AnimationOrTween.Direction.Forward == GetComponent<UIButtonTween>().playDirection )
			GetComponent<UIButtonTween>().playDirection = AnimationOrTween.Direction.Reverse;
		else if( AnimationOrTween.Direction.Reverse == GetComponent<UIButtonTween>().playDirection )
		{
			GetComponent<UIButtonTween>().playDirection = AnimationOrTween.Direction.Forward;
			gameObject.SetActive(false);
		}
	}
}
