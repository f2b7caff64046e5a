/*
 * Shows a text on a label set through SetText and destroys the effect once the label's animation
 * has finished playing.
 */
using UnityEngine;

//==========================================================================
// EffectCombo
//==========================================================================
[System.Serializable]
public class EffectCombo : MonoBehaviour
{
		public UILabel         label;

	//-----
	// initialize :  초기화
	//-----
	public void Start()
	{
	}

		
	//-----
	// update : 갱신
	//-----
	public void Update()
	{
		if(!label.animation.isPlaying) 
			Destroy(gameObject);
	}
	
	public void SetText(string text) {
		label.text = text;
	}
}
