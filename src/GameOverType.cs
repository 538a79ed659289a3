/// <summary>
/// Integer codes for game-over outcomes, numbered 0 to 4.
/// </summary>
static class GameOverType 
{
  
	public const int None = 0;
	public const int Success = 1;
	public const int Fail = 2;
	public const int Continue = 3;
	public const int ExitGame = 4;

}
