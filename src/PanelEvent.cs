/// <summary>
/// UI event codes of the deposit and XFW panels.
/// </summary>
public class PanelEvent
{
    public const int GetTMEWES = 126; //InMWESWWW -> InMWESPanel 二维码图片
    public const int GetTMEWESStr = 127; //InMWESWWW -> InMWESPanel 地址
    /// <summary>
    /// In this class the Img codes take 143 and 144, so the numbers do not follow the order of the
    /// lines. 130 to 142 are not used here.
    /// </summary>
    public const int GetTMEWESImg = 144; //InMWESWWW -> InMWESPanel 二维码网址
    public const int GetWES = 128; //InWESWWW -> InWESPanel 二维码图片
    public const int GetWESStr = 129; //InWESWWW -> InWESPanel 地址
    public const int GetWESImg = 143; //InWESWWW -> InWESPanel 二维码网址
    public const int SetBoolInput = 950; //IntoXFWWWW 用户是否存在 -> IntoXFWPanel
    public const int SetBool = 951; //IntoXFWWWW 设置密码结果 -> IntoXFWPanel
}
