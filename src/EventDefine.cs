/// <summary>
/// Event codes that only pair a sender with its listener. The 600 block is clear of every code
/// bound in the UI and WWW areas.
/// </summary>
public class EventDefine
{
    public const int Get_MakiValue = 600; //UI: AuctionWWW 的内力值 -> AuctionPanel; WWW: AuctionPanel PK -> AuctionWWW
    public const int INI_Status = 601; //UI: AuctionWWW 初始化成功 -> AuctionPanel 进入房间
    public const int GetRankingData = 602; //UI: HomeWWW 排行获取失败
    public const int ChangeMyAuctionCountInfo = 603; //UI: MyAuctionCountInfoPanel
    public const int ShowRePanel = 604; //UI: ReInNeiliWWW 用户是否存在 -> ReInNeiliPanel
    public const int SetPasswordFinish = 605; //UI: ReInNeiliWWW 设置密码结果 -> ReInNeiliPanel
    public const int Setpassword = 606; //WWW: ReInNeiliPanel -> ReInNeiliWWW 检查用户
    public const int TrueSetPassword = 607; //WWW: ReInNeiliPanel -> ReInNeiliWWW 设置密码
    public const int UserIsExist = 608; //WWW: ReInNeiliWWW -> ReInNeiliWWW 同步进度
    public const int AboutUs = 610; //WWW: IntroduceWWW
}
