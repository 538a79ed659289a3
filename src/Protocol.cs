/// <summary>
/// Client version string, server base URL and integer codes for received replies: -1 for none, 0
/// for OK, and 1001 to 1004 for rank replies.
/// </summary>
static class Protocol
{
    public const string VERSION = "1.0.0";
    public const string URL = "http://game-server.example/l4dfps/";

    public const int RECV_NONE = -1;
    public const int RECV_OK = 0;
    public const int RECV_RANK_ACK = 1001;
    public const int RECV_RANK_REGISTRATION_ACK = 1002;
    public const int RECV_RANK_REGISTRATION_NAK = 1003;
    public const int RECV_RANK_UPDATE_ACK = 1004;
}
