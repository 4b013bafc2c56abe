
namespace NetSocket
{
    /// <summary>
    /// State of a GameSocket. CONNECTED and STATE_CONNECTED are the game code's names for
    /// CONNECT_OK.
    /// </summary>
    public enum SOCKET_STATE
    {
        NONE,
        CONNECTING,
        CONNECT_OK,
        CONNECT_FAIL,
        CONNECT_CLOSE,
        CONNECTED = CONNECT_OK,
        STATE_CONNECTED = CONNECT_OK
    }
}
