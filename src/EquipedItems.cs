/// <summary>
/// Serializable record of one equipped item: its id and stack count.
/// </summary>
[System.Serializable]
public struct EquipedItems
{
    public int nID;
    public int nStack;
}
