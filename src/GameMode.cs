/// <summary>
/// Integer codes for the three game modes, numbered 0 to 2.
/// </summary>
static class GameMode {
    
    public const int STORY = 0;
    public const int UNLIMIT = 1;
    public const int RANK = 2;
}
