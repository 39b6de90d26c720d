/// <summary>
/// The find-the-robber results, matching cEconomyData's robber, large and small currency reward
/// data. The save's weightings are indexed by it, so the three keep 0, 1 and 2.
/// </summary>
public enum eFindTheRobberRewardType
{
	NOT_SET = -1,
	ROBBER = 0,
	LARGE_CURRENCY,
	SMALL_CURRENCY
}
