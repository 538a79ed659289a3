using System;

/// <summary>
/// One character's saved record: level, cumulative exp and what it has equipped. Weapon slot 0 is
/// the pistol slot, 1 the primary and 2 the backup.
/// </summary>
[Serializable]
public class Player
{
    public EquipedWeapons[] m_EquipWeapon = new EquipedWeapons[Character.MAX_WEAPON_SLOT];
    public EquipedItems[] m_EquipedItems = new EquipedItems[Character.MAX_ITEM_SLOT];

    int m_nLevel = 1;
    int m_nExp;

    // Damage of the shot just fired, read by the zombie it hits; not worth saving.
    [NonSerialized]
    int m_nAttack;

    public int GetLevel()
    {
        return m_nLevel;
    }

    /// <summary>
    /// The result screen levels up whenever exp reaches GetMaxExp(level), so the level stops at
    /// Character.MAX_LEVEL here.
    /// </summary>
    public void SetLevel(int nLevel)
    {
        m_nLevel = nLevel;
        if (m_nLevel > Character.MAX_LEVEL)
            m_nLevel = Character.MAX_LEVEL;
    }

    public int GetExp()
    {
        return m_nExp;
    }

    public void SetExp(int nExp)
    {
        m_nExp = nExp;
    }

    public int GetAttack()
    {
        return m_nAttack;
    }

    public void SetAttack(int nAttack)
    {
        m_nAttack = nAttack;
    }

    public int GetWeaponSlotCount()
    {
        return Character.MAX_WEAPON_SLOT;
    }

    /// <summary>
    /// Magazines added to a weapon slot on top of its table value; nothing grants any, and the
    /// magazine items are added by GameControl itself.
    /// </summary>
    public int GetAddMagazine(int nSlot)
    {
        return 0;
    }
}
