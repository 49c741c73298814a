// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Auctions (拍卖): the hall's lots (NeiliAuctionWWW), a lot's detail and bids (AuctionItemInfoWWW),
// and the player's won lots (MyAuctionCountInfoWWW). A lot is upcoming before its start, running until
// its end, then won by its highest bid.
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

public sealed partial class ApiServer
{
    const string AuctionCover = "/uploads/picture.png";

    // NeiliAuctionWWW.cs:45-47: token. Reads status, result.goods_list[].{bid_price, price, name,
    // bid_start_time, bid_end_time (DateTime.Parse), nickname, is_start "0"/"1"/"2", id, cover_path}, result.ad.
    [Api("/api.php/index/get_bid_good_list.html")]
    Reply GetBidGoodList(ApiRequest q)
    {
        if (UserOf(q) == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var l in State.AuctionLots)
            list.Add(new JsonObject
            {
                ["bid_price"] = Num(l.BidPrice), ["price"] = Num(l.Price), ["name"] = l.Name,
                ["bid_start_time"] = Time(l.StartTime), ["bid_end_time"] = Time(l.EndTime),
                ["nickname"] = l.Top == null ? "" : State.UserById(l.Top.UserId)?.Nickname ?? "",
                ["is_start"] = l.IsStart, ["id"] = l.Id, ["cover_path"] = q.Origin + AuctionCover,
            });
        return Status(1, "", new JsonObject { ["goods_list"] = list, ["ad"] = State.AuctionAd });
    }

    // AuctionItemInfoWWW.cs:66-121: token, id. No status check; reads result.goods_info.{name, cover_path,
    // bid_price, description, bid_price_increase}, result.userRecordTimes, result.totalRecordTimes, result.bidRecord.
    [Api("/api.php/index/get_bid_record.html")]
    Reply GetBidRecord(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var l = Lot(q["id"]);
        if (l == null) return Status(0, "拍品不存在");
        return Status(1, "", new JsonObject
        {
            ["goods_info"] = new JsonObject
            {
                ["name"] = l.Name, ["cover_path"] = q.Origin + AuctionCover, ["bid_price"] = Num(l.BidPrice),
                ["description"] = l.Description, ["bid_price_increase"] = Num(l.BidPriceIncrease),
            },
            ["userRecordTimes"] = l.Bids.Count(b => b.UserId == u.Id),
            ["totalRecordTimes"] = l.Bids.Count,
            ["bidRecord"] = BidRecord(l),
        });
    }

    // AuctionItemInfoWWW.cs:128-160: token, money, id. Reads status; "1": result.bidRecord[]; else msg.
    // A bid is taken while the lot runs, at no less than the current price plus the step.
    [Api("/api.php/index/bid_goods.html")]
    Reply BidGoods(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var l = Lot(q["id"]);
        if (l == null) return Status(0, "拍品不存在");
        if (l.IsStart != "1") return Status(0, "该拍品不在竞拍中");
        decimal least = l.Bids.Count == 0 ? l.Price : l.BidPrice + l.BidPriceIncrease;
        if (!decimal.TryParse(q["money"], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var money) || money < least)
            return Status(0, "出价不能低于" + Num(least));
        l.Bids.Add(new AuctionBid { UserId = u.Id, Money = money, CreateTime = Time(DateTime.Now) });
        return Status(1, "出价成功", new JsonObject { ["bidRecord"] = BidRecord(l) });
    }

    // MyAuctionCountInfoWWW.cs:26-66: token. Reads status, result.host, result.user_bid_record[].{name, money,
    // description, create_time, cover_path (after host), is_shipping "0"-"3", order_no, id (int.Parse)}.
    [Api("/api.php/index/get_user_bid_record.html")]
    Reply GetUserBidRecord(ApiRequest q)
    {
        var u = UserOf(q);
        if (u == null) return NotLoggedIn();
        var list = new JsonArray();
        foreach (var l in WonLots(u))
            list.Add(new JsonObject
            {
                ["name"] = l.Name, ["money"] = Num(l.BidPrice), ["description"] = l.Description,
                ["create_time"] = Time(l.EndTime), ["cover_path"] = AuctionCover, ["is_shipping"] = l.IsShipping,
                ["order_no"] = l.OrderNo, ["id"] = l.Id,
            });
        return Status(1, "", new JsonObject { ["host"] = q.Origin, ["user_bid_record"] = list });
    }

    AuctionLot Lot(string id) => ParseInt(id) is int i ? State.AuctionLots.FirstOrDefault(l => l.Id == i) : null;

    /// <summary>The ended lots whose highest bid is the player's.</summary>
    public IEnumerable<AuctionLot> WonLots(User u) => State.AuctionLots.Where(l => l.IsStart == "2" && l.Top?.UserId == u.Id);

    JsonArray BidRecord(AuctionLot l)
    {
        var list = new JsonArray();
        foreach (var b in Enumerable.Reverse(l.Bids))
        {
            var m = State.UserById(b.UserId)?.Mobile ?? "";
            list.Add(new JsonObject { ["mobile"] = m.Length == 11 ? m[..3] + "****" + m[7..] : m, ["create_time"] = b.CreateTime, ["money"] = Num(b.Money) });
        }
        return list;
    }
}

public sealed partial class GameState
{
    public List<AuctionLot> AuctionLots { get; set; } = new();
    /// <summary>The hall's notice (get_bid_good_list's ad).</summary>
    public string AuctionAd { get; set; } = "";
}

/// <summary>A lot. Seed times are seconds from the server's start (start_in, end_in).</summary>
public sealed class AuctionLot
{
    int startIn, endIn;
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; } = "";
    /// <summary>The starting price.</summary>
    public decimal Price { get; set; }
    public decimal BidPriceIncrease { get; set; }
    public int StartIn { get => startIn; set { startIn = value; StartTime = DateTime.Now.AddSeconds(value); } }
    public int EndIn { get => endIn; set { endIn = value; EndTime = DateTime.Now.AddSeconds(value); } }
    [JsonIgnore] public DateTime StartTime { get; set; }
    [JsonIgnore] public DateTime EndTime { get; set; }
    /// <summary>Oldest first.</summary>
    public List<AuctionBid> Bids { get; set; } = new();
    /// <summary>For the winner: "0" 未发货, "1" 已发货, "2" 已兑换, "3" 待发货.</summary>
    public string IsShipping { get; set; } = "0";
    public string OrderNo { get; set; } = "";
    /// <summary>The winner's address chosen for it (add_bid_success_shipping).</summary>
    public int ShippingId { get; set; }

    [JsonIgnore] public AuctionBid Top => Bids.Count == 0 ? null : Bids.MaxBy(b => b.Money);
    [JsonIgnore] public decimal BidPrice => Top?.Money ?? Price;
    /// <summary>Reckoned in whole seconds, as the client counts down: a lot less than a second from its
    /// start or end has started or ended.</summary>
    [JsonIgnore] public string IsStart => (StartTime - DateTime.Now).TotalSeconds >= 1 ? "0" : (EndTime - DateTime.Now).TotalSeconds >= 1 ? "1" : "2";
}

public sealed class AuctionBid
{
    public int UserId { get; set; }
    public decimal Money { get; set; }
    public string CreateTime { get; set; }
}
