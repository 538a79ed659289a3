/// <summary>
/// Server message ids: e_None at 0, then 1001 to 1004.
/// </summary>
public enum MESSAGE_ID
{
	e_None = 0,
	e_SERVER_CONNECT = 1001,
	e_SERVER_DISCONNECT = 1002,
	e_SERVER_NOT_ANSWER = 1003,
	e_SERVER_DATA_UPDATE = 1004
}
