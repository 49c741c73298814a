// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Exchanges: neili and zhenqi to WES with their paged records (NeiliChangeWESWWW,
// NeiliChangeListWWW, ZhenqiChangeWESWWW, ZhenqiChangeListWWW); neili and zhenqi to the partner
// wallet (携丰委) with its account check, sync and payment password (ChangeXFWWW, ChangeZhenqiWWW,
// ReInWWW, ReInNeiliWWW, IntoXFWWWW); promotion vouchers (DuihuanWWW); and the recharge page of the
// billing service (PayPanel), whose orders stay unpaid unless a test calls SetRechargePaid.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    const int ExchangePageSize = 10;

    static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    // NeiliChangeWESWWW.cs:28-35: token, game_neili (a float's text). Reads msg only.
    [Api("/api.php/Wes/neiliToWes.html")]
    Reply NeiliToWes(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var num = ParseNum(q["game_neili"]);
        if (num <= 0) return Status(0, "兑换数量有误");
        if (num > u.GameNeili) return Status(0, "内力不足");
        u.GameNeili -= num;
        u.Wes += num * State.NeiliWesRate;
        u.NeiliToWesRecords.Insert(0, new ExchangeRecord { Num = num, CreateTime = Now() });
        return Status(1, "兑换成功，获得 " + Num(num * State.NeiliWesRate) + " WES");
    }

    // NeiliChangeListWWW.cs:46-81: token, page. Reads status, result.game_neili_record[].{game_neili, create_time}.
    [Api("/api.php/wes/get_game_neili_recode.html")]
    Reply GetGameNeiliRecode(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        return Status(1, "", new JsonObject { ["game_neili_record"] = RecordPage(u.NeiliToWesRecords, q["page"], "game_neili") });
    }

    // ZhenqiChangeWESWWW.cs:41-44: token, zhenqi (a float's text). Reads msg only.
    [Api("/api.php/Wes/zhenqiToWes.html")]
    Reply ZhenqiToWes(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var num = ParseNum(q["zhenqi"]);
        if (num <= 0) return Status(0, "兑换数量有误");
        if (num > u.Zhenqi) return Status(0, "真气不足");
        u.Zhenqi -= num;
        u.Wes += num * State.ZhenqiWesRate;
        u.ZhenqiToWesRecords.Insert(0, new ExchangeRecord { Num = num, CreateTime = Now() });
        return Status(1, "兑换成功，获得 " + Num(num * State.ZhenqiWesRate) + " WES");
    }

    // ZhenqiChangeListWWW.cs:52-84: token, page. Reads status, result.zhenqi_record[].{zhenqi, create_time}.
    [Api("/api.php/wes/get_zhenqi_recode.html")]
    Reply GetZhenqiRecode(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        return Status(1, "", new JsonObject { ["zhenqi_record"] = RecordPage(u.ZhenqiToWesRecords, q["page"], "zhenqi") });
    }

    static JsonArray RecordPage(List<ExchangeRecord> records, string page, string field)
    {
        var list = new JsonArray();
        var p = Math.Max(ParseInt(page) ?? 1, 1);
        foreach (var r in records.Skip((p - 1) * ExchangePageSize).Take(ExchangePageSize))
            list.Add(new JsonObject { [field] = Num(r.Num), ["create_time"] = r.CreateTime });
        return list;
    }

    // The partner wallet's account check (ChangeXFWWW, ChangeZhenqiWWW, ReInWWW, ReInNeiliWWW,
    // IntoXFWWWW): mobile. Reads code ("1" = the wallet has this account) and, on "1", msg.
    [Api("/api.php/base/checkUsersIsset.html")]
    Reply CheckUsersIsset(ApiRequest q)
    {
        var u = State.UserByMobile(q["mobile"]);
        if (u == null || !u.XfwAccount) return Code(0, "钱包账户不存在，请设置支付密码");
        return Code(1, "账户同步成功");
    }

    // After an account check that passed: token. Reply not read.
    [Api("/api.php/index/setIs_sync.html")]
    Reply SetIsSync(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        u.IsSync = 1;
        return Status(1, "");
    }

    // token, password. Reads code ("1" = set) and msg. Opens the partner wallet account with it.
    [Api("/api.php/index/setPassword.html")]
    Reply SetPassword(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        if ((q["password"] ?? "").Length < 6) return Code(0, "密码至少六位");
        u.PayPassword = q["password"];
        u.XfwAccount = true;
        u.IsSync = 1;
        return Code(1, "支付密码设置成功");
    }

    // ChangeXFWWW.cs:139-151, ChangeZhenqiWWW.cs:135-144: token, type (neili/zhenqi), num, wallet.
    // Reads status and msg.
    [Api("/api.php/index/get_neili_zhenqi_k.html")]
    Reply GetNeiliZhenqiK(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        if (string.IsNullOrWhiteSpace(q["wallet"])) return Status(0, "请输入钱包地址");
        var error = ToXfw(u, q["type"], q["num"], q["wallet"].Trim());
        return error == null ? Status(1, "兑换成功") : Status(0, error);
    }

    // ReInWWW.cs:103-108, ReInNeiliWWW.cs:125-130: type (zhenqi/neili), money, mobile (no token).
    // Reads "stauts" (so spelt) and msg.
    [Api("/api.php/tianxiaapi/recast.html")]
    Reply Recast(ApiRequest q)
    {
        var u = State.UserByMobile(q["mobile"]);
        var error = u == null ? "用户不存在" : ToXfw(u, q["type"], q["money"], "");
        return new JsonObject { ["stauts"] = error == null ? 1 : 0, ["msg"] = error ?? "转入成功" };
    }

    // Moves neili or zhenqi of a synced player to the partner wallet; the error text, or null.
    string ToXfw(User u, string type, string amount, string wallet)
    {
        if (!u.XfwAccount || u.IsSync == 0) return "请先同步钱包账户";
        var num = ParseNum(amount);
        if (num <= 0) return "兑换数量有误";
        if (type == "neili")
        {
            if (num > u.GameNeili) return "内力不足";
            u.GameNeili -= num;
        }
        else if (type == "zhenqi")
        {
            if (num > u.Zhenqi) return "真气不足";
            u.Zhenqi -= num;
        }
        else return "兑换类型有误";
        u.XfwRecords.Add(new XfwRecord { Type = type, Num = num, Wallet = wallet, CreateTime = Now() });
        return null;
    }

    // DuihuanWWW.cs:94-99: token, code (the promotion account), pay_password (its password), rebind
    // (not needed here). Reads status, and msg on failure.
    [Api("/api/prom/bind_users.html")]
    Reply BindUsers(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var a = State.PromAccounts.FirstOrDefault(x => x.Code == q["code"]);
        if (a == null || a.Password != q["pay_password"]) return Status(0, "推广账号或密码错误");
        u.PromUserCode = a.Code;
        u.PromPassword = a.Password;
        return Status(1, "绑定成功");
    }

    // DuihuanWWW.cs:128-158: token. Reads status, result.prom_user_code and result.balance (an
    // integer's text); a failure (the bound password no longer matches) still carries prom_user_code.
    [Api("/api/prom/get_balace.html")]
    Reply GetBalace(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var a = State.PromAccounts.FirstOrDefault(x => x.Code == u.PromUserCode);
        if (a == null || a.Password != u.PromPassword)
            return Status(0, "密码错误", new JsonObject { ["prom_user_code"] = u.PromUserCode ?? "" });
        return Status(1, "", new JsonObject { ["prom_user_code"] = a.Code, ["balance"] = a.Balance.ToString() });
    }

    // DuihuanWWW.cs:166-171: token, balance (the vouchers to exchange). Reads status, and msg on
    // failure. Each voucher becomes one neili.
    [Api("/api/prom/duihuan.html")]
    Reply Duihuan(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var a = State.PromAccounts.FirstOrDefault(x => x.Code == u.PromUserCode);
        if (a == null || a.Password != u.PromPassword) return Status(0, "请先绑定推广账号");
        var n = ParseInt(q["balance"]) ?? 0;
        if (n <= 0) return Status(0, "兑换数量有误");
        if (n > a.Balance) return Status(0, "内力券不足");
        a.Balance -= n;
        u.GameNeili += n;
        return Status(1, "兑换成功");
    }

    // PayPanel.cs:85-103 opens this page of the billing service in the phone's web view:
    // /index.php/Mobile/Goods/goodsInfo/app/u3d/platform/6/id/<package>/token/<token>/user_id/<id>.
    // The page opens an order for the package, unpaid; only SetRechargePaid (a test's own call) pays it.
    [Api("/index.php/Mobile/Goods/goodsInfo/")]
    Reply GoodsInfo(ApiRequest q)
    {
        var seg = q.Path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        string Seg(string key) { var i = Array.IndexOf(seg, key); return i >= 0 && i + 1 < seg.Length ? seg[i + 1] : null; }
        var u = State.UserByToken(Seg("token"));
        var p = State.RechargePackages.FirstOrDefault(x => x.Id.ToString() == Seg("id"));
        string html;
        if (u == null || p == null) html = "<p>链接已失效</p>";
        else
        {
            var o = State.RechargeOrders.FirstOrDefault(x => x.UserId == u.Id && x.PackageId == p.Id && !x.Paid);
            if (o == null) State.RechargeOrders.Add(o = new RechargeOrder { No = "R" + (1000 + NextId(State.RechargeOrders.Select(x => int.Parse(x.No[1..], System.Globalization.CultureInfo.InvariantCulture) - 1000))), UserId = u.Id, PackageId = p.Id });
            html = "<h1>" + WebUtility.HtmlEncode(p.Name) + "</h1><p>¥" + Num(p.Price) + "，" + Num(p.GameNeili) + " 内力</p><p>订单 " + o.No + "：未支付</p>";
        }
        return Reply.File(Encoding.UTF8.GetBytes(html), "text/html; charset=utf-8");
    }

    /// <summary>The billing service's payment of an order, which no request can make: only a test calls it.
    /// Credits the package's neili once.</summary>
    public void SetRechargePaid(string orderNo)
    {
        lock (State)
        {
            var o = State.RechargeOrders.First(x => x.No == orderNo);
            if (o.Paid) return;
            o.Paid = true;
            State.UserById(o.UserId).GameNeili += State.RechargePackages.First(x => x.Id == o.PackageId).GameNeili;
        }
    }
}

