/// <summary>
/// Event codes that only pair a sender with its listener, in the 700 block.
/// </summary>
public class EventCode
{
    public const int UserInfo = 700; //UI: SetWWW 保存地址的结果 -> SetPanel
    public const int PlayerIdentity = 702; //CHARACTER: MyPlayerCtr
    public const int MY_PROPERTY_INFO = 701; //UI: MyPropertyWWW -> MyPropertyPanel
}
