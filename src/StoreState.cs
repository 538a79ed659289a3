/// <summary>
/// Integer codes for store tabs, WEAPONS 0 through CASH 3.
/// </summary>
static class StoreState
{
    public const int WEAPONS = 0;
    public const int ITEMS = 1;
    public const int GOLD = 2;
    public const int CASH = 3;
}
