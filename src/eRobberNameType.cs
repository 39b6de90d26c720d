/// <summary>
/// First or last robber name; the save's used-name tables are indexed by it.
/// </summary>
public enum eRobberNameType
{
	FIRST = 0,
	LAST
}
