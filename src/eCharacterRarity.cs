/// <summary>
/// A character's rarity. Packs, loot item costs and rarity holders are indexed by it, so COMMON,
/// RARE and EPIC keep the values 0, 1 and 2.
/// </summary>
public enum eCharacterRarity
{
	COMMON = 0,
	RARE,
	EPIC,
	NOT_SET
}
