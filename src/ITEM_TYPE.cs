/// <summary>
/// Item kinds; the value 8 is skipped before e_OPENBOX, so e_ITEM_TYPE_MAX (12) exceeds the count.
/// </summary>
public enum ITEM_TYPE
{
    e_NONE = 0,
    e_AMMO = 1,
    e_ENCHANT,
    e_MAGAZINE,
    e_CONSUME,
    e_STAMINA,
    e_WEAPON,
    e_GRENADE,
	e_OPENBOX = 9,
    e_GOLD,
    e_CASH,
    e_ITEM_TYPE_MAX
}
