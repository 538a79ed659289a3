/// <summary>
/// Gun sound slots numbered from 0, with e_MAX at 6 counting them.
/// </summary>
public enum GUN_SOUND
{
	e_PISTOL = 0,
	e_AK,
	e_AR,
	e_SMG,
	e_SHOTGUN,
	e_RIFLE,
	e_MAX
}
