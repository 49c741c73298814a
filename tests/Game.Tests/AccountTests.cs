/*
 * Runs the game's account flows end to end through GameRun and its fake API: routing at start by
 * the saved login, the app update download, login, password reset by SMS code, character creation,
 * logout, quitting by Back, and the click sound. Each test makes its own GameRun, disposed by
 * using, and drives it by taps and typing on scene paths. It then checks the scene through
 * GameObject.Find and game.Show, the server side through game.Api.State, and PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// Path prefix of the login form's nodes; the tests append a child name such as LoginBtn or
    /// PasswordInput.
    /// </summary>
    const string Login = "Canvas/Panel/LoginPanel(Clone)/BG/CenterBg/";

    [Fact]
    public void StartRoutesByTheSavedLogin()
    {
        using GameRun game = new GameRun().Start();
        // Before any login, the start shows the login form; Show tags each node with its kind,
        // here [button].
        Assert.Contains(Login + "LoginBtn [button]", game.Show());
        game.Login();
        // A restart with the saved login goes straight home.
        game.Start();
        Assert.Null(GameObject.Find("Canvas/Panel/LoginPanel(Clone)"));
        Assert.NotNull(GameObject.Find("Canvas/Panel/HomePanel(Clone)"));
    }

    [Fact]
    public void NewerVersionDownloadsAndInstalls()
    {
        const string apk = "/storage/emulated/0/com.air.landtianxiadao.apk";
        using GameRun game = new GameRun();
        // Makes the server announce a newer Android version, so Start takes the update path
        // instead of going on to the login.
        game.Api.State.AppVersion.Android = "9.9";
        // This machine has no phone storage folder, so the package cannot be written: nothing is installed.
        Assert.False(Directory.Exists("/storage"));
        string printed = GameRun.Printed(() => { game.Start(); game.Host.Wait(3); });
        Assert.Contains("ValueText \"更新出错，请退出游戏重新进入\"", game.Show("Canvas/Panel/LoadPanel(Clone)"));
        Assert.DoesNotContain("startActivity", printed);

        // With the folder, holding a larger earlier download: the new package replaces it whole, then installs.
        Directory.CreateDirectory(Path.GetDirectoryName(apk));
        try
        {
            // A 4096-byte file of zeros is the earlier, larger download; after the update no zero
            // byte is left, which shows the new package did not keep the old file's tail.
            File.WriteAllBytes(apk, new byte[4096]);
            printed = GameRun.Printed(() => { game.Start(); game.Host.Wait(3); });
            Assert.Contains(game.Api.BaseUrl + "/download/game.apk", printed);
            Assert.Contains("ValueText \"读取完毕\"", game.Show("Canvas/Panel/LoadPanel(Clone)"));
            Assert.DoesNotContain((byte)0, File.ReadAllBytes(apk));
            Assert.Contains("Android: new java.lang.String(" + apk + ")", printed);
            Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", printed);
            // Installing leaves the load panel in place: the login form is never opened.
            Assert.Null(GameObject.Find("Canvas/Panel/LoginPanel(Clone)"));
        }
        finally
        {
            Directory.Delete("/storage", true);
        }
    }

    [Fact]
    public void LoginSavesTheTokenAndAWrongPairShowsTheServersMessage()
    {
        using GameRun game = new GameRun().Login("13800000001", "bad");
        Assert.Contains("账号或密码错误", game.Show(Login + "Image"));
        // A refused login stores no token.
        Assert.False(PlayerPrefs.HasKey("LocalToken"));

        game.Type(Login + "PasswordInput", "123456");
        game.Click(Login + "LoginBtn");
        Assert.Equal(game.Api.State.UserByMobile("13800000001").Token, PlayerPrefs.GetString("LocalToken"));
        Assert.NotNull(GameObject.Find("Canvas/Panel/HomePanel(Clone)"));
    }

    [Fact]
    public void ForgottenPasswordIsResetBySmsCode()
    {
        using GameRun game = new GameRun().Start();
        game.Click(Login + "ForgetBtn");
        string form = "Canvas/Panel/ForgetPassPanel(Clone)/Bg/";
        game.Type(form + "PhoneInput", "13800000002");
        game.Type(form + "PasswordInput", "new111");
        game.Type(form + "RePasswordInput", "new112");
        game.Click(form + "SendBtn");
        Assert.Contains("两次密码不一致!", game.Show("Canvas/PromptMessagePanel"));

        game.Type(form + "RePasswordInput", "new111");
        game.Click(form + "SendBtn");
        // The code is read from the server's state, where SendBtn left it for this number.
        game.Type(form + "authCodeInput", game.Api.State.SmsCodes["13800000002"]);
        game.Click(form + "SureBtn");
        Assert.Equal("new111", game.Api.State.UserByMobile("13800000002").Password);

        game.Type(Login + "PhoneNumberField", "13800000002");
        game.Type(Login + "PasswordInput", "new111");
        game.Click(Login + "LoginBtn");
        Assert.True(PlayerPrefs.HasKey("LocalToken"));
    }

    [Fact]
    public void CreateCharacterSavesNameAndGenderAndReopensWithTheGenderItSends()
    {
        using GameRun game = new GameRun().Login("13800000002", "654321");
        // This account opens the character form after login, which the steps below fill in.
        string form = "Canvas/Panel/CreateCharacterPanel(Clone)/Gender/ChangeBg/";
        game.Type(form + "NameField", "张三");
        game.Click(form + "ManBtn");
        game.Click(form + "SureBtn");
        User user = game.Api.State.UserByMobile("13800000002");
        Assert.Equal("张三", user.Nickname);
        Assert.Equal("man", user.Sex);
        // The gender is kept both on the server and in PlayerPrefs.
        Assert.Equal("man", PlayerPrefs.GetString("Gender"));
        Assert.NotNull(GameObject.Find("Canvas/Panel/ChangeMenpaiPanel(Clone)"));

        // Reopened, the form shows the gender it now sends.
        game.Click("Canvas/Panel/ChangeMenpaiPanel(Clone)/UpBg/BackBtn");
        Assert.Equal(Color.green, GameObject.Find(form + "WomenBtn").GetComponent<Image>().color);
        Assert.Equal(Color.white, GameObject.Find(form + "ManBtn").GetComponent<Image>().color);
        // Submitting without tapping a gender sends women, the highlighted one, so the highlight
        // and the sent value agree.
        game.Type(form + "NameField", "赵敏");
        game.Click(form + "SureBtn");
        Assert.Equal("women", game.Api.State.UserByMobile("13800000002").Sex);
    }

    [Fact]
    public void LogoutForgetsTheSavedLogin()
    {
        using GameRun game = new GameRun().Login();
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/JieshaoPanelBtn");
        game.Click("Canvas/Panel/JieshaoPanel(Clone)/MyInfoBg/ExitBtn");
        Assert.False(PlayerPrefs.HasKey("LocalToken"));
        // Logout clears the token on the server as well as in PlayerPrefs.
        Assert.Null(game.Api.State.UserByMobile("13800000001").Token);
        game.Start();
        Assert.Contains(Login + "LoginBtn [button]", game.Show());
    }

    [Fact]
    public void BackTwiceAsksAndLeaveQuits()
    {
        using GameRun game = new GameRun().Start();
        game.Host.Back();
        game.Host.Back();
        Assert.Contains("LeavePanel(Clone)/LeaveBtn [button]", game.Show());
        game.Click("Canvas/Panel/LeavePanel(Clone)/LeaveBtn");
        // LeaveBtn goes through Application.Quit, which in the stub only sets
        // Engine.QuitRequested, so the test process keeps running.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ButtonClicksReachTheEffectSound()
    {
        using GameRun game = new GameRun().Start();
        game.Click(Login + "ForgetBtn");
        AudioSource effect = GameObject.Find("EffectAudio").GetComponent<AudioSource>();
        Assert.True(effect.isPlaying);
        // EffectAudio is the scene object the click sound plays through; Button_01 is the clip's
        // name.
        Assert.Equal("Button_01", effect.clip.name);
    }
}
