/// <summary>
/// Lobby screens, numbered from 0 with e_WORLDMAP first.
/// </summary>
public enum LOBBY_STATUS {

	e_WORLDMAP = 0,
    e_OVERVIEW,
    e_INVENTORY,
    e_CHARACTER,
    e_STORE
}
