/// <summary>
/// Monster voice sets, with e_MAX at 4 counting the four sets.
/// </summary>
public enum MONSTER_SOUND
{
	e_MALE = 0,
	e_FEMALE,
	e_BOOMER,
    e_TANK,
	e_MAX
}
