/// <summary>
/// Mutable data holder with no behaviour; Rebind starts at 0 and State at -1 until code assigns
/// them.
/// </summary>
public class DuihuamqianModel
{
  public  int Rebind = 0;//是否需要重新绑定  没绑定过
  public  string ID;
  public  string Duihuanquan;
  public  string Password;
  public  int State = -1;//默认-1,   1成功，2失败，3密码错误
}
