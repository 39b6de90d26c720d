/// <summary>
/// What a loot bag gives. CURRENCY and ITEM are the weight indexes of the reward roll, so they
/// keep 0 and 1.
/// </summary>
public enum eLootBagReward
{
	CURRENCY = 0,
	ITEM,
	NONE
}
