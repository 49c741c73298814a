/// <summary>
/// NET event code holder; SendMessage is 0, like SocketEvent.CREATE_ROOM.
/// </summary>
public class NetEvent
{
    public const int SendMessage = 0; //= MsgEventCode.NET_MSG_Event
}
