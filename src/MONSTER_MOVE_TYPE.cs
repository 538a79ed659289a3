/// <summary>
/// Monster movement styles; e_ZOMBIE_RUN follows implicitly as 2.
/// </summary>
public enum MONSTER_MOVE_TYPE
{
	e_WALK = 0,
	e_RUN = 1,
    e_ZOMBIE_RUN
}
