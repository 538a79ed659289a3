using System;
using System.Collections.Generic;

/// <summary>
/// The item table, Resources/Data/ItemData.txt. It holds the weapon ids too, for the random box
/// and attendance popups. An id no row has (0 for an empty slot) gives the default value.
/// Pictures are full sprite names.
/// </summary>
public class ItemData
{
    Dictionary<int, Items> m_dicItems = new Dictionary<int, Items>();

    public ItemData()
    {
        foreach (Dictionary<string, string> row in DataManager.LoadTable("Data/ItemData"))
        {
            Items stItem = new Items();
            stItem.nID = int.Parse(row["ID"]);
            stItem.strName = row["Name"];
            stItem.strNamekr = row["Name_kr"];
            stItem.strPicture = row["Picture"];
            stItem.eType = (ITEM_TYPE)Enum.Parse(typeof(ITEM_TYPE), row["Type"]);
            stItem.nWidth = int.Parse(row["Width"]);
            stItem.nHeight = int.Parse(row["Height"]);
            stItem.nLevel = int.Parse(row["Level"]);
            stItem.nStack = int.Parse(row["Stack"]);
            stItem.nGauge = int.Parse(row["Gauge"]);
            stItem.strComment = row["Comment"];
            stItem.strComment_kr = row["Comment_kr"];

            m_dicItems[stItem.nID] = stItem;
        }
    }

    Items Find(int nID)
    {
        Items stItem;
        m_dicItems.TryGetValue(nID, out stItem);
        return stItem;
    }

    /// <summary>
    /// By English or Korean name: with the Korean UI the inventory buttons carry the Korean name.
    /// </summary>
    public int GetID(string strName)
    {
        foreach (Items stItem in m_dicItems.Values)
        {
            if (stItem.strName == strName || stItem.strNamekr == strName)
                return stItem.nID;
        }

        return 0;
    }

    public string GetName(int nID)
    {
        return Find(nID).strName;
    }

    public string GetNameKr(int nID)
    {
        return Find(nID).strNamekr;
    }

    public string GetPicture(int nID)
    {
        return Find(nID).strPicture;
    }

    public ITEM_TYPE GetType(int nID)
    {
        return Find(nID).eType;
    }

    public string GetComment(int nID)
    {
        return Find(nID).strComment;
    }

    public string GetComment_kr(int nID)
    {
        return Find(nID).strComment_kr;
    }

    public int GetWidth(int nID)
    {
        return Find(nID).nWidth;
    }

    public int GetHeight(int nID)
    {
        return Find(nID).nHeight;
    }

    public int GetLevel(int nID)
    {
        return Find(nID).nLevel;
    }

    public int GetStack(int nID)
    {
        return Find(nID).nStack;
    }

    public int GetGauge(int nID)
    {
        return Find(nID).nGauge;
    }
}
