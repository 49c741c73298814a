/// <summary>
/// Base for message handlers: subclasses take sub-coded JSON and a disconnect call, and send events
/// through MsgCenter.Instance.
/// </summary>
public abstract class HandlerBase
{
    public abstract void OnReceive(int subCode, string value);
    public abstract void DisConnected();

    protected void Dispatch(int areaCode, int eventCode, object message)
    {
        MsgCenter.Instance.Dispatch(areaCode, eventCode, message);
    }
}
