/// <summary>
/// Currency of a purchase; e_MAX is 2, the count of the two currencies.
/// </summary>
public enum BUY_TYPE
{
	e_GOLD = 0,
	e_CASH,
	e_MAX
}
