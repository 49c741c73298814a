// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// The wallet: WES / MWES transfer records, the deposit address and its QR picture, the saved
// withdrawal addresses and the WES withdrawal (held for review, the balance lowered at once).
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;
using ZXing;
using ZXing.QrCode;

public sealed partial class ApiServer
{
    public const string WithdrawOk = "提交成功，待人工审核";

    // WESWWW.cs:67-72, MWESWWW.cs:30-35: token, token_type (wes / mwes). Reads code, data[].{amout,
    // create_time, id, touser, fromuser (null ok), type, toAddress, status, touser_nickname,
    // fromuser_nickname, shenhe}. Newest first.
    [Api("/api.php/wes/get_transfer_record.html")]
    Reply GetTransferRecord(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        var data = new JsonArray();
        foreach (var t in Enumerable.Reverse(u.Transfers).Where(t => t.TokenType == (q["token_type"] ?? "wes")))
            data.Add(new JsonObject
            {
                ["id"] = t.Id, ["amout"] = Num(t.Amout), ["create_time"] = t.CreateTime, ["type"] = t.Type,
                ["status"] = t.Status, ["shenhe"] = t.Shenhe, ["toAddress"] = t.ToAddress,
                ["touser"] = t.Touser, ["fromuser"] = t.Fromuser,
                ["touser_nickname"] = t.TouserNickname, ["fromuser_nickname"] = t.FromuserNickname,
            });
        return Code(1, "", data);
    }

    // InWESWWW.cs / InMWESWWW.cs: token. Reads code, data.{qrcode (a picture URL), address}.
    [Api("/api.php/Wes/get_address_qrcode.html")]
    Reply GetAddressQrcode(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        return Code(1, "", new JsonObject
        {
            ["address"] = u.WesAddress,
            ["qrcode"] = q.Origin + "/wes/qrcode.png?text=" + Uri.EscapeDataString(u.WesAddress),
        });
    }

    // The deposit QR picture (GET): a PNG of the QR code of "text".
    [Api("/wes/qrcode.png")]
    Reply QrcodePng(ApiRequest q) => Reply.File(QrPng(q["text"] ?? ""), "image/png");

    // OutWESWWW.cs:62-66: token. Reads code, data[].{name, address, id}.
    [Api("/api.php/wes/get_token_address.html")]
    Reply GetTokenAddress(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        var data = new JsonArray();
        foreach (var a in u.TokenAddresses)
            data.Add(new JsonObject { ["id"] = a.Id, ["name"] = a.Name, ["address"] = a.Address });
        return Code(1, "", data);
    }

    // AddAddressWWW.cs: token, address, name. Reply not read.
    [Api("/api.php/wes/add_token_address.html")]
    Reply AddTokenAddress(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        if (string.IsNullOrEmpty(q["name"]) || string.IsNullOrEmpty(q["address"])) return Code(0, "昵称或节点地址不能为空！");
        int id = NextId(State.Users.SelectMany(x => x.TokenAddresses).Select(a => a.Id));
        u.TokenAddresses.Add(new TokenAddress { Id = id, Name = q["name"], Address = q["address"] });
        return Code(1, "添加成功");
    }

    // OutWESWWW.cs:42-47: token, id. Reads msg.
    [Api("/api.php/wes/del_token_address.html")]
    Reply DelTokenAddress(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        int n = u.TokenAddresses.RemoveAll(a => a.Id.ToString() == q["id"]);
        return n > 0 ? Code(1, "删除成功") : Code(0, "地址不存在");
    }

    // OutWESWWW.cs:93-101: token, pay_password, amout, toAddress. Reads msg; the client closes the
    // screen only on WithdrawOk.
    [Api("/api.php/wes/wesToImtoken.html")]
    Reply WesToImtoken(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        decimal amout = ParseNum(q["amout"]);
        if (amout <= 0) return Code(0, "请输入正确的转出数量");
        if (string.IsNullOrEmpty(q["toAddress"])) return Code(0, "请输入转出地址");
        if (string.IsNullOrEmpty(u.PayPassword)) return Code(0, "请先设置支付密码");
        if (q["pay_password"] != u.PayPassword) return Code(0, "支付密码错误");
        if (amout > u.Wes) return Code(0, "WES余额不足");
        u.Wes -= amout;
        u.Transfers.Add(new Transfer
        {
            Id = NextId(State.Users.SelectMany(x => x.Transfers).Select(t => t.Id)),
            TokenType = "wes", Type = "1", Amout = amout, Status = "0", Shenhe = "0", ToAddress = q["toAddress"],
            Fromuser = u.Id.ToString(), FromuserNickname = u.Nickname,
            CreateTime = Time(DateTime.Now),
        });
        return Code(1, WithdrawOk);
    }

