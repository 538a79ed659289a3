/// <summary>
/// Text table ids, passed straight to GetComment(int), so int constants rather than an enum.
/// </summary>
static class TEXT
{
    public const int ALREADY_MAX_ENCHANT_LEVEL = 1008;
    public const int NOT_ENOUGH_GOLD = 1011;
    public const int NOT_ENOUGH_CASH = 1012;
    public const int NOT_ENOUGH_ITEM = 1013;
    public const int ENCHANT_FAILED = 1014;
    public const int ENCHANT_SUCCEED = 1030;
    public const int NOT_EQUIPED = 1031;
    public const int YESNO_BUYCHAR = 1032;
    public const int YESNO_BUY_2001 = 1036;
    public const int YESNO_BUY_2002 = 1037;
    public const int YESNO_BUY_2003 = 1306;
}
