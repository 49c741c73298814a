// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Profile jobs: change the nickname (ChangeNameWWW), real-name check (RealNameWWW), the level table
// (LevelWWW), the neili income record (MakiNumWWW), the daily neili list (NeiliListWWW, and
// MyMenpaiWWW's sum), invite friends (InviteFriendWWW), share (ShareWWW), news (NewsWWW), and the
// pictures these screens load (level icons, invite QR, news covers).
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    const int InvitePageSize = 2;
    const int NewsPageSize = 10;

    // ChangeNameWWW.cs:30-35: token, nickname. Reads status ("1" = renamed) and msg (a toast).
    [Api("/api.php/index/editNickname.html")]
    Reply EditNickname(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var name = (q["nickname"] ?? "").Trim();
        if (name.Length == 0) return Status(0, "昵称不能为空");
        u.Nickname = name;
        return Status(1, "修改成功");
    }

    // RealNameWWW.cs:40-43: token, realname, id_card. Reads status ("1" = verified). The check itself
    // is an outside service: here every filled-in pair passes, once.
    [Api("/api.php/index/realname.html")]
    Reply RealName(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        if (u.IdCard != "0") return Status(0, "已实名认证");
        if (string.IsNullOrWhiteSpace(q["realname"]) || string.IsNullOrWhiteSpace(q["id_card"]))
            return Status(0, "请填写姓名和身份证号");
        u.RealName = q["realname"].Trim();
        u.IdCard = q["id_card"].Trim();
        return Status(1, "认证成功");
    }

    // LevelWWW.cs:31-62: token. No status check; result[].{pic, grade, grade_name, day, need_zhenqi}.
    [Api("/api.php/index/give_grade_info.html")]
    Reply GiveGradeInfo(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var g in State.Grades)
            list.Add(new JsonObject
            {
                ["pic"] = q.Origin + "/uploads/picture.png?grade=" + g.Grade,
                ["grade"] = g.Grade.ToString(),
                ["grade_name"] = g.GradeName,
                ["day"] = g.Day.ToString(),
                ["need_zhenqi"] = Num(g.NeedZhenqi),
            });
        return Status(1, "", list);
    }

    // MakiNumWWW.cs:20-53: token. No status check; result.game_neili and
    // result.game_neili_record[].{get_time, game_neili}.
    [Api("/api.php/index/get_qb_recode.html")]
    Reply GetQbRecode(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var r in u.NeiliRecords)
            list.Add(new JsonObject { ["get_time"] = r.GetTime, ["game_neili"] = Num(r.GameNeili) });
        return Status(1, "", new JsonObject { ["game_neili"] = Num(u.GameNeili), ["game_neili_record"] = list });
    }

    // NeiliListWWW.cs:26-52 (and MyMenpaiWWW's sum): token. Reads code ("1" = ok) and
    // data[].{nickname, release_num, create_time (Unix seconds)}.
    [Api("/api.php/wes/get_daliy_game_neili_record.html")]
    Reply GetDaliyGameNeiliRecord(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        var list = new JsonArray();
        foreach (var r in u.DailyNeili)
            list.Add(new JsonObject { ["nickname"] = r.Nickname, ["release_num"] = Num(r.ReleaseNum), ["create_time"] = r.CreateTime.ToString() });
        return Code(1, "", list);
    }

    // InviteFriendWWW.cs:44-87: token, page. Reads status, result.{invite_url, qrcode (a picture URL),
    // count_invite, invite_list[].{mobile, create_time}}; InvitePageSize invitees a page.
    [Api("/api.php/index/get_invite.html")]
    Reply GetInvite(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var page = Math.Max(1, ParseInt(q["page"]) ?? 1);
        var list = new JsonArray();
        foreach (var i in u.Invites.Skip((page - 1) * InvitePageSize).Take(InvitePageSize))
            list.Add(new JsonObject { ["mobile"] = i.Mobile, ["create_time"] = i.CreateTime });
        var link = InviteLink(q, u);
        return Status(1, "", new JsonObject
        {
            ["invite_url"] = link,
            ["qrcode"] = q.Origin + "/wes/qrcode.png?text=" + Uri.EscapeDataString(link),
            ["count_invite"] = u.Invites.Count,
            ["invite_list"] = list,
        });
    }

    // ShareWWW.cs:30-48: token. Reads status, result.share_info.{title, content, shareUrl, img}.
    [Api("/api.php/index/get_share_info.html")]
    Reply GetShareInfo(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        return Status(1, "", new JsonObject
        {
            ["share_info"] = new JsonObject
            {
                ["title"] = State.ShareInfo.Title,
                ["content"] = State.ShareInfo.Content,
                ["shareUrl"] = InviteLink(q, u),
                ["img"] = q.Origin + "/uploads/picture.png?share=1",
            },
        });
    }

    // NewsWWW.cs:37-64: page (no token). Reads status, result[].{id, createtime (Unix seconds),
    // cover_path (appended to the host), title}; NewsPageSize a page.
    [Api("/api.php/base/get_news.html")]
    Reply GetNews(ApiRequest q)
    {
        var page = Math.Max(1, ParseInt(q["page"]) ?? 1);
        var list = new JsonArray();
        foreach (var n in State.News.Skip((page - 1) * NewsPageSize).Take(NewsPageSize))
            list.Add(new JsonObject
            {
                ["id"] = n.Id.ToString(),
                ["createtime"] = n.CreateTime.ToString(),
                ["cover_path"] = "/uploads/picture.png?news=" + n.Id,
                ["title"] = n.Title,
            });
        if (list.Count == 0) return Status(0, "没有更多了");
        return Status(1, "", list);
    }

    static string InviteLink(ApiRequest q, User u) => q.Origin + "/wap.php/invite/reg/code/" + u.Id;

    // The pictures (level icons, news and lot covers): a blank PNG; the client only shows it.
    [Api("/uploads/picture.png")]
    Reply Picture(ApiRequest q) => Reply.File(GreyPng(64, 64, (x, y) => 255), "image/png");
}

