/// <summary>
/// Weapon classes from 0, with e_MAX at 4 counting the four classes.
/// </summary>
public enum PRIVATE_WEAPON
{
    e_SHOTGUN = 0,
    e_ASSAULT,
    e_SMG,
    e_SNIPER,
    e_MAX
}
