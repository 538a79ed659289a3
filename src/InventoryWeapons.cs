/// <summary>
/// Serializable owned-weapon record with level, experience, durability, slot, and equipped and new
/// flags.
/// </summary>
[System.Serializable]
public struct InventoryWeapons
{
    public int nID;
    public int nLevel;
    public bool bEquiped;
    public bool bNew;
    public int nSlot;
    public int nDurability;
    public int nExp;
    public int nChar;
}
