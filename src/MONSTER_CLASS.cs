/// <summary>
/// Monster classes; values 1 to 4 run in order, then e_TANK jumps to 10.
/// </summary>
public enum MONSTER_CLASS 
{
    e_NORMAL = 1,
    e_BOOMER= 2,
    e_HUNTER = 3,
    e_SMOKER = 4,
	e_TANK = 10
}
