/*
 * Hides its object once a countdown set by SetLifeTime runs out.
 */
using UnityEngine;

[System.Serializable]
public class ProgressPanel : MonoBehaviour {
	
	public	float		localLifeTimeSecond;
	
	public virtual void SetLifeTime(int lifeTimeSecond)
	{
		localLifeTimeSecond	= lifeTimeSecond;
	}

	public virtual void Update()
	{
		// A lifetime of 0 turns the countdown off. For example, SetLifeTime(3) hides the panel on
		// the first frame after a total of 3 seconds of deltaTime has been subtracted.
		if(0 != localLifeTimeSecond)
		{
			localLifeTimeSecond	-= Time.deltaTime;
			
			if(0 >= localLifeTimeSecond)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
