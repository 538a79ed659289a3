/// <summary>
/// Serializable record of an equipped weapon's id, level and durability.
/// </summary>
[System.Serializable]
public struct EquipedWeapons
{
    public int nID;
    public int nLevel;
    public int nDurability;
}
