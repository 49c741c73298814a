// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Home screen (HomeWWW): coin prices, announcement, ranking, neili waiting to be collected, and
// collecting it (one bubble or all), which moves it to the player's game_neili.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

public sealed partial class ApiServer
{
    // HomeWWW.cs:114 (GET, no fields). Reads status, result[].{price, current_price, rate} (null ok).
    [Api("/api.php/base/getAllCoinPrice.html")]
    Reply GetAllCoinPrice(ApiRequest q)
    {
        var list = new JsonArray();
        foreach (var c in State.CoinPrices)
            list.Add(new JsonObject { ["price"] = c.Price, ["current_price"] = c.CurrentPrice, ["rate"] = c.Rate });
        return Status(1, "", list);
    }

    // HomeWWW.cs:148-150: token. Reads status, result.{id, is_link, description (null ok)}.
    [Api("/api.php/wes/get_ads.html")]
    Reply GetAds(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var a = State.Announcement;
        // A notice the player has read (has_read_ad) is not shown again.
        if (a == null || u.ReadAds.Contains(a.Id)) return Status(0, "暂无公告");
        return Status(1, "", new JsonObject { ["id"] = a.Id, ["is_link"] = a.IsLink, ["description"] = a.Description });
    }

    // HomeWWW.cs:181-184: token, id. Reply not read. Recorded in the player's read_ads.
    [Api("/api.php/wes/has_read_ad.html")]
    Reply HasReadAd(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        if (ParseInt(q["id"]) is int id && !u.ReadAds.Contains(id)) u.ReadAds.Add(id);
        return Status(1, "");
    }

    // HomeWWW.cs GetRankingData (run by GetInfo): id, token.
    // Reads status, result.top10[].{nickname, zhenqi, game_neili}. The players held with a character,
    // by zhenqi (the first value the client shows), then game_neili, as they stand now.
    [Api("/api.php/index/getIndexData.html")]
    Reply GetIndexData(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var top = new JsonArray();
        foreach (var r in State.Users.Where(u => u.Nickname != "").OrderByDescending(u => u.Zhenqi).ThenByDescending(u => u.GameNeili).Take(10))
            top.Add(new JsonObject { ["nickname"] = r.Nickname, ["zhenqi"] = Num(r.Zhenqi), ["game_neili"] = Num(r.GameNeili) });
        return Status(1, "", new JsonObject { ["top10"] = top });
    }

    // HomeWWW.cs:344-346: token. Reads status, result.game_neili_list[].{id, game_neili},
    // result.game_neili_count (int.Parse).
    [Api("/api.php/index/get_unget_neili.html")]
    Reply GetUngetNeili(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var b in u.UngetNeili)
            list.Add(new JsonObject { ["id"] = b.Id, ["game_neili"] = Num(b.GameNeili) });
        return Status(1, "", new JsonObject { ["game_neili_list"] = list, ["game_neili_count"] = u.UngetNeili.Count });
    }

    // HomeWWW.cs:316-320: token, id. Reads status; on "1" the client refreshes with get_user_info.
    [Api("/api.php/index/get_unget_neili_by_one.html")]
    Reply GetUngetNeiliByOne(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var b = ParseInt(q["id"]) is int id ? u.UngetNeili.FirstOrDefault(x => x.Id == id) : null;
        if (b == null) return Status(0, "内力不存在或已收取");
        Collect(u, b);
        return Status(1, "收取成功", new JsonObject { ["game_neili"] = Num(u.GameNeili) });
    }

    // HomeWWW.cs:378-383: token, ids (the caller's string; any non-digits separate the ids).
    // Reply not read; the client refreshes with get_user_info and get_unget_neili.
    [Api("/api.php/index/get_game_neili_by_ids.html")]
    Reply GetGameNeiliByIds(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var ids = Regex.Matches(q["ids"] ?? "", @"\d+").Select(m => int.Parse(m.Value)).ToHashSet();
        var picked = u.UngetNeili.Where(b => ids.Contains(b.Id)).ToList();
        if (picked.Count == 0) return Status(0, "没有可收取的内力");
        foreach (var b in picked) Collect(u, b);
        return Status(1, "收取成功", new JsonObject { ["game_neili"] = Num(u.GameNeili) });
    }

    static void Collect(User u, NeiliBubble b)
    {
        u.UngetNeili.Remove(b);
        u.GameNeili += b.GameNeili;
    }
}
