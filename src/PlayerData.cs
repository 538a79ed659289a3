/*
 * Loads two tab-separated tables once, when DataManager first builds it: character stats keyed by
 * id and the cumulative exp per level. After that every getter is a dictionary lookup, so reads
 * never touch the files again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The character table, Resources/Data/PlayerData.txt (ids 1001..1004, base stats at level 1),
/// and the exp table, Resources/Data/ExpData.txt (cumulative exp that completes each level).
/// An id or level no row has gives the default value.
/// </summary>
public class PlayerData
{
    Dictionary<int, PlayerStats> m_dicPlayers = new Dictionary<int, PlayerStats>();
    Dictionary<int, int> m_dicMaxExp = new Dictionary<int, int>();

    public PlayerData()
    {
        // Each row needs every column named below: a row with fewer cells than the header lacks
        // the later keys, and the indexer then throws. A repeated ID keeps its last row.
        foreach (Dictionary<string, string> row in DataManager.LoadTable("Data/PlayerData"))
        {
            PlayerStats stPlayer = new PlayerStats();
            stPlayer.nID = int.Parse(row["ID"]);
            stPlayer.strName = row["Name"];
            stPlayer.strPicture = row["Picture"];
            // Enum.Parse needs the cell to spell a PRIVATE_WEAPON member name exactly, case
            // included, or it throws.
            stPlayer.eType = (PRIVATE_WEAPON)Enum.Parse(typeof(PRIVATE_WEAPON), row["Type"]);
            stPlayer.nHP = int.Parse(row["HP"]);
            // Invariant culture, so a cell such as 1.5 reads the same on a device whose locale
            // uses a decimal comma.
            stPlayer.fEndurance = float.Parse(row["Endurance"], CultureInfo.InvariantCulture);
            stPlayer.fSpeed = float.Parse(row["Speed"], CultureInfo.InvariantCulture);
            stPlayer.strComment = row["Comment"];
            stPlayer.strComment_kr = row["Comment_kr"];

            m_dicPlayers[stPlayer.nID] = stPlayer;
        }

        foreach (Dictionary<string, string> row in DataManager.LoadTable("Data/ExpData"))
            m_dicMaxExp[int.Parse(row["Level"])] = int.Parse(row["Exp"]);
    }

    PlayerStats Find(int nID)
    {
        PlayerStats stPlayer;
        m_dicPlayers.TryGetValue(nID, out stPlayer);
        return stPlayer;
    }

    public string GetName(int nID)
    {
        return Find(nID).strName;
    }

    public string GetComment(int nID)
    {
        return Find(nID).strComment;
    }

    public string GetComment_kr(int nID)
    {
        return Find(nID).strComment_kr;
    }

    public int GetHP(int nID)
    {
        return Find(nID).nHP;
    }

    public float GetEndurance(int nID)
    {
        return Find(nID).fEndurance;
    }

    public float GetSpeed(int nID)
    {
        return Find(nID).fSpeed;
    }

    public int GetMaxExp(int nLevel)
    {
        // A level with no row leaves nExp at 0, so a level past the table's end reports 0 exp.
        int nExp;
        m_dicMaxExp.TryGetValue(nLevel, out nExp);
        return nExp;
    }
}
