// One run of the game for a test: the server stand-in in-process on free ports, a fresh
// PlayerPrefs file, and the scene laid by the same host as the start in example/.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
    public readonly ApiServer Api;
    public readonly Host Host;
    public readonly StringWriter Output = new StringWriter();
    private readonly string prefs = Path.GetTempFileName();

    public GameRun()
    {
        Api = new ApiServer(0) { Log = null };
        Api.Start();
        Environment.SetEnvironmentVariable("GAME_API_BASE", Api.BaseUrl);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // The room server (only RoomTests start one, on 8088) is reached here, never at the code's address.
        Environment.SetEnvironmentVariable("GAME_SERVER_IP", "127.0.0.1");
        Host = new Host(Output, false);
    }

    /// <summary>
    /// Starts the game as a user does and waits out LoadPanel's version check.
    /// </summary>
    public GameRun Start()
    {
        Host.Lay();
        Host.Wait(4);
        Host.Settle();
        return this;
    }

    /// <summary>
    /// Starts the game and logs in through LoginPanel; seed account 13800000001 has a character.
    /// </summary>
    public GameRun Login(string phone = "13800000001", string password = "123456")
    {
        Start();
        string panel = "Canvas/Panel/LoginPanel(Clone)/BG/CenterBg/";
        Type(panel + "PhoneNumberField", phone);
        Type(panel + "PasswordInput", password);
        Click(panel + "LoginBtn");
        return this;
    }

    public void Click(string path)
    {
        Assert.StartsWith("clicked", Host.Click(path));
        Host.Settle();
    }

    public void Type(string path, string text)
    {
        Assert.StartsWith("typed", Host.Type(path, text));
    }

    public string Show(string path = "Canvas") => Host.Show(path);

    /// <summary>
    /// What is printed on the console while act runs: the game's logs and the engine stand-in's Android calls.
    /// </summary>
    public static string Printed(Action act)
    {
        TextWriter old = Console.Out;
        StringWriter console = new StringWriter();
        Console.SetOut(console);
        try { act(); } finally { Console.SetOut(old); }
        return console.ToString();
    }

    public void Dispose()
    {
        Api.Stop();
        File.Delete(prefs);
    }
}
