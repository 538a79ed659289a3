/// <summary>
/// Serializable inventory entry holding an item id, stack count, equipped slot and new flag.
/// </summary>
[System.Serializable]
public struct InventoryItems
{
    public int nID;
    public int nStack;
    public int nEquipedSlot;
    public bool bNew;
    public int nChar;
}
