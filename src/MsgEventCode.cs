public class MsgEventCode
{
    /// <summary>
    /// NET area: the message is sent on the socket (NetManager).
    /// </summary>
    public const int NET_MSG_Event = 0;
}
