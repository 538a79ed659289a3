/*
 * Loads the weapon table once into two views built in the same pass: a list in file order, which
 * GetItemCount and GetID(index) walk by position, and a dictionary by id, which every stat getter
 * reads through Find. Nothing changes either view after construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The weapon table, Resources/Data/WeaponData.txt. An id no row has (0 for an empty slot) gives
/// the default value. GetID takes a row index or a weapon's name, so names are unique.
/// </summary>
public class WeaponData
{
    List<Weapons> m_listWeapons = new List<Weapons>();
    Dictionary<int, Weapons> m_dicWeapons = new Dictionary<int, Weapons>();

    public WeaponData()
    {
        foreach (Dictionary<string, string> row in DataManager.LoadTable("Data/WeaponData"))
        {
            Weapons stWeapon = new Weapons();
            stWeapon.nID = int.Parse(row["ID"]);
            stWeapon.strName = row["Name"];
            stWeapon.strPicture = row["Picture"];
            // The Type cell must be the exact name of a WEAPON_TYPE member, case included;
            // Enum.Parse throws otherwise.
            stWeapon.eType = (WEAPON_TYPE)Enum.Parse(typeof(WEAPON_TYPE), row["Type"]);
            stWeapon.nPrice = int.Parse(row["Price"]);
            stWeapon.nDurability = int.Parse(row["Durability"]);
            stWeapon.nBullet = int.Parse(row["Bullet"]);
            stWeapon.nMagazine = int.Parse(row["Magazine"]);
            // Reload, Refire and Critical parse with the invariant culture, so a decimal point
            // reads the same under any device locale.
            stWeapon.fReload = float.Parse(row["Reload"], CultureInfo.InvariantCulture);
            stWeapon.fRefire = float.Parse(row["Refire"], CultureInfo.InvariantCulture);
            stWeapon.nDamage = int.Parse(row["Damage"]);
            stWeapon.nAccurate = int.Parse(row["Accurate"]);
            stWeapon.fCritical = float.Parse(row["Critical"], CultureInfo.InvariantCulture);
            stWeapon.nDamageRange = int.Parse(row["DamageRange"]);

            m_listWeapons.Add(stWeapon);
            // A repeated ID is added to the list twice, but the dictionary keeps only the last
            // row, so walking by index and looking up by id can disagree.
            m_dicWeapons[stWeapon.nID] = stWeapon;
        }
    }

    Weapons Find(int nID)
    {
        Weapons stWeapon;
        m_dicWeapons.TryGetValue(nID, out stWeapon);
        return stWeapon;
    }

    public int GetItemCount()
    {
        return m_listWeapons.Count;
    }

    /// <summary>
    /// nIndex runs from 0 to GetItemCount() - 1 in file order; outside that range the list indexer
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public int GetID(int nIndex)
    {
        return m_listWeapons[nIndex].nID;
    }

    public int GetID(string strName)
    {
        // Linear, case-sensitive scan in file order: the first row whose name matches wins, and an
        // unknown name gives 0.
        foreach (Weapons stWeapon in m_listWeapons)
        {
            if (stWeapon.strName == strName)
                return stWeapon.nID;
        }

        return 0;
    }

    public string GetName(int nID)
    {
        return Find(nID).strName;
    }

    public string GetPicture(int nID)
    {
        return Find(nID).strPicture;
    }

    public WEAPON_TYPE GetType(int nID)
    {
        return Find(nID).eType;
    }

    public int GetPrice(int nID)
    {
        return Find(nID).nPrice;
    }

    public int GetDurability(int nID)
    {
        return Find(nID).nDurability;
    }

    public int GetBullet(int nID)
    {
        return Find(nID).nBullet;
    }

    public int GetMagazine(int nID)
    {
        return Find(nID).nMagazine;
    }

    public float GetReload(int nID)
    {
        return Find(nID).fReload;
    }

    public float GetRefire(int nID)
    {
        return Find(nID).fRefire;
    }

    public int GetDamage(int nID)
    {
        return Find(nID).nDamage;
    }

    public int GetAccurate(int nID)
    {
        return Find(nID).nAccurate;
    }

    public float GetCritical(int nID)
    {
        return Find(nID).fCritical;
    }

    public int GetDamageRange(int nID)
    {
        return Find(nID).nDamageRange;
    }
}
