/// <summary>
/// One value per environment, numbered from 0 in unlock order: the managers step to the next
/// environment with + 1 and index save arrays and backgrounds with the value. The code casts it
/// to sbyte, so NOT_SET is -1.
/// </summary>
public enum eEnvironment : sbyte
{
	NOT_SET = -1,
	ENVIRONMENT_1 = 0,
	ENVIRONMENT_2,
	ENVIRONMENT_3,
	ENVIRONMENT_4,
	ENVIRONMENT_5
}
