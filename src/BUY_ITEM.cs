/// <summary>
/// Purchase options: six gold entries at 1 to 6, six cash entries at 7 to 12.
/// </summary>
public enum BUY_ITEM
{
	e_None = 0,
	e_GOLD_1 = 1,
	e_GOLD_2 = 2,
	e_GOLD_3 = 3,
	e_GOLD_4 = 4,
	e_GOLD_5 = 5,
	e_GOLD_6 = 6,
	e_CASH_1 = 7,
	e_CASH_2 = 8,
	e_CASH_3 = 9,
	e_CASH_4 = 10,
	e_CASH_5 = 11,
	e_CASH_6 = 12
}
