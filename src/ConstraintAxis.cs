/// <summary>
/// Names the three coordinate axes, numbered from zero in X, Y, Z order.
/// </summary>
public enum ConstraintAxis	{
	X		= 0,
	Y		,
	Z		
};
