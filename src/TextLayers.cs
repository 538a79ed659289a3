/// <summary>
/// Text entry with an id and English and Korean comment strings.
/// </summary>
public struct TextLayers
{
    public int nID;
    public string strComment;
	public string strComment_kr;
}
