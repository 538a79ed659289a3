/// <summary>
/// Integer codes for the top-level game states, LOGO 0 through PLAY 5.
/// </summary>
static class GameState {

    public const int LOGO = 0;
    public const int TITLE = 1;
    public const int LOGIN = 2;
    public const int LOBBY = 3;
    public const int WORLDMAP = 4;
    public const int PLAY = 5;
}
