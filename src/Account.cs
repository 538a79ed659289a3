using System;
using UnityEngine;

/// <summary>
/// The saved account: currencies, stamina, options, progress, the shared inventories and one
/// Player record per character. A new account has character 1 open with its starter weapons
/// 1901 and 1951 equipped, and full stamina.
/// </summary>
[Serializable]
public class Account
{
    const int MAX_STAMINA = 10;

    public InventoryWeapons[] m_InventoryWeapons = new InventoryWeapons[Character.MAX_INVENTORY_WEAPONS];
    public InventoryItems[] m_InventoryItems = new InventoryItems[Character.MAX_INVENTORY_ITEMS];
    public bool[] m_bOpenCharacter = new bool[Character.MAX_CHARACTER];

    public SystemLanguage m_eLanguageOption = Application.systemLanguage;
    public bool m_bSoundOption = true;
    public bool m_bMusicOption = true;
    public int m_nGraphics = 2;             // 0..4, very low to ultra
    public int m_nController;               // 0 easy, 1 normal
    public float m_fControlSensitive = 0.5f;

    public int m_nCharSelectSlot;           // 0..3; the character id is slot + 1001
    public int m_nDay;                      // days cleared
    public int m_nNight;                    // nights cleared

    // Today's best endless run, kept for the day stamped in m_tRankTime
    public int m_nScore;
    public int m_nKills;
    public int m_nTime;

    public int m_nCount;
    public int m_nAttendanceCount;
    public bool m_bAttendanceReward2X;
    public bool m_bADItemDrop2X;
    public string m_strdeviceUniqueIdentifier;

    public DateTime m_tAttendanceDate;
    public DateTime m_tRankTime;
    public DateTime m_tStaminaUsedTime;
    public DateTime m_tRandomBoxTime;
    public DateTime m_tAddGoldTime;
    public DateTime m_tAddCashTime;

    Player[] m_Player = new Player[Character.MAX_CHARACTER];
    int m_nGold;
    int m_nCash;                            // bought
    int m_nFreeCash;                        // earned
    int m_nStamina = MAX_STAMINA;
    string m_strName;
    string m_strLocation;

    public Account()
    {
        for (int i = 0; i < Character.MAX_CHARACTER; i++)
            m_Player[i] = new Player();

        m_bOpenCharacter[0] = true;

        AddInvenWeapon(1901, 1001);
        AddInvenWeapon(1951, 1001);
        for (int i = 0; i < 2; i++)
        {
            m_Player[0].m_EquipWeapon[i].nID = m_InventoryWeapons[i].nID;
            m_Player[0].m_EquipWeapon[i].nLevel = m_InventoryWeapons[i].nLevel;
            m_Player[0].m_EquipWeapon[i].nDurability = m_InventoryWeapons[i].nDurability;
        }
    }

    public Player GetPlayer()
    {
        return m_Player[m_nCharSelectSlot];
    }

    public Player GetPlayer(int nSlot)
    {
        return m_Player[nSlot];
    }

    public int GetGold()
    {
        return m_nGold;
    }

    public int GetCash()
    {
        return m_nCash;
    }

    public int GetFreeCash()
    {
        return m_nFreeCash;
    }

    public int GetStamina()
    {
        return m_nStamina;
    }

    public int GetMaxStamina()
    {
        return MAX_STAMINA;
    }

    public void AddGold(int nGold)
    {
        m_nGold += nGold;
        if (m_nGold > Security.MAX_GOLD)
            m_nGold = Security.MAX_GOLD;
    }

    public void AddCash(int nCash)
    {
        m_nCash += nCash;
        if (m_nCash > Security.MAX_CASH)
            m_nCash = Security.MAX_CASH;
    }

    public void AddFreeCash(int nFreeCash)
    {
        m_nFreeCash += nFreeCash;
        if (m_nFreeCash > Security.MAX_FREECASH)
            m_nFreeCash = Security.MAX_FREECASH;
    }

