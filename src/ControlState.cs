/// <summary>
/// Seven control states, numbered 0 to 6 in the order declared.
/// </summary>
public enum ControlState	{
	WaitingForFirstTouch		= 0,
	WaitingForSecondTouch		,
	MovingCharacter				,
	WaitingForMovement			,
	ZoomingCamera				,
	RotatingCamera				,
	WaitingForNoFingers			
};
