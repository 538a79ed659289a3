/// <summary>
/// Ranking categories: score, kill and time, with e_MAX at 3.
/// </summary>
public enum RANK_TYPE
{
	e_SCORE = 0,
	e_KILL,
	e_TIME,
	e_MAX
}