public sealed partial class GameState
{
    /// <summary>WES given for one neili (neiliToWes) and for one zhenqi (zhenqiToWes).</summary>
    public decimal NeiliWesRate { get; set; } = 0.01m;
    public decimal ZhenqiWesRate { get; set; } = 0.1m;

    /// <summary>Promotion accounts whose vouchers (内力券) a player may bind and exchange.</summary>
    public List<PromAccount> PromAccounts { get; set; } = new();

    /// <summary>The recharge packages the billing page sells (PayPanel's ids 262 and 263).</summary>
    public List<RechargePackage> RechargePackages { get; set; } = new();

    /// <summary>Orders the billing page opened; unpaid unless a test pays them.</summary>
    public List<RechargeOrder> RechargeOrders { get; set; } = new();
}

public sealed partial class User
{
    /// <summary>Neili exchanged to WES, newest first (get_game_neili_recode).</summary>
    public List<ExchangeRecord> NeiliToWesRecords { get; set; } = new();

    /// <summary>Zhenqi exchanged to WES, newest first (get_zhenqi_recode).</summary>
    public List<ExchangeRecord> ZhenqiToWesRecords { get; set; } = new();

    /// <summary>Whether the partner wallet (携丰委) has an account for this player's mobile.</summary>
    public bool XfwAccount { get; set; }

    /// <summary>Neili and zhenqi moved to the partner wallet.</summary>
    public List<XfwRecord> XfwRecords { get; set; } = new();

    /// <summary>The promotion account's password given at binding (bind_users).</summary>
    public string PromPassword { get; set; }
}

public sealed class ExchangeRecord
{
    public decimal Num { get; set; }
    /// <summary>Unix seconds.</summary>
    public long CreateTime { get; set; }
}

public sealed class XfwRecord
{
    public string Type { get; set; }
    public decimal Num { get; set; }
    public string Wallet { get; set; }
    public long CreateTime { get; set; }
}

public sealed class PromAccount
{
    public string Code { get; set; }
    public string Password { get; set; }
    public int Balance { get; set; }
}

public sealed class RechargePackage
{
    public int Id { get; set; }
    public string Name { get; set; }
    public decimal Price { get; set; }
    public decimal GameNeili { get; set; }
}

public sealed class RechargeOrder
{
    public string No { get; set; }
    public int UserId { get; set; }
    public int PackageId { get; set; }
    public bool Paid { get; set; }
}
