/// <summary>
/// Player action states; e_STAUS_MAX is 4, the count of states before it.
/// </summary>
public enum PLAYER_STATUS
{
    e_STOP = 0,
    e_MOVE,
    e_FIRE,
	e_PUNCH,
    e_STAUS_MAX
}
