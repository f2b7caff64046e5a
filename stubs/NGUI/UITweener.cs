// Stand-in for NGUI 2.x's UITweener (base of the tweens), written for this project to run headless.
// A tween runs while enabled: each Update moves its factor over `duration` seconds of Time.deltaTime
// (linear easing) and applies it; at the end it disables itself and sends `callWhenFinished` to
// `eventReceiver` and calls `onFinished`. A tween that is enabled when it comes alive plays forward.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);

	public float duration = 1f;
	public int tweenGroup = 0;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	float mFactor;
	float mSign = 1f;

	/// <summary>0 at the start of the tween, 1 at its end.</summary>
	public float tweenFactor { get { return mFactor; } }

	public AnimationOrTween.Direction direction
	{
		get { return mSign < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
	}

	/// <summary>Runs the tween toward its end (forward) or its start, from where it now is.</summary>
	public void Play(bool forward)
	{
		mSign = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Plays back the way it came: reverse once it has moved, forward from the start.</summary>
	public void Toggle()
	{
		Play(!(mFactor > 0f));
	}

	/// <summary>Puts the tween back at the start of its current direction and applies it.</summary>
	public void Reset()
	{
		mFactor = mSign < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	public void Update()
	{
		mFactor = duration > 0f ? mFactor + mSign * Time.deltaTime / duration : (mSign > 0f ? 1f : 0f);
		bool done = mSign > 0f ? mFactor >= 1f : mFactor <= 0f;
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);
		if (!done) return;
		// Disabled before the callbacks, so a callback that plays the tween again keeps it running.
		enabled = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Applies the tween at factor 0..1.</summary>
	protected abstract void OnUpdate(float factor);
}
