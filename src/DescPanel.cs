/*
 * Shows the description sprite when an animation end message arrives.
 */
using UnityEngine;

[System.Serializable]
public class DescPanel : MonoBehaviour {

	public UISprite descSpr;
	
	public virtual void OnAnimationEnd () {
		descSpr.enabled = true;
	}
}
