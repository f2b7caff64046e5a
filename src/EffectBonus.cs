/*
 * Destroys its GameObject as soon as the child's legacy animation stops playing, which ties the
 * object's lifetime to that one clip.
 */
using UnityEngine;

//==========================================================================
// EffectBonus
//==========================================================================
[System.Serializable]
public class EffectBonus : MonoBehaviour
{
		public GameObject child;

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
		if(!child.animation.isPlaying) 
			Destroy(gameObject);
	}
}
