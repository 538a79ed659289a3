/// <summary>
/// Character definition: name, picture, English and Korean comments, weapon class, HP, endurance
/// and speed.
/// </summary>
public struct PlayerStats
{
    public int nID;
    public string strName;

    public string strPicture;
    public string strComment;
	public string strComment_kr;
    public PRIVATE_WEAPON eType;

    public int nHP;
    public float fEndurance;
    public float fSpeed;
}
