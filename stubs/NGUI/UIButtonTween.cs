// Stand-in for NGUI 2.x's UIButtonTween (plays the tweens of a target when told to or on a UI
// event), written for this project to run headless.
// Play(forward) plays every UITweener on tweenTarget (this object when unset; with includeChildren,
// also below it) whose tweenGroup matches, in playDirection (flipped when forward is false; Toggle
// lets each tween turn back), and hands each tween this component's eventReceiver/callWhenFinished
// and onFinished, so the receiver hears when the tween ends. While enabled, the UI event named by
// `trigger` (OnClick by default) plays it too.
using UnityEngine;
using AnimationOrTween;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool includeChildren = false;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public UITweener.OnFinished onFinished;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
		}
		Direction dir = forward ? playDirection : (Direction)(-(int)playDirection);
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			if (dir == Direction.Toggle) tw.Toggle();
			else
			{
				tw.Play(dir == Direction.Forward);
				if (resetOnPlay) tw.Reset();
			}
			tw.onFinished = onFinished;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				tw.eventReceiver = eventReceiver;
				tw.callWhenFinished = callWhenFinished;
			}
		}
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Play(true);
	}

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (trigger == Trigger.OnHover || (trigger == Trigger.OnHoverTrue && isOver) || (trigger == Trigger.OnHoverFalse && !isOver)) Play(isOver);
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (trigger == Trigger.OnPress || (trigger == Trigger.OnPressTrue && isPressed) || (trigger == Trigger.OnPressFalse && !isPressed)) Play(isPressed);
	}

	void OnActivate(bool isActive)
	{
		if (!enabled) return;
		if (trigger == Trigger.OnActivate || (trigger == Trigger.OnActivateTrue && isActive) || (trigger == Trigger.OnActivateFalse && !isActive)) Play(isActive);
	}
}
