/// <summary>
/// Socket event code holder; CREATE_ROOM is 0, like NetEvent.SendMessage.
/// </summary>
public class SocketEvent
{
    public const int CREATE_ROOM = 0; //= MsgEventCode.NET_MSG_Event
}
