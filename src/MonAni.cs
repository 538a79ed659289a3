/// <summary>
/// Integer indices 0 to 12 named after monster animation states; MAX at 13 is their count and fits
/// as an array size.
/// </summary>
internal static class MonAni {

	public const int ATTACK = 0;
	public const int DAMAGE1 = 1;
	public const int DAMAGE2 = 2;
	public const int DIE = 3;
	public const int IDLE = 4;
	public const int WALK = 5;
	public const int WALK_SPEED = 6;
	public const int MOVE_SPEED = 7;
	public const int WIN = 8;
	public const int HIT1 = 9;
	public const int HIT2 = 10;
	public const int CRAZY = 11;
	public const int SPC = 12;
	public const int MAX = 13;
}
