/// <summary>
/// The kinds of runner that block the lanes.
/// </summary>
public enum eObstacle
{
	HENCHMAN,
	OFFICER,
	NOT_SET
}
