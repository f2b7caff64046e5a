/*
 * Hides its own GameObject when an animation ends or on every second hit-count event, resetting
 * hitCnt to zero each time.
 */
using System;

[Serializable]
public class HUDMsgPanelAnimationEvent : UnityEngine.MonoBehaviour
{
	public int hitCnt;

	public virtual void OnAnimationStart()
	{
	}

	public virtual void OnAnimationEnd()
	{
		((UnityEngine.Component)this).gameObject.SetActive(false);
	}

	public virtual void OnHitCount()
	{
		hitCnt++;
		if (2 <= hitCnt)
		{
			hitCnt = 0;
			((UnityEngine.Component)this).gameObject.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
