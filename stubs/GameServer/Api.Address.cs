// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Shipping (收货) addresses: the list and picking one for a won lot (AddressListWWW), adding and editing
// one (TakeOverAddressWWW), and the auction-win shipping form and its view (SetWWW, ShippingInfoWWW).
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    // AddressListWWW.cs:60-64: token. No status check; reads data[].{name, id, mobile, address}.
    [Api("/api.php/wes/get_user_shipping_address.html")]
    Reply GetUserShippingAddress(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var a in u.ShippingAddresses)
            list.Add(new JsonObject { ["name"] = a.Name, ["id"] = a.Id.ToString(), ["mobile"] = a.Mobile, ["address"] = a.Address });
        return new JsonObject { ["status"] = 1, ["data"] = list };
    }

    // TakeOverAddressWWW.cs:23-31: token, name, mobile, address, and id (int) when editing. Reply not read.
    [Api("/api.php/wes/add_user_shipping_address.html")]
    Reply AddUserShippingAddress(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        if (string.IsNullOrWhiteSpace(q["name"]) || string.IsNullOrWhiteSpace(q["mobile"])) return Status(0, "请填写完整信息");
        ShippingAddress a;
        if (q["id"] != null)
        {
            a = u.ShippingAddresses.FirstOrDefault(x => x.Id == ParseInt(q["id"]));
            if (a == null) return Status(0, "地址不存在");
        }
        else
        {
            a = new ShippingAddress { Id = NextId(State.Users.SelectMany(x => x.ShippingAddresses).Select(x => x.Id)) };
            u.ShippingAddresses.Add(a);
        }
        a.Name = q["name"];
        a.Mobile = q["mobile"];
        a.Address = q["address"] ?? "";
        return Status(1, "保存成功");
    }

    // AddressListWWW.cs:36-42: token, order_id, shipping_id, type ("0" = a won lot, MyAuctionCountInfoPanel).
    // Reads msg. The lot then waits to be shipped ("3").
    [Api("/api.php/wes/add_bid_success_shipping.html")]
    Reply AddBidSuccessShipping(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var lot = q["type"] == "0" ? WonLots(u).FirstOrDefault(l => l.Id == ParseInt(q["order_id"])) : null;
        if (lot == null || lot.IsShipping != "0") return Status(0, "订单不存在或已发货");
        var a = u.ShippingAddresses.FirstOrDefault(x => x.Id == ParseInt(q["shipping_id"]));
        if (a == null) return Status(0, "请选择收货地址");
        lot.ShippingId = a.Id;
        lot.IsShipping = "3";
        return Status(1, "提交成功，等待发货");
    }

    // SetWWW.cs:31-38: token, ship_name, ship_mobile, ship_address, ship_note. Reads msg.
    [Api("/api.php/index/save_bid_shipping.html")]
    Reply SaveBidShipping(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        if (string.IsNullOrWhiteSpace(q["ship_name"]) || string.IsNullOrWhiteSpace(q["ship_mobile"]) || string.IsNullOrWhiteSpace(q["ship_address"]))
            return Status(0, "请填写完整的收货信息");
        u.BidShipping = new BidShipping { Name = q["ship_name"], Mobile = q["ship_mobile"], Address = q["ship_address"], Note = q["ship_note"] ?? "" };
        return Status(1, "保存成功");
    }

    // ShippingInfoWWW.cs (UrlPath.GetShippingUrl): token. Reads status; "1": result.{ship_mobile, ship_address}.
    [Api("/api.php/index/get_bid_shipping.html")]
    Reply GetBidShipping(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        if (u.BidShipping == null) return Status(0, "暂无收货信息");
        return Status(1, "", new JsonObject { ["ship_mobile"] = u.BidShipping.Mobile, ["ship_address"] = u.BidShipping.Address });
    }
}

public sealed partial class User
{
    public List<ShippingAddress> ShippingAddresses { get; set; } = new();
    /// <summary>The auction-win shipping form (save_bid_shipping); null until saved.</summary>
    public BidShipping BidShipping { get; set; }
}

public sealed class ShippingAddress
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Mobile { get; set; }
    public string Address { get; set; }
}

public sealed class BidShipping
{
    public string Name { get; set; }
    public string Mobile { get; set; }
    public string Address { get; set; }
    public string Note { get; set; }
}
