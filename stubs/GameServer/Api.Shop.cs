// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Shop jobs: the goods of a category (ShopWWW), an item's detail and buying it with the payment
// password (ShopItemWWW, InputPassWWW), my secret books finished and in training (MyMijiWWW), the
// purchase records (MyMijiRecordWWW). A purchase spends WES or MWES; a bought book starts training.
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    // ShopWWW.cs:31-65: token, menpai (the category). No status check; reads
    // data[].{id, num, description (shown as the row's name), price, start_num, cover_path}.
    [Api("/api.php/Wes/getBook.html")]
    Reply GetBook(ApiRequest q) => GoodsList(q, State.Books.Where(b => b.Menpai == ParseInt(q["menpai"])));

    // ShopWWW.cs:35-37 (category 0, 道具): token. Read as getBook.
    [Api("/api.php/wes/getDaoju.html")]
    Reply GetDaoju(ApiRequest q) => GoodsList(q, State.Daoju);

    Reply GoodsList(ApiRequest q, IEnumerable<Goods> goods)
    {
        var list = new JsonArray();
        if (UserOf(q) == null) return new JsonObject { ["status"] = 0, ["msg"] = LoginExpired, ["data"] = list };
        foreach (var g in goods)
            list.Add(new JsonObject
            {
                ["id"] = g.Id, ["num"] = g.Num, ["description"] = g.Description, ["price"] = Num(g.Price),
                ["start_num"] = g.StartNum, ["cover_path"] = Cover(q, g),
            });
        return new JsonObject { ["status"] = 1, ["msg"] = "", ["data"] = list };
    }

    // ShopItemWWW.cs:41-67: token, id. Reads data.{cover_path, name, num, price, id, start_num}.
    [Api("/api.php/Wes/getBookInfo.html")]
    Reply GetBookInfo(ApiRequest q) => GoodsInfo(q, State.Books, false);

    // ShopItemWWW.cs:73-97: token, id. Reads data.{cover_path, name, num, price, id, description}.
    [Api("/api.php/Wes/getDaojuInfo.html")]
    Reply GetDaojuInfo(ApiRequest q) => GoodsInfo(q, State.Daoju, true);

    Reply GoodsInfo(ApiRequest q, List<Goods> goods, bool daoju)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var g = goods.FirstOrDefault(x => x.Id == ParseInt(q["id"]));
        if (g == null) return new JsonObject { ["status"] = 0, ["msg"] = "商品不存在" };
        var data = new JsonObject
        {
            ["id"] = g.Id, ["name"] = g.Name, ["num"] = g.Num, ["price"] = Num(g.Price), ["cover_path"] = Cover(q, g),
        };
        if (daoju) data["description"] = g.Description;
        else data["start_num"] = g.StartNum;
        return new JsonObject { ["status"] = 1, ["msg"] = "", ["data"] = data };
    }

    // ShopItemWWW.cs:106-153 and InputPassWWW.cs:27-38: token, pay_password, id, type (wes/mwes), num.
    // Reads msg; "成功" is success.
    [Api("/api.php/Wes/pay.html")]
    Reply PayBook(ApiRequest q) => Pay(q, State.Books, false);

    // ShopItemWWW.cs:118-124: token, pay_password, id, type=wes, num=1. Reads msg.
    [Api("/api.php/wes/pay_daoju.html")]
    Reply PayDaoju(ApiRequest q) => Pay(q, State.Daoju, true);

    Reply Pay(ApiRequest q, List<Goods> goods, bool daoju)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var g = goods.FirstOrDefault(x => x.Id == ParseInt(q["id"]));
        if (g == null) return Status(0, "商品不存在");
        var num = ParseInt(q["num"]) ?? 0;
        if (num < Math.Max(1, g.StartNum)) return Status(0, "购买数量不能少于" + Math.Max(1, g.StartNum));
        var type = q["type"];
        if (type != "wes" && type != "mwes") return Status(0, "请选择支付方式");
        if (string.IsNullOrEmpty(u.PayPassword)) return Status(0, "请先设置支付密码");
        if (q["pay_password"] != u.PayPassword) return Status(0, "支付密码错误");
        var cost = g.Price * num;
        if ((type == "wes" ? u.Wes : u.Mwes) < cost) return Status(0, "余额不足");
        if (type == "wes") u.Wes -= cost; else u.Mwes -= cost;
        u.BookOrders.Add(new BookOrder
        {
            Id = NextId(State.Users.SelectMany(x => x.BookOrders).Select(o => o.Id)), BookId = g.Id, Name = g.Name, Price = g.Price,
            Total = cost, Type = type, CreateTime = Time(DateTime.Now),
        });
        if (!daoju)
        {
            var m = u.Mijis.FirstOrDefault(x => x.BookId == g.Id && !x.Finished);
            if (m == null) u.Mijis.Add(m = new Miji { BookId = g.Id });
            m.Count += num;
            for (var i = 0; i < num; i++) m.Progress.Add(0);
        }
        return Status(1, "成功");
    }

    // MyMijiWWW.cs:31-112: token, type (1 = finished, 0 = in training). Reads status,
    // result[].{info.goods_name, info.goods_img, count}, and progress[] (percent) for type 0.
    [Api("/api.php/index/get_own_success_bid_order.html")]
    Reply GetOwnSuccessBidOrder(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var finished = q["type"] == "1";
        var list = new JsonArray();
        foreach (var m in u.Mijis.Where(x => x.Finished == finished))
        {
            var g = State.Books.FirstOrDefault(b => b.Id == m.BookId);
            if (g == null) continue;
            list.Add(new JsonObject
            {
                ["info"] = new JsonObject { ["goods_name"] = g.Name, ["goods_img"] = Cover(q, g) },
                ["count"] = m.Count.ToString(),
                ["progress"] = new JsonArray(m.Progress.Select(p => (JsonNode)Num(p)).ToArray()),
            });
        }
        return Status(1, "", list);
    }

    // MyMijiRecordWWW.cs:20-53: token. Reads code ("1" = ok) and
    // data[].{id, name, price, total, cover_path (a full URL), book_id, create_time, type}.
    [Api("/api.php/wes/get_book_order.html")]
    Reply GetBookOrder(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        var list = new JsonArray();
        foreach (var o in Enumerable.Reverse(u.BookOrders))
        {
            var g = State.Books.Concat(State.Daoju).FirstOrDefault(x => x.Id == o.BookId);
            list.Add(new JsonObject
            {
                ["id"] = o.Id.ToString(), ["name"] = o.Name, ["price"] = Num(o.Price), ["total"] = Num(o.Total),
                ["cover_path"] = g == null ? "" : Cover(q, g), ["book_id"] = o.BookId.ToString(),
                ["create_time"] = o.CreateTime, ["type"] = o.Type,
            });
        }
        return Code(1, "", list);
    }

    // A goods picture: the blank picture of Api.Profile.cs.
    static string Cover(ApiRequest q, Goods g) => q.Origin + "/uploads/picture.png?goods=" + g.Id;
}