public sealed partial class GameState
{
    /// <summary>give_grade_info rows (the level table), in order.</summary>
    public List<GradeRow> Grades { get; set; } = new();

    /// <summary>get_news articles, newest first.</summary>
    public List<NewsItem> News { get; set; } = new();

    /// <summary>get_share_info's title and text.</summary>
    public ShareText ShareInfo { get; set; } = new();
}

public sealed partial class User
{
    /// <summary>The name given at the real-name check (realname); "" until then.</summary>
    public string RealName { get; set; } = "";

    /// <summary>Neili income record (get_qb_recode).</summary>
    public List<NeiliRecord> NeiliRecords { get; set; } = new();

    /// <summary>Daily neili from disciples (get_daliy_game_neili_record).</summary>
    public List<DailyNeiliRecord> DailyNeili { get; set; } = new();

    /// <summary>Players this one invited (get_invite).</summary>
    public List<Invitee> Invites { get; set; } = new();
}

public sealed class GradeRow
{
    public int Grade { get; set; }
    public string GradeName { get; set; }
    public int Day { get; set; }
    public decimal NeedZhenqi { get; set; }
}

public sealed class NewsItem
{
    public int Id { get; set; }
    public long CreateTime { get; set; }
    public string Title { get; set; }
}

public sealed class ShareText
{
    public string Title { get; set; } = "";
    public string Content { get; set; } = "";
}

public sealed class NeiliRecord
{
    public string GetTime { get; set; }
    public decimal GameNeili { get; set; }
}

public sealed class DailyNeiliRecord
{
    public string Nickname { get; set; }
    public decimal ReleaseNum { get; set; }
    public long CreateTime { get; set; }
}

public sealed class Invitee
{
    public string Mobile { get; set; }
    public string CreateTime { get; set; }
}
