/// <summary>
/// One item definition: English and Korean names and comments, an ITEM_TYPE, width and height, and
/// level, stack, gold, cash and gauge values.
/// </summary>
public struct Items
{
    public int nID;
    public string strName;
	public string strNamekr;
    public string strPicture;
    public ITEM_TYPE eType;
    public string strComment;
	public string strComment_kr;

    public int nWidth;
    public int nHeight;
    public int nLevel;
    public int nStack;
    public int nGold;
    public int nCash;
    public int nGauge;
}
