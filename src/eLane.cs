/// <summary>
/// The five lanes from left to right. The numbers matter: lane changes step the value by one and
/// cEndSegment centres the lanes on index 2. ONE and FIVE name the outer lanes for the bounds
/// checks in cMovement.
/// </summary>
public enum eLane
{
	LEFT = 0,
	MID_LEFT,
	MID,
	MID_RIGHT,
	RIGHT = 4,

	ONE = LEFT,
	FIVE = RIGHT
}
