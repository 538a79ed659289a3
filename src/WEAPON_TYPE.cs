/// <summary>
/// Weapon kinds from e_NONE at 0; e_EQUIP_ITEM_TYPE_MAX is 8.
/// </summary>
public enum WEAPON_TYPE
{
    e_NONE = 0,
    e_PISTOL,
    e_SHOTGUN,
    e_AK47,
    e_M4,
    e_UZI,
    e_RIPLE,
	e_SNIPER,
    e_EQUIP_ITEM_TYPE_MAX
}
