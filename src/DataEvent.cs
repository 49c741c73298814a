/// <summary>
/// WWW event codes of the zhenqi exchange (ChangeZhenqiPanel -> ChangeZhenqiWWW), in the 900 block.
/// </summary>
public class DataEvent
{
    public const int USER_IS_EXIST = 900; //检查用户是否存在
    public const int SET_INPUT_PASSWORD = 901; //设置密码
    public const int SYNC_STATUS = 902; //同步进度
}
