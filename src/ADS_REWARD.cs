/// <summary>
/// Kinds of ad reward, numbered 0 to 11, with e_MAX closing the range at 12.
/// </summary>
public enum ADS_REWARD
{
	e_NONE = 0,
	e_GOLD = 1,
	e_CASH = 2,
	e_STAMINA = 3,
    e_ATTENDANCE = 4,
    e_RANDOMBOX = 5,
	e_REPAIR_WEAPON = 6,
	e_DROPRATE_2X = 7,
    e_EXTRACT = 8,
    e_EXIT = 9,
	e_WARNING = 10,
	e_BLOCK = 11,
	e_MAX = 12
}
