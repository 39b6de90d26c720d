/// <summary>
/// A sideways move of one lane, or none.
/// </summary>
public enum eLaneDirection
{
	NONE,
	LEFT,
	RIGHT
}
