/// <summary>
/// Integer codes for lobby sections, RANKS 0 through SETUP 4.
/// </summary>
static class LobbyState {

    public const int RANKS = 0;
    public const int STORES = 1;
    public const int CARDS = 2;
    public const int ENCHANTS = 3;
    public const int SETUP = 4;
}