    /// <summary>
    /// The lobby passes every hour since the stamina clock started, which on a new account is
    /// millions, so the sum stops at the maximum.
    /// </summary>
    public void AddStamina(int nStamina)
    {
        m_nStamina += nStamina;
        if (m_nStamina > MAX_STAMINA)
            m_nStamina = MAX_STAMINA;
    }

    public void RemoveGold(int nGold)
    {
        m_nGold -= nGold;
        if (m_nGold < 0)
            m_nGold = 0;
    }

    public void RemoveCash(int nCash)
    {
        m_nCash -= nCash;
        if (m_nCash < 0)
            m_nCash = 0;
    }

    public void RemoveFreeCash(int nFreeCash)
    {
        m_nFreeCash -= nFreeCash;
        if (m_nFreeCash < 0)
            m_nFreeCash = 0;
    }

    public void RemoveStamina(int nStamina)
    {
        m_nStamina -= nStamina;
        if (m_nStamina < 0)
            m_nStamina = 0;
    }

    /// <summary>
    /// One unit of item nID: it joins the entry holding that id, up to the table's stack size,
    /// else takes the first empty entry. A full stack or a full inventory takes nothing.
    /// </summary>
    public void AddInvenItem(int nID)
    {
        int nEmpty = -1;
        for (int i = 0; i < Character.MAX_INVENTORY_ITEMS; i++)
        {
            if (m_InventoryItems[i].nID == nID)
            {
                if (m_InventoryItems[i].nStack < DataManager.Instance.GetItemData().GetStack(nID))
                {
                    m_InventoryItems[i].nStack++;
                    m_InventoryItems[i].bNew = true;
                }
                return;
            }

            if (nEmpty < 0 && m_InventoryItems[i].nID <= 0)
                nEmpty = i;
        }

        if (nEmpty < 0)
            return;

        InventoryItems stItem = new InventoryItems();
        stItem.nID = nID;
        stItem.nStack = 1;
        stItem.bNew = true;
        m_InventoryItems[nEmpty] = stItem;
    }

    /// <summary>
    /// Weapons are kept one entry per id, at level 1 and full durability. False when the id is
    /// already owned or the inventory is full. A character's starter weapon (nCharID 1001..1004)
    /// is stored equipped by that character: a pistol in slot 0, any other type in slot 1.
    /// </summary>
    public bool AddInvenWeapon(int nID, int nCharID)
    {
        int nEmpty = -1;
        for (int i = 0; i < Character.MAX_INVENTORY_WEAPONS; i++)
        {
            if (m_InventoryWeapons[i].nID == nID)
                return false;

            if (nEmpty < 0 && m_InventoryWeapons[i].nID <= 0)
                nEmpty = i;
        }

        if (nEmpty < 0)
            return false;

        InventoryWeapons stWeapon = new InventoryWeapons();
        stWeapon.nID = nID;
        stWeapon.nLevel = 1;
        stWeapon.nDurability = DataManager.Instance.GetWeaponData().GetDurability(nID);
        stWeapon.nChar = nCharID;
        stWeapon.bEquiped = nCharID > 0;
        stWeapon.bNew = nCharID <= 0;
        if (nCharID > 0 && DataManager.Instance.GetWeaponData().GetType(nID) != WEAPON_TYPE.e_PISTOL)
            stWeapon.nSlot = 1;

        m_InventoryWeapons[nEmpty] = stWeapon;
        return true;
    }

    /// <summary>
    /// Cumulative exp that completes nLevel.
    /// </summary>
    public int GetMaxExp(int nLevel)
    {
        return DataManager.Instance.GetPlayerData().GetMaxExp(nLevel);
    }

    public string GetName()
    {
        return m_strName;
    }

    public void SetName(string strName)
    {
        m_strName = strName;
    }

    public string GetLocation()
    {
        return m_strLocation;
    }

    public void SetLocation(string strLocation)
    {
        m_strLocation = strLocation;
    }
}
