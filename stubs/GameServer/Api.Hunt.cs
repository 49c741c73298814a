// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// The treasure hunt (一元/WES 夺宝): the lobby's item list and recent winners, an item's detail,
// lucky numbers held for a player and paid for in WES, the player's records (won, lost, ongoing),
// and the delivery address of a won order. An item is drawn when its last share is paid.
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    // NeiliBrokerOutWWW.cs:85: token. Reads status (int), result.ing_yyg_goods[].{name, price (int),
    // end_time, id (int), remain_sum (int), cover_path}; else msg.
    [Api("/api.php/Yiyuan/get_yyg_goods_list.html")]
    Reply GetYygGoodsList(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var g in State.YygGoods.Where(g => g.WinNumber == ""))
            list.Add(new JsonObject { ["name"] = g.Name, ["price"] = g.Price, ["end_time"] = g.EndTime, ["id"] = g.Id, ["remain_sum"] = g.RemainSum, ["cover_path"] = g.CoverPath });
        return Status(1, "", new JsonObject { ["ing_yyg_goods"] = list });
    }

    // NeiliBrokerOutWWW.cs:146: token. Reads status (int), result.list[].{win_number, cover_path, name, nickname}.
    [Api("/api.php/Yiyuan/get_already_goods_top_ten.html")]
    Reply GetYygTopTen(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var g in State.YygGoods.Where(g => g.WinNumber != "").Reverse().Take(10))
        {
            var winner = State.YygOrders.FirstOrDefault(o => o.GoodsId == g.Id && o.Numbers.Contains(g.WinNumber));
            list.Add(new JsonObject { ["win_number"] = g.WinNumber, ["cover_path"] = g.CoverPath, ["name"] = g.Name, ["nickname"] = winner?.Nickname ?? "" });
        }
        return Status(1, "", new JsonObject { ["list"] = list });
    }

    // DetailWWW.cs:38-42: goods_id, token. Reads status (int), result.goodsInfo.{id, name, cover_path,
    // num, price, remain_sum} (ints but the two strings); else msg.
    [Api("/api.php/Yiyuan/get_yyg_goods.html")]
    Reply GetYygGoods(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var g = Goods(q);
        if (g == null) return Status(0, "商品不存在");
        return Status(1, "", new JsonObject
        {
            ["goodsInfo"] = new JsonObject { ["id"] = g.Id, ["name"] = g.Name, ["cover_path"] = g.CoverPath, ["num"] = g.Num, ["price"] = g.Price, ["remain_sum"] = g.RemainSum },
        });
    }

    // RandNumWWW.cs:33-36: goods_id, num, token. Reads status (int), result.select_num; else msg.
    // Picks num free numbers of the item and holds them for this player until paid or re-rolled.
    [Api("/api.php/Yiyuan/get_select_num.html")]
    Reply GetSelectNum(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var g = Goods(q);
        if (g == null || g.WinNumber != "") return Status(0, "该商品已结束");
        int num = ParseInt(q["num"]) ?? 0;
        if (num < 1 || num > g.RemainSum) return Status(0, "剩余份数不足");
        var taken = State.YygOrders.Where(o => o.GoodsId == g.Id).SelectMany(o => o.Numbers)
            .Concat(State.Users.Where(x => x != u).Select(x => x.YygHeld.GetValueOrDefault(g.Id, "")).SelectMany(s => s.Split(',')))
            .ToHashSet();
        var free = Enumerable.Range(100001, g.Price).Select(n => n.ToString()).Where(n => !taken.Contains(n)).ToList();
        var picked = free.OrderBy(_ => Random.Shared.Next()).Take(num).OrderBy(n => n);
        u.YygHeld[g.Id] = string.Join(",", picked);
        return Status(1, "", new JsonObject { ["select_num"] = u.YygHeld[g.Id] });
    }

    // RandNumWWW.cs:66-69: token, select_num, goods_id. Reads msg only. Pays the numbers held for
    // this player: num WES a share; the item is drawn when its last share is sold.
    [Api("/api.php/Yiyuan/pay.html")]
    Reply YygPay(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var g = Goods(q);
        if (g == null || g.WinNumber != "") return Status(0, "该商品已结束");
        var held = u.YygHeld.GetValueOrDefault(g.Id, "");
        if (held == "" || held != q["select_num"]) return Status(0, "幸运号已失效，请刷新");
        var numbers = held.Split(',');
        decimal cost = numbers.Length * g.Num;
        if (u.Wes < cost) return Status(0, "WES余额不足");
        u.Wes -= cost;
        u.YygHeld.Remove(g.Id);
        g.RemainSum -= numbers.Length;
        State.YygOrders.Add(new YygOrder
        {
            Id = NextId(State.YygOrders.Select(o => o.Id)), UserId = u.Id, Nickname = u.Nickname,
            GoodsId = g.Id, SelectNum = held, CreateTime = Time(DateTime.Now),
        });
        if (g.RemainSum == 0)
        {
            var sold = State.YygOrders.Where(o => o.GoodsId == g.Id).SelectMany(o => o.Numbers).ToList();
            g.WinNumber = sold[Random.Shared.Next(sold.Count)];
        }
        return Status(1, "支付成功");
    }

    // PurChaseHistoryWWW.cs:49-50: token. Reads status (int), result.orders[].{name, select_num,
    // win_number, cover_path, create_time, price (int), is_shipping (int), orders_id (int)}.
    [Api("/api.php/Yiyuan/get_yyg_user_success.html")]
    Reply GetYygUserSuccess(ApiRequest q) => Records(q, true);

    // PurChaseHistoryWWW.cs:88-90: token. As above without is_shipping and orders_id.
    [Api("/api.php/Yiyuan/get_yyg_user_fail.html")]
    Reply GetYygUserFail(ApiRequest q) => Records(q, false);

    // PurChaseHistoryWWW.cs:127-129: token, type=ing. Reads status (int), result.list[].{name,
    // select_num, remain_sum (int), cover_path, create_time, price (int)}.
    [Api("/api.php/Yiyuan/get_yyg_my_goods.html")]
    Reply GetYygMyGoods(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var (o, g) in OrdersOf(u).Where(x => x.Item2.WinNumber == ""))
            list.Add(new JsonObject { ["name"] = g.Name, ["select_num"] = o.SelectNum, ["remain_sum"] = g.RemainSum, ["cover_path"] = g.CoverPath, ["create_time"] = o.CreateTime, ["price"] = g.Price });
        return Status(1, "", new JsonObject { ["list"] = list });
    }

    // DeliverGoodsWWW.cs:37-44: token, orders_id, username, mobile, address. Reads status (int), msg.
    // Saving the address of a won order marks it 3 (未发货, waiting to be shipped).
    [Api("/api.php/Yiyuan/write_address_to_orders.html")]
    Reply WriteAddressToOrders(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var o = WonOrder(u, q);
        if (o == null) return Status(0, "订单不存在");
        if (o.IsShipping != 0) return Status(0, "该订单已填写地址");
        if (string.IsNullOrWhiteSpace(q["username"]) || string.IsNullOrWhiteSpace(q["mobile"]) || string.IsNullOrWhiteSpace(q["address"]))
            return Status(0, "请填写完整信息！");
        o.Address = new YygAddress { Username = q["username"], Mobile = q["mobile"], Address = q["address"] };
        o.IsShipping = 3;
        return Status(1, "地址保存成功");
    }

    // DeliverGoodsWWW.cs:70-73: token, orders_id. Reads status (int), result.address.{username, mobile, address}.
    [Api("/api.php/Yiyuan/get_orders_address_info.html")]
    Reply GetOrdersAddressInfo(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var a = WonOrder(u, q)?.Address;
        if (a == null) return Status(0, "该订单未填写地址");
        return Status(1, "", new JsonObject { ["address"] = new JsonObject { ["username"] = a.Username, ["mobile"] = a.Mobile, ["address"] = a.Address } });
    }

    YygGoods Goods(ApiRequest q) => ParseInt(q["goods_id"]) is int id ? State.YygGoods.FirstOrDefault(g => g.Id == id) : null;

    IEnumerable<(YygOrder, YygGoods)> OrdersOf(User u) =>
        State.YygOrders.Where(o => o.UserId == u.Id).Select(o => (o, State.YygGoods.First(g => g.Id == o.GoodsId)));

    YygOrder WonOrder(User u, ApiRequest q) =>
        OrdersOf(u).Where(x => x.Item2.WinNumber != "" && x.Item1.Numbers.Contains(x.Item2.WinNumber))
            .Select(x => x.Item1).FirstOrDefault(o => o.Id == ParseInt(q["orders_id"]));

    Reply Records(ApiRequest q, bool won)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var (o, g) in OrdersOf(u).Where(x => x.Item2.WinNumber != "" && x.Item1.Numbers.Contains(x.Item2.WinNumber) == won))
        {
            var row = new JsonObject { ["name"] = g.Name, ["select_num"] = o.SelectNum, ["win_number"] = g.WinNumber, ["cover_path"] = g.CoverPath, ["create_time"] = o.CreateTime, ["price"] = g.Price };
            if (won) { row["is_shipping"] = o.IsShipping; row["orders_id"] = o.Id; }
            list.Add(row);
        }
        return Status(1, "", new JsonObject { ["orders"] = list });
    }
}

