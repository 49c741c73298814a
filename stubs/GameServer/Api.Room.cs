// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// The HTTP part of the card rooms: init_game_status (AuctionWWW.InitNetInfo before the hall,
// NetManager.InitNetInfo after a reconnect). Reads status; "1" lets the client go on.
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    [Api("/api.php/index/init_game_status.html")]
    Reply InitGameStatus(ApiRequest q) => UserOf(q) == null ? NotLoggedIn() : Status(1, "");
}
