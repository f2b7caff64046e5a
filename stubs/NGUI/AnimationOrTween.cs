// Stand-in for NGUI 2.x's AnimationOrTween enums (play direction, trigger and enable condition of
// UIButtonTween), written for this project to run headless.
namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }

	/// <summary>The UI event that makes a UIButtonTween play.</summary>
	public enum Trigger { OnClick, OnHover, OnPress, OnHoverTrue, OnHoverFalse, OnPressTrue, OnPressFalse, OnActivate, OnActivateTrue, OnActivateFalse }

	/// <summary>What UIButtonTween.Play does when its target is inactive.</summary>
	public enum EnableCondition { DoNothing, EnableThenPlay }
}
