/// <summary>
/// Plain record of one address entry; every field is a string.
/// </summary>
public class AddressGet
{
    public string name;
    public string address;
    public string phonenum;
    public string id;
    public string type;
}
