/// <summary>
/// Bullet kinds numbered 0 to 2, with eMAX at 3 giving their count.
/// </summary>
public enum BulletType
{
    e_NORMAL = 0,
    e_SHOTGUN = 1,
    e_SNIPER = 2,
    eMAX = 3
}
