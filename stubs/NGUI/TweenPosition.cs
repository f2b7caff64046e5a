// Stand-in for NGUI 2.x's TweenPosition (moves its object's local position from `from` to `to`),
// written for this project to run headless; see UITweener for how it runs.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
