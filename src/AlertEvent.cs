/// <summary>
/// Event code holder; its single code, Alert, has the value 100.
/// </summary>
public class AlertEvent
{
    public const int Alert = 100; //提示消息 (PromptMessagePanel, UIEvent.OpenPromptMessage)
}
