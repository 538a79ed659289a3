/// <summary>
/// Reply codes of the rank server; the lobby switches on the same numbers (Protocol.RECV_RANK_*).
/// </summary>
public enum eMSGID
{
    LOAD_RANK = 1001,
    CHANGE_USERINFO = 1002,
    CHECK_UPDATE = 1003,
    UPDATE_RANK = 1004
}
