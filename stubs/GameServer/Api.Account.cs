// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Account jobs: log in (LoginWWW), SMS code and password reset (FindPassWWW, LoginWWW), create the
// character (CreateCharacterWWW), log out and the profile data (IntroduceWWW), get_user_info for
// every screen that reads it.
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    // LoginWWW.cs:100-105: username (the phone), password, uuid.
    // Reads status; on "1" result.token, result.id (int.Parse), result.sex ("0" = no character yet);
    // else msg (shown by LoginPanel).
    [Api("/api.php/base/login.html")]
    Reply Login(ApiRequest q)
    {
        var u = State.UserByMobile(q["username"]);
        if (u == null || u.Password != q["password"])
            return Status(0, "账号或密码错误");
        u.Token = "tk" + u.Id + "-" + Guid.NewGuid().ToString("N")[..12];
        return Status(1, "登录成功", new JsonObject
        {
            ["token"] = u.Token,
            ["id"] = u.Id,
            ["sex"] = u.Sex,
        });
    }

    // FindPassWWW.cs:35-37 and LoginWWW.cs:156-158: mobile. Body not read by the client.
    // The code is "sent" by printing it; it is kept in State.SmsCodes[mobile].
    [Api("/api.php/base/sendsmscode.html")]
    Reply SendSmsCode(ApiRequest q)
    {
        var mobile = q["mobile"];
        if (State.UserByMobile(mobile) == null)
        {
            Log?.Invoke("[sms] " + mobile + " is not registered: no code sent");
            return Status(0, "该手机号未注册");
        }
        var code = Random.Shared.Next(100000, 1000000).ToString();
        State.SmsCodes[mobile] = code;
        Log?.Invoke("[sms] to " + mobile + ": 验证码 " + code);
        return Status(1, "发送成功");
    }

    // FindPassWWW.cs:48-54: mobile, mobile_code, password, re_password, username (node name, not checked).
    // Reads code ("0" = failure, stay; else pop the panel) and msg (shown either way).
    [Api("/api.php/base/modifyPassword.html")]
    Reply ModifyPassword(ApiRequest q)
    {
        var mobile = q["mobile"];
        var u = State.UserByMobile(mobile);
        if (u == null) return Code(0, "该手机号未注册");
        if (string.IsNullOrEmpty(q["mobile_code"]) || !State.SmsCodes.TryGetValue(mobile, out var sent) || sent != q["mobile_code"])
            return Code(0, "验证码错误");
        if (string.IsNullOrEmpty(q["password"])) return Code(0, "密码不能为空!");
        if (q["password"] != q["re_password"]) return Code(0, "两次密码不一致!");
        u.Password = q["password"];
        State.SmsCodes.Remove(mobile);
        return Code(1, "密码修改成功");
    }

    // CreateCharacterWWW.cs:125-129 (APIManager.Save_User_Info_api = UrlPath.SetPlayerGender):
    // nickname, sex ("man"/"women"), token. Reads status; on "1" result.sex; msg always.
    [Api("/api.php/index/save_user_info.html")]
    Reply SaveUserInfo(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var nickname = q["nickname"];
        var sex = q["sex"];
        if (string.IsNullOrWhiteSpace(nickname)) return Status(0, "昵称不能为空");
        if (sex != "man" && sex != "women") return Status(0, "请选择性别");
        u.Nickname = nickname;
        u.Sex = sex;
        return Status(1, "创建角色成功", new JsonObject { ["sex"] = u.Sex });
    }

    // IntroduceWWW.cs:281-283: token. Reply not read; the client forgets its login either way.
    [Api("/api.php/base/logout.html")]
    Reply Logout(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        u.Token = null;
        return Status(1, "退出成功");
    }

    // IntroduceWWW.cs:267-270: token, type=wes. Reply not read by the client.
    [Api("/api.php/wes/getTokenBalance.html")]
    Reply GetTokenBalance(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        return Status(1, "", new JsonObject { ["balance"] = Num(q["type"] == "mwes" ? u.Mwes : u.Wes) });
    }

    // token. One reply for every reader, so it carries the status both at the top (HomeWWW, IntroduceWWW,
    // LianGFWWW, MyPropertyWWW, MyMenpaiWWW, NeiliAuctionWWW, AuctionWWW, ChangeMenpaiWWW, RankWWW,
    // DuihuanWWW) and in result (NeiliBrokerOutWWW, WESWWW).
    // Amounts are strings (the client parses them or shows them), id / is_sync / menpai_id ints.
    [Api("/api.php/index/get_user_info.html")]
    Reply GetUserInfo(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null)
        {
            var fail = NotLoggedIn();
            fail["result"] = new JsonObject { ["status"] = 0 };
            return fail;
        }
        return Status(1, "", UserInfoJson(u));
    }

    /// <summary>get_user_info's result object for a player.</summary>
    public static JsonObject UserInfoJson(User u) => new()
    {
        ["status"] = 1,
        ["id"] = u.Id,
        ["username"] = u.Username,
        ["mobile"] = u.Mobile,
        ["nickname"] = u.Nickname,
        ["sex"] = u.Sex,
        ["level"] = u.Level.ToString(),
        ["level_name"] = u.LevelName,
        ["menpai_id"] = u.MenpaiId,
        ["menpai"] = u.Menpai,
        ["is_sync"] = u.IsSync,
        ["successBidCount"] = u.SuccessBidCount,
        ["id_card"] = u.IdCard,
        ["prom_user_code"] = u.PromUserCode,
        ["zhenqi"] = Num(u.Zhenqi),
        ["game_neili"] = Num(u.GameNeili),
        ["game_qb"] = Num(u.GameQb),
        ["suozhenqi"] = Num(u.Suozhenqi),
        ["suo_game_neili"] = Num(u.SuoGameNeili),
        ["jiangzhenqi"] = Num(u.Jiangzhenqi),
        ["daliy_neili"] = Num(u.DaliyNeili),
        ["xiaofei_game_neili"] = Num(u.XiaofeiGameNeili),
        ["youxi_game_neili"] = Num(u.YouxiGameNeili),
        ["wes"] = Num(u.Wes),
        ["mwes"] = Num(u.Mwes),
        ["shaoshang_fee"] = Num(u.ShaoshangFee),
        ["shaoshang_wes"] = Num(u.ShaoshangWes),
    };
}