public sealed partial class GameState
{
    /// <summary>Treasure-hunt items; WinNumber "" while shares are on sale.</summary>
    public List<YygGoods> YygGoods { get; set; } = new();
    /// <summary>Paid shares: one order per payment.</summary>
    public List<YygOrder> YygOrders { get; set; } = new();
}

public sealed partial class User
{
    /// <summary>Lucky numbers held for this player per item id (get_select_num), until paid.</summary>
    public Dictionary<int, string> YygHeld { get; set; } = new();
}

public sealed class YygGoods
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string CoverPath { get; set; }
    /// <summary>The number of shares (numbers 100001 up); the client also shows it as the price.</summary>
    public int Price { get; set; }
    /// <summary>WES a share.</summary>
    public int Num { get; set; }
    public int RemainSum { get; set; }
    public string EndTime { get; set; } = "";
    public string WinNumber { get; set; } = "";
}

public sealed class YygOrder
{
    public int Id { get; set; }
    public int UserId { get; set; }
    public string Nickname { get; set; } = "";
    public int GoodsId { get; set; }
    /// <summary>The paid lucky numbers, comma separated.</summary>
    public string SelectNum { get; set; } = "";
    public string CreateTime { get; set; } = "";
    /// <summary>0 address not given yet, 1 已发货, 2 已兑换, 3 未发货 (address given).</summary>
    public int IsShipping { get; set; }
    public YygAddress Address { get; set; }
    public string[] Numbers => SelectNum.Split(',');
}

public sealed class YygAddress
{
    public string Username { get; set; }
    public string Mobile { get; set; }
    public string Address { get; set; }
}
