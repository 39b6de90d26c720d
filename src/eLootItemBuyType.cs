/// <summary>
/// Which of a locked character's loot items can be bought with coins.
/// </summary>
public enum eLootItemBuyType
{
	/// <summary>Any locked item.</summary>
	ALL,
	/// <summary>Only the last locked item.</summary>
	LAST_ONLY
}
