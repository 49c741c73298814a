// Stand-in for the game's servers, one console program: the HTTP API (ApiServer) and the TCP room
// server (RoomServer). Ports: HTTP from the first argument or GAME_API_PORT (default 8090), room
// 8088, where the game's NetManager connects. Runs until killed (Ctrl-C).
var apiPort = args.Length > 0 ? int.Parse(args[0])
    : int.TryParse(Environment.GetEnvironmentVariable("GAME_API_PORT"), out var p) ? p : 8090;

var api = new ApiServer(apiPort);
api.Start();
Console.WriteLine("api server: " + api.BaseUrl + " (" + api.State.Users.Count + " accounts)");
new RoomServer(8088) { State = api.State }.Start();
Thread.Sleep(Timeout.Infinite);
