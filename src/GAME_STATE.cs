/// <summary>
/// Values follow GameState: e_FPS is 5 (PLAY), the value GameControl sets before the player spawns.
/// </summary>
public enum GAME_STATE
{
    e_FPS = 5,
    e_EDIT,
    e_ENDING
}
