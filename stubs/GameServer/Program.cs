// Stand-in for the game's servers, one console program: the HTTP API (ApiServer) and the TCP room
// server (RoomServer). Ports: HTTP from the first argument or GAME_API_PORT (default 8090), room
// from GAME_ROOM_PORT (default 8088). Runs until killed (Ctrl-C).
var apiPort = args.Length > 0 ? int.Parse(args[0])
    : int.TryParse(Environment.GetEnvironmentVariable("GAME_API_PORT"), out var p) ? p : 8090;
var roomPort = int.TryParse(Environment.GetEnvironmentVariable("GAME_ROOM_PORT"), out var rp) ? rp : 8088;

var api = new ApiServer(apiPort);
api.Start();
Console.WriteLine("api server: " + api.BaseUrl + " (" + api.State.Users.Count + " accounts)");
new RoomServer(roomPort) { State = api.State }.Start();
Thread.Sleep(Timeout.Infinite);
