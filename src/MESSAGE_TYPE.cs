/// <summary>
/// Message kinds for purchases, repair and leaving a game, numbered 0 to 5.
/// </summary>
public enum MESSAGE_TYPE
{
	e_None = 0,
	e_BuyCash = 1,
	e_BuyGold = 2,
	e_BuyChar = 3,
	e_RepairWeapon = 4,
	e_InGame_BacktoLobby = 5
}
