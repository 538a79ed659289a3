/// <summary>
/// Monster health and attack values, both stored as floats.
/// </summary>
public struct MonsterStats
{
    public float fHP;
    public float fAttack;
}
