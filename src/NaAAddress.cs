/// <summary>
/// Holds one saved address: its display name, address and server id.
/// </summary>
public class NaAAddress
{
    public string Name;
    public string Address;
    public string id;

    public NaAAddress(string name,string address,string id)
    {
        Name = name;
        Address = address;
        this.id = id;
    }
}
