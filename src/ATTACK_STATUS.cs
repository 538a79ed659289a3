/// <summary>
/// Attack states; e_STATUS_MAX follows the last one and equals their count, 4.
/// </summary>
public enum ATTACK_STATUS
{
    e_STOP = 0,
    e_GUN,
    e_PUNCH,
	e_GRANADE,
    e_STATUS_MAX
}
