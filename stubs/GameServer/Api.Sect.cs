// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Sect jobs: choose a sect and its starter books (ChangeMenpaiWWW), my sect with its members, the
// disciples and the sects' contribution ranking (MyMenpaiWWW), the personal ranking in the sect
// (RankWWW), the monthly earnings (ShouyiInfoWWW). Sects are ranked by their total_profit.
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    // ChangeMenpaiWWW.cs:44-48: menpai_id, token. The reply body is not read.
    [Api("/api.php/Wes/select_menpai.html")]
    Reply SelectMenpai(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var m = ParseInt(q["menpai_id"]) is int id ? State.Menpais.FirstOrDefault(s => s.Id == id) : null;
        if (m == null) return Status(0, "门派不存在");
        u.MenpaiId = m.Id;
        u.Menpai = m.Name;
        return Status(1, "加入" + m.Name + "成功");
    }

    // ChangeMenpaiWWW.cs:102-127: token, menpai (the sect's name as the panel writes it), unique_id.
    // Reads status, result.goods_list ("0" = none, else {goods_id}), result.site_url.
    [Api("/index.php/api/Tianxiadao/get_game_menpai_init_goods.html")]
    Reply GetGameMenpaiInitGoods(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        JsonNode goods = State.MenpaiInitGoods.TryGetValue(q["menpai"] ?? "", out var id)
            ? new JsonObject { ["goods_id"] = id.ToString() } : "0";
        return Status(1, "", new JsonObject { ["goods_list"] = goods, ["site_url"] = State.ShopSiteUrl });
    }

    // MyMenpaiWWW.cs:153-199: token, menpai (name). Reads status, result.{index, menpaiInfo.total_profit,
    // own_menpai_profit, profit_gap, menpai_place_list[].{nickname, level_name, mpname, zhenqi, invite_num},
    // userInfo.menpai_id}.
    [Api("/api.php/index/get_menpai_info.html")]
    Reply GetMenpaiInfo(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var ranked = State.Menpais.OrderByDescending(s => s.TotalProfit).ToList();
        var i = ranked.FindIndex(s => s.Name == q["menpai"]);
        if (i < 0) return Status(0, "门派不存在");
        var m = ranked[i];
        var list = new JsonArray();
        foreach (var p in MembersOf(m))
            list.Add(new JsonObject { ["nickname"] = p.Nickname, ["level_name"] = p.LevelName, ["mpname"] = p.Mpname, ["zhenqi"] = Num(p.Zhenqi), ["invite_num"] = p.InviteNum });
        return Status(1, "", new JsonObject
        {
            ["index"] = i + 1,
            ["menpaiInfo"] = new JsonObject { ["name"] = m.Name, ["total_profit"] = Num(m.TotalProfit) },
            ["own_menpai_profit"] = Num(u.MenpaiId == m.Id ? u.MenpaiProfit : 0),
            ["profit_gap"] = Num(i == 0 ? 0 : ranked[i - 1].TotalProfit - m.TotalProfit),
            ["menpai_place_list"] = list,
            ["userInfo"] = new JsonObject { ["menpai_id"] = u.MenpaiId },
        });
    }

    // MyMenpaiWWW.cs:85-112: token. Reads status, result[].{name, total_profit}, first five shown.
    [Api("/api.php/index/get_all_menpai.html")]
    Reply GetAllMenpai(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var m in State.Menpais.OrderByDescending(s => s.TotalProfit))
            list.Add(new JsonObject { ["id"] = m.Id, ["name"] = m.Name, ["total_profit"] = Num(m.TotalProfit) });
        return Status(1, "", list);
    }

    // MyMenpaiWWW.cs:208-238: token. Reads status, result[].{nickname, suozhenqi, suo_game_neili}.
    [Api("/api.php/index/get_invite_user_info.html")]
    Reply GetInviteUserInfo(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var d in u.Disciples)
            list.Add(new JsonObject { ["nickname"] = d.Nickname, ["suozhenqi"] = Num(d.Suozhenqi), ["suo_game_neili"] = Num(d.SuoGameNeili) });
        return Status(1, "", list);
    }

    // RankWWW.cs:25-52: token, menpai_id. Reads status, result[].{nickname, level_name, zhenqi, profit},
    // best first.
    [Api("/api.php/index/menpai_user_profit_list.html")]
    Reply MenpaiUserProfitList(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var m = ParseInt(q["menpai_id"]) is int id ? State.Menpais.FirstOrDefault(s => s.Id == id) : null;
        if (m == null) return Status(0, "您还没有加入门派");
        var list = new JsonArray();
        foreach (var p in MembersOf(m).OrderByDescending(p => p.Profit))
            list.Add(new JsonObject { ["nickname"] = p.Nickname, ["level_name"] = p.LevelName, ["zhenqi"] = Num(p.Zhenqi), ["profit"] = Num(p.Profit) });
        return Status(1, "", list);
    }

    // ShouyiInfoWWW.cs:19-44: token. Reads status, result[].{date, profit, zhenqi}.
    [Api("/api.php/index/user_month_profit.html")]
    Reply UserMonthProfit(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var p in u.MonthProfits)
            list.Add(new JsonObject { ["date"] = p.Date, ["profit"] = Num(p.Profit), ["zhenqi"] = Num(p.Zhenqi) });
        return Status(1, "", list);
    }

    /// <summary>The sect's members: its seeded members and the players who joined it.</summary>
    IEnumerable<SectMember> MembersOf(Sect m) => m.Members.Concat(State.Users.Where(u => u.MenpaiId == m.Id).Select(u => new SectMember
    {
        Nickname = u.Nickname, Mpname = u.Mpname, Zhenqi = u.Zhenqi, InviteNum = u.Disciples.Count,
        LevelName = u.LevelName, Profit = u.MenpaiProfit,
    }));
}

public sealed partial class GameState
{
    /// <summary>The sects (ids as the client's enum menpai).</summary>
    public List<Sect> Menpais { get; set; } = new();

    /// <summary>The starter-book goods id of each sect, by the name the sect screen sends.</summary>
    public Dictionary<string, int> MenpaiInitGoods { get; set; } = new();

    /// <summary>The web shop's address (get_game_menpai_init_goods's site_url).</summary>
    public string ShopSiteUrl { get; set; } = "";
}

public sealed partial class User
{
    /// <summary>The title in the sect (mpname).</summary>
    public string Mpname { get; set; } = "弟子";

    /// <summary>This month's contribution to the sect (own_menpai_profit, profit).</summary>
    public decimal MenpaiProfit { get; set; }

    /// <summary>The disciples (get_invite_user_info).</summary>
    public List<Disciple> Disciples { get; set; } = new();

    /// <summary>Monthly earnings (user_month_profit).</summary>
    public List<MonthProfit> MonthProfits { get; set; } = new();
}

public sealed class Sect
{
    public int Id { get; set; }
    public string Name { get; set; }
    public decimal TotalProfit { get; set; }
    /// <summary>Members who are not players of this server.</summary>
    public List<SectMember> Members { get; set; } = new();
}

public sealed class SectMember
{
    public string Nickname { get; set; }
    public string Mpname { get; set; }
    public string LevelName { get; set; }
    public decimal Zhenqi { get; set; }
    public int InviteNum { get; set; }
    public decimal Profit { get; set; }
}

public sealed class Disciple
{
    public string Nickname { get; set; }
    public decimal Suozhenqi { get; set; }
    public decimal SuoGameNeili { get; set; }
}

public sealed class MonthProfit
{
    public string Date { get; set; }
    public decimal Profit { get; set; }
    public decimal Zhenqi { get; set; }
}
