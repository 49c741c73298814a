/** 发货的Model*/
public class DeliverGoodsModel
{
    /// <summary>
    /// Public fields with no validation, so any value can be set, null included.
    /// </summary>
    public string UserName;
    public string PhoneNum;
    public string Adress;
    public int OrdersId ;
    /// <summary>
    /// An int rather than a bool; nothing here limits its values.
    /// </summary>
    public int IsDelive;
}
