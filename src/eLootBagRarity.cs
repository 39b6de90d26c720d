/// <summary>
/// A loot bag's rarity. NOT_SET (-1) marks an empty bag slot in the save; rarity strings, bag art
/// and reward data are indexed by COMMON, RARE, EPIC, FREE in this order.
/// </summary>
public enum eLootBagRarity
{
	NOT_SET = -1,
	COMMON = 0,
	RARE,
	EPIC,
	FREE
}
