using System.Collections.Generic;

/// <summary>
/// UI texts in English and Korean, Resources/Data/TextData.txt. Its ids are its own: the same
/// numbers mean other things in the item and character tables. An id no row has gives null.
/// </summary>
public class TextData
{
    Dictionary<int, TextLayers> m_dicTexts = new Dictionary<int, TextLayers>();

    public TextData()
    {
        foreach (Dictionary<string, string> row in DataManager.LoadTable("Data/TextData"))
        {
            TextLayers stText = new TextLayers();
            stText.nID = int.Parse(row["ID"]);
            stText.strComment = row["Comment"];
            stText.strComment_kr = row["Comment_kr"];

            m_dicTexts[stText.nID] = stText;
        }
    }

    public string GetComment(int nID)
    {
        TextLayers stText;
        m_dicTexts.TryGetValue(nID, out stText);
        return stText.strComment;
    }

    public string GetComment_kr(int nID)
    {
        TextLayers stText;
        m_dicTexts.TryGetValue(nID, out stText);
        return stText.strComment_kr;
    }
}