    // FeeRecordWWW.cs: token. Reads code, data[].{id, amout, create_time}. Newest first.
    [Api("/api.php/wes/get_shaoshang_record.html")]
    Reply GetShaoshangRecord(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return Code(0, LoginExpired);
        var data = new JsonArray();
        foreach (var r in Enumerable.Reverse(u.ShaoshangRecords))
            data.Add(new JsonObject { ["id"] = r.Id, ["amout"] = Num(r.Amout), ["create_time"] = r.CreateTime });
        return Code(1, "", data);
    }

    /// <summary>A grey-scale PNG of the QR code of text, 4 pixels a module.</summary>
    static byte[] QrPng(string text)
    {
        var m = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, 0, 0);
        const int s = 4;
        return GreyPng(m.Width * s, m.Height * s, (x, y) => m[x / s, y / s] ? (byte)0 : (byte)255);
    }

    /// <summary>A grey-scale PNG of w by h pixels, each given by grey(x, y).</summary>
    static byte[] GreyPng(int w, int h, Func<int, int, byte> grey)
    {
        var raw = new byte[(w + 1) * h];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
                raw[y * (w + 1) + 1 + x] = grey(x, y);
        var png = new MemoryStream();
        png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        var ihdr = new byte[13];
        BigEndian(ihdr, 0, w);
        BigEndian(ihdr, 4, h);
        ihdr[8] = 8; // 8-bit grey
        PngChunk(png, "IHDR", ihdr);
        var z = new MemoryStream();
        using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw);
        PngChunk(png, "IDAT", z.ToArray());
        PngChunk(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void BigEndian(byte[] b, int at, int v)
    {
        b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
    }

    static void PngChunk(Stream s, string type, byte[] data)
    {
        var head = new byte[8];
        BigEndian(head, 0, data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
        s.Write(head);
        s.Write(data);
        uint c = 0xFFFFFFFF;
        foreach (byte b in head.Skip(4).Concat(data))
        {
            c ^= b;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
        }
        var crc = new byte[4];
        BigEndian(crc, 0, (int)~c);
        s.Write(crc);
    }
}

public sealed partial class User
{
    /// <summary>The deposit address get_address_qrcode gives.</summary>
    public string WesAddress { get; set; } = "";
    /// <summary>WES and MWES records (get_transfer_record), oldest first.</summary>
    public List<Transfer> Transfers { get; set; } = new();
    /// <summary>Saved withdrawal addresses (get/add/del_token_address).</summary>
    public List<TokenAddress> TokenAddresses { get; set; } = new();
    /// <summary>Fee (shaoshang) records (get_shaoshang_record), oldest first.</summary>
    public List<ShaoshangRecord> ShaoshangRecords { get; set; } = new();
}

public sealed class ShaoshangRecord
{
    public int Id { get; set; }
    public decimal Amout { get; set; }
    public string CreateTime { get; set; } = "";
}

public sealed class Transfer
{
    public int Id { get; set; }
    /// <summary>"wes" or "mwes".</summary>
    public string TokenType { get; set; } = "wes";
    /// <summary>0 neili exchange, 1 withdrawal, 2 zhenqi exchange, 3 transfer, 4 book, 5 item, 8 refund, 9 deposit.</summary>
    public string Type { get; set; }
    public decimal Amout { get; set; }
    public string CreateTime { get; set; } = "";
    /// <summary>Type 3: "1" = received.</summary>
    public string Status { get; set; } = "1";
    /// <summary>Type 1 review: "0" pending, "1" done, other failed.</summary>
    public string Shenhe { get; set; } = "1";
    public string ToAddress { get; set; } = "";
    public string Touser { get; set; }
    public string Fromuser { get; set; }
    public string TouserNickname { get; set; } = "";
    public string FromuserNickname { get; set; } = "";
}

public sealed class TokenAddress
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
}
