/// <summary>
/// Enchant materials per weapon type: pistol, shotgun, AK47, M4, UZI, rifle, sniper.
/// </summary>
public enum SHOP_ITEM
{
    e_1101_GunHandle = 1101,
    e_1102_Suppressor = 1102,
    e_1103_FreeFloat = 1103,
    e_1104_Sight = 1104,
    e_1105_Magazine = 1105,
    e_1106_Magazin2 = 1106,
    e_1107_Chamber = 1107
}
