// Stand-in for NGUI 2.x's TweenScale (scales its object from `from` to `to`), written for this
// project to run headless; see UITweener for how it runs.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}
