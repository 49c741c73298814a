/// <summary>
/// 战斗房间界面
/// </summary>
public class FightPanel : UIBase
{
    /// <summary>
    /// 当前房间号
    /// </summary>
    public static string curRoomId;
    /// <summary>
    /// 自己是否是擂主
    /// </summary>
    public static bool isLeizhu;
}
