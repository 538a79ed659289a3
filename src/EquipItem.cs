/// <summary>
/// Slot counts for equipped gear: three weapons and two items.
/// </summary>
static class EquipItem
{
    public const int MAX_WEAPONS = 3;
    public const int MAX_ITEM = 2;
}
