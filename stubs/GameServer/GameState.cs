// The data the API stand-in holds in memory: loaded from seed.json (snake_case keys), changed by
// the requests. Other jobs add members in their own `partial` declarations of these classes.
using System.Text.Json;
using System.Text.Json.Serialization;

public sealed partial class GameState
{
    public List<User> Users { get; set; } = new();

    /// <summary>What get_app_version answers (LoadWWW compares android with its own "1.5").</summary>
    public AppVersion AppVersion { get; set; } = new();

    /// <summary>getAllCoinPrice rows.</summary>
    public List<CoinPrice> CoinPrices { get; set; } = new();

    /// <summary>The announcement get_ads gives; null = none.</summary>
    public Announcement Announcement { get; set; }

    /// <summary>Last SMS code "sent" to each mobile (sendsmscode); modifyPassword uses it up.</summary>
    public Dictionary<string, string> SmsCodes { get; set; } = new();

    public User UserByToken(string token) =>
        string.IsNullOrEmpty(token) ? null : Users.FirstOrDefault(u => u.Token == token);

    public User UserByMobile(string mobile) =>
        string.IsNullOrEmpty(mobile) ? null : Users.FirstOrDefault(u => u.Mobile == mobile);

    public User UserById(int id) => Users.FirstOrDefault(u => u.Id == id);

    public static readonly JsonSerializerOptions SeedOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
    };

    public static GameState Load(string path) =>
        JsonSerializer.Deserialize<GameState>(File.ReadAllText(path), SeedOptions);
}

/// <summary>An account and its player. Amounts are decimals; the API writes them as strings.</summary>
public sealed partial class User
{
    public int Id { get; set; }
    /// <summary>The phone number: the login name (LoginWWW sends it as "username").</summary>
    public string Mobile { get; set; }
    public string Password { get; set; }
    /// <summary>The session token; null when logged out. A new one at each login.</summary>
    public string Token { get; set; }
    /// <summary>The node (节点) name; get_user_info's "username".</summary>
    public string Username { get; set; }
    /// <summary>"" until the character is created.</summary>
    public string Nickname { get; set; } = "";
    /// <summary>"0" (no character yet), "man" or "women".</summary>
    public string Sex { get; set; } = "0";
    public int Level { get; set; }
    public string LevelName { get; set; } = "";
    /// <summary>0 = no sect.</summary>
    public int MenpaiId { get; set; }
    public string Menpai { get; set; } = "";
    public int IsSync { get; set; }
    /// <summary>The payment password (setPassword); null until set. Payments check it.</summary>
    public string PayPassword { get; set; }
    public int SuccessBidCount { get; set; }
    /// <summary>"0" = not verified (RealNameWWW).</summary>
    public string IdCard { get; set; } = "0";
    /// <summary>null = no promotion account bound (DuihuanWWW tests for null).</summary>
    public string PromUserCode { get; set; }

    public decimal Zhenqi { get; set; }
    public decimal GameNeili { get; set; }
    public decimal GameQb { get; set; }
    public decimal Suozhenqi { get; set; }
    public decimal SuoGameNeili { get; set; }
    public decimal Jiangzhenqi { get; set; }
    public decimal DaliyNeili { get; set; }
    public decimal XiaofeiGameNeili { get; set; }
    public decimal YouxiGameNeili { get; set; }
    public decimal Wes { get; set; }
    public decimal Mwes { get; set; }
    public decimal ShaoshangFee { get; set; }
    public decimal ShaoshangWes { get; set; }

    /// <summary>Neili waiting to be collected on the home screen (bubbles).</summary>
    public List<NeiliBubble> UngetNeili { get; set; } = new();

    /// <summary>Announcement ids marked read (has_read_ad).</summary>
    public List<int> ReadAds { get; set; } = new();
}

public sealed class NeiliBubble
{
    public int Id { get; set; }
    public decimal GameNeili { get; set; }
}

public sealed class AppVersion
{
    public string Android { get; set; } = "1.5";
    public string Ios { get; set; } = "1.5";
    /// <summary>The update text LoadPanel shows.</summary>
    public string Content { get; set; } = "";
}

public sealed class CoinPrice
{
    public string Name { get; set; }
    public string Price { get; set; }
    public string CurrentPrice { get; set; }
    public string Rate { get; set; }
}

public sealed class Announcement
{
    public int Id { get; set; }
    public string IsLink { get; set; } = "0";
    public string Description { get; set; }
}
