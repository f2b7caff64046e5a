/// <summary>
/// Four camera states numbered 0 to 3; eCS_None is zero, the default.
/// </summary>
public enum ECameraState	{
	eCS_None		= 0,
	eCS_Normal		,
	eCS_Run			,
	eCS_Follow		
};
