/// <summary>
/// The currencies a reward or a cost can be in. NOT_SET is -1, the value rewards use for "no
/// currency".
/// </summary>
public enum eCurrencyType
{
	NOT_SET = -1,
	COINS
}
