/// <summary>
/// Event codes grouped by module.
/// </summary>
public class EventTypes
{
    public class UserCode
    {
        public const int Info = 600; //= EventDefine.Get_MakiValue
        public const int EnterRoom = 601; //= EventDefine.INI_Status
    }
}