public sealed partial class GameState
{
    /// <summary>The secret books on sale; Menpai is the shop category (enum menpai).</summary>
    public List<Goods> Books { get; set; } = new();

    /// <summary>The props (道具) on sale.</summary>
    public List<Goods> Daoju { get; set; } = new();
}

public sealed partial class User
{
    /// <summary>Purchases of books and props (get_book_order), oldest first.</summary>
    public List<BookOrder> BookOrders { get; set; } = new();

    /// <summary>The player's books, finished or in training (get_own_success_bid_order).</summary>
    public List<Miji> Mijis { get; set; } = new();
}

public sealed class Goods
{
    public int Id { get; set; }
    public int Menpai { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int Num { get; set; }
    public decimal Price { get; set; }
    public int StartNum { get; set; } = 1;
}

public sealed class BookOrder
{
    public int Id { get; set; }
    public int BookId { get; set; }
    public string Name { get; set; }
    public decimal Price { get; set; }
    public decimal Total { get; set; }
    /// <summary>The currency paid: wes or mwes.</summary>
    public string Type { get; set; }
    public string CreateTime { get; set; }
}

public sealed class Miji
{
    public int BookId { get; set; }
    public int Count { get; set; }
    public bool Finished { get; set; }
    /// <summary>Training progress of each copy, in percent.</summary>
    public List<decimal> Progress { get; set; } = new();
}
