/// <summary>
/// One ranking entry: name, position, character, level, score, kills and time.
/// </summary>
public struct RankData
{
    public string strRankName;
    public int nRank;
    public int nRankChar;
    public int nRankLv;
    public int nRankScore;
    public int nRankKill;
    public int nRankTime;
}
