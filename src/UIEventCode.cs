/// <summary>
/// UI event codes named after their sender; each equals the code its listener binds.
/// </summary>
public class UIEventCode
{
    public const int AddressController_Back = 700; //SetWWW -> SetPanel (EventCode.UserInfo)
    public const int ParctitalRoomController_UserDataFill = 701; //MyPropertyWWW -> MyPropertyPanel (EventCode.MY_PROPERTY_INFO)
    public const int IntegralShopController_FillGoods = 163; //ShopWWW -> ShopTXDPanel (UIEvent.E_GOODS_LIST)
}
