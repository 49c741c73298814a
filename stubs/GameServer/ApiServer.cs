// Stand-in for the game's HTTP API server (the "api.php" tree the client reaches through WWW).
// Plain: one in-memory GameState (seed.json beside the program), changed by the requests.
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    readonly Dictionary<string, Func<ApiRequest, Reply>> routes = new(StringComparer.OrdinalIgnoreCase);
    HttpListener listener;
    int port;

    /// <summary>The state the server holds; tests may read and change it (lock (State) while the client runs).</summary>
    public GameState State { get; }

    /// <summary>Where the one-line request log goes; default the console. Set to null for silence.</summary>
    public Action<string> Log { get; set; } = Console.WriteLine;

    /// <summary>http://127.0.0.1:PORT — the value for GAME_API_BASE.</summary>
    public string BaseUrl => "http://127.0.0.1:" + port;

    /// <param name="port">0 = a free port, chosen at Start.</param>
    public ApiServer(int port)
    {
        this.port = port;
        State = GameState.Load(Path.Combine(Path.GetDirectoryName(typeof(ApiServer).Assembly.Location) ?? AppContext.BaseDirectory, "seed.json"));
        foreach (var m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            foreach (var a in m.GetCustomAttributes<ApiAttribute>())
            {
                if (routes.ContainsKey(a.Path)) throw new InvalidOperationException("endpoint registered twice: " + a.Path);
                routes[a.Path] = (Func<ApiRequest, Reply>)Delegate.CreateDelegate(typeof(Func<ApiRequest, Reply>), this, m);
            }
    }

    public void Start()
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        var l = listener;
        Task.Run(async () =>
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await l.GetContextAsync(); }
                catch { break; }
                _ = Task.Run(() => Handle(ctx));
            }
        });
    }

    public void Stop()
    {
        var l = listener;
        listener = null;
        if (l == null) return;
        try { l.Stop(); l.Close(); } catch { }
    }

    void Handle(HttpListenerContext ctx)
    {
        Reply reply;
        var q = ApiRequest.From(ctx.Request);
        // A path marked with a trailing '/' also answers every path under it (pages whose path carries values).
        if (!routes.TryGetValue(q.Path, out var handler))
            handler = routes.FirstOrDefault(r => r.Key.EndsWith('/') && q.Path.StartsWith(r.Key, StringComparison.OrdinalIgnoreCase)).Value;
        if (handler == null)
            reply = new Reply { StatusCode = 404, Body = Encoding.UTF8.GetBytes("{\"status\":0,\"msg\":\"no such endpoint\"}") };
        else
        {
            try { lock (State) reply = handler(q); }
            catch (Exception e)
            {
                reply = new Reply { StatusCode = 500, Body = Encoding.UTF8.GetBytes(e.ToString()), ContentType = "text/plain; charset=utf-8" };
            }
        }
        Log?.Invoke(q.Method + " " + q.Path + (q.AllFields.Count > 0 ? " " + string.Join(" ", q.AllFields.Select(kv => kv.Key + "=" + kv.Value)) : "")
            + (reply.StatusCode != 200 ? " -> " + reply.StatusCode : ""));
        try
        {
            ctx.Response.StatusCode = reply.StatusCode;
            ctx.Response.ContentType = reply.ContentType;
            ctx.Response.ContentLength64 = reply.Body.Length;
            ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            ctx.Response.Close();
        }
        catch { }
    }

    // ---- shared helpers for the handlers ----

    /// <summary>The player whose token the request carries ("token" field), or null.</summary>
    public User UserOf(ApiRequest q) => State.UserByToken(q["token"]);

    /// <summary>{"status": status, "msg": msg, "result": result} (result left out when null).</summary>
    public static JsonObject Status(int status, string msg, JsonNode result = null)
    {
        var o = new JsonObject { ["status"] = status, ["msg"] = msg ?? "" };
        if (result != null) o["result"] = result;
        return o;
    }

    /// <summary>{"code": code, "msg": msg, "data": data} (data left out when null).</summary>
    public static JsonObject Code(int code, string msg, JsonNode data = null)
    {
        var o = new JsonObject { ["code"] = code, ["msg"] = msg };
        if (data != null) o["data"] = data;
        return o;
    }

    /// <summary>The message for a missing or stale token.</summary>
    public const string LoginExpired = "登录已失效，请重新登录";

    /// <summary>The reply for a missing or stale token.</summary>
    public static JsonObject NotLoggedIn() => Status(0, LoginExpired);

    /// <summary>The next free id: one more than the largest of ids, 1 when there are none.</summary>
    public static int NextId(IEnumerable<int> ids) => ids.DefaultIfEmpty(0).Max() + 1;

    /// <summary>A time as the API writes it: "yyyy-MM-dd HH:mm:ss".</summary>
    public static string Time(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

    /// <summary>An amount as the API writes it: a string, invariant culture, no trailing zeros ("1200.5").</summary>
    public static string Num(decimal d) => d.ToString("0.##########", CultureInfo.InvariantCulture);

    public static decimal ParseNum(string s) =>
        decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : 0m;

    public static int? ParseInt(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : null;
}

/// <summary>Marks an ApiServer method as the handler of a path (as the client's URL has it).</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ApiAttribute : Attribute
{
    public string Path { get; }
    public ApiAttribute(string path) { Path = path; }
}

/// <summary>One request: method, path, the form fields (POST) and the query string.</summary>
public sealed class ApiRequest
{
    public string Method { get; init; }
    public string Path { get; init; }
    /// <summary>scheme://host:port as the request reached this server (for URLs that point back here).</summary>
    public string Origin { get; init; }
    public NameValueCollection Query { get; init; } = new();
    public Dictionary<string, string> Form { get; init; } = new();

    /// <summary>A field from the form, else from the query string; null when absent.</summary>
    public string this[string name] => Form.TryGetValue(name, out var v) ? v : Query[name];

    public List<KeyValuePair<string, string>> AllFields
    {
        get
        {
            var l = Form.ToList();
            foreach (string k in Query.AllKeys) if (k != null && !Form.ContainsKey(k)) l.Add(new(k, Query[k]));
            return l;
        }
    }

    public static ApiRequest From(HttpListenerRequest r)
    {
        var form = new Dictionary<string, string>();
        if (r.HasEntityBody)
            using (var reader = new StreamReader(r.InputStream, Encoding.UTF8))
                foreach (var (k, v) in Pairs(reader.ReadToEnd())) form[k] = v;
        var query = new NameValueCollection();
        foreach (var (k, v) in Pairs(r.Url.Query.TrimStart('?'))) query[k] = v;
        return new ApiRequest
        {
            Method = r.HttpMethod,
            Path = r.Url.AbsolutePath,
            Origin = r.Url.Scheme + "://" + r.Url.Authority,
            Query = query,
            Form = form,
        };
    }

    // The name=value pairs of a url-encoded form or query string.
    static IEnumerable<(string, string)> Pairs(string s) =>
        s.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(pair =>
        {
            var i = pair.IndexOf('=');
            return (WebUtility.UrlDecode(i < 0 ? pair : pair[..i]), i < 0 ? "" : WebUtility.UrlDecode(pair[(i + 1)..]));
        });
}

/// <summary>A reply: JSON (a JsonNode converts to it) or raw bytes.</summary>
public sealed class Reply
{
    static readonly JsonSerializerOptions JsonOut = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public int StatusCode { get; init; } = 200;
    public string ContentType { get; init; } = "application/json; charset=utf-8";
    public byte[] Body { get; init; } = Array.Empty<byte>();

    public static implicit operator Reply(JsonNode json) =>
        new() { Body = Encoding.UTF8.GetBytes(json.ToJsonString(JsonOut)) };

    public static Reply File(byte[] bytes, string contentType = "application/octet-stream") =>
        new() { Body = bytes, ContentType = contentType };
}
