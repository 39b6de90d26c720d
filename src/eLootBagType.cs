/// <summary>
/// Where a loot bag came from: a find-the-robber bag, the arrest card's free gift or a bought
/// blind bag.
/// </summary>
public enum eLootBagType
{
	NOT_SET,
	FIND_THE_ROBBER,
	ARREST_CARD,
	BLIND_BAG
}
