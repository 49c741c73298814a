/*
 * Tests the player's hub and the pages it opens, plus the training room, customer service and
 * news. Each test drives a logged-in game run along UI paths and compares the rendered text with
 * the API server's state. Most tests start from OpenHub, which hands back the server's user object
 * so that writes made through the UI can be checked on it. Some tests change server state before a
 * page opens, and one switches the current culture to check decimal handling. Native calls such as
 * sharing, copying and opening web views are checked through the output they print.
 */
using System;
using System.Linq;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests
{
    /// <summary>
    /// Path prefixes. P is the canvas panel root, Hub is the hub panel, and Prop is the property
    /// area inside the assets panel.
    /// </summary>
    const string P = "Canvas/Panel/";
    const string Hub = P + "JieshaoPanel(Clone)/";
    const string Prop = "Bg/Content/propertyBg/";

    /// <summary>
    /// Logs in, takes the seeded user from the server and opens the hub. The caller disposes the
    /// returned run.
    /// </summary>
    static GameRun OpenHub(out User u)
    {
        GameRun game = new GameRun().Login();
        u = game.Api.State.UserByMobile("13800000001");
        game.Click(P + "HomePanel(Clone)/Nav/JieshaoPanelBtn");
        return game;
    }

    [Fact]
    public void HubShowsThePlayerAndItsButtonsOpenOnePageEach()
    {
        using GameRun game = OpenHub(out User u);
        string hub = game.Show(Hub.TrimEnd('/'));
        Assert.Contains("PlayerInfoBg/Name \"" + u.Nickname + "\"", hub);
        Assert.Contains("PlayerInfoBg/LevelIcon/Text \"" + u.LevelName + "\"", hub);
        // 88.1234 is the seeded WES balance, written with a dot under the default culture.
        Assert.Contains("WESBtn/Text \"88.1234\"", hub);
        Assert.Contains("Lockneili/Text \"" + ApiServer.Num(u.SuoGameNeili) + "\"", hub);

        game.Click(Hub + "MyInfoBg/TongZhenChangeBtn");
        // Each hub button opens its own page, which is closed with its back button before the next
        // button is tried.
        Assert.Contains("UpBg/BackBtn [button]", game.Show(P + "TongZhengChangePanel(Clone)"));
        game.Click(P + "TongZhengChangePanel(Clone)/UpBg/BackBtn");
        game.Click(Hub + "MyInfoBg/AddZhenqiBtn");
        Assert.Contains("RealNameBtn", game.Show(P + "TaskPanel(Clone)"));
        game.Click(P + "TaskPanel(Clone)/UpBg/BackBtn");
        // After going back, Show reports no active task panel while the hub is still rendered.
        Assert.StartsWith("no active object", game.Show(P + "TaskPanel(Clone)"));
        Assert.Contains("PlayerInfoBg/Name", game.Show(Hub.TrimEnd('/')));
    }

    [Fact]
    public void ChangeNameShowsTheNewNameOnTheHubAndTheServerHoldsIt()
    {
        using GameRun game = OpenHub(out User u);
        game.Click(Hub + "MyInfoBg/ChangeNameBtn");
        game.Type(P + "ChangeNamePanel(Clone)/BgImg/NameInput", "风清扬");
        game.Click(P + "ChangeNamePanel(Clone)/BgImg/SureBtn");

        // The new name must appear both on the server's user and on the hub, without reopening the
        // hub.
        Assert.Equal("风清扬", u.Nickname);
        Assert.Contains("PlayerInfoBg/Name \"风清扬\"", game.Show(Hub + "MyInfoBg"));
    }

    [Fact]
    public void ChangeNameRefusesAnEmptyName()
    {
        using GameRun game = OpenHub(out User u);
        game.Click(Hub + "MyInfoBg/ChangeNameBtn");
        game.Click(P + "ChangeNamePanel(Clone)/BgImg/SureBtn");

        // An empty name gives a prompt, keeps the old nickname and leaves the panel open.
        Assert.Contains("新昵称不能为空", game.Show("Canvas/PromptMessagePanel"));
        Assert.Equal("李逍遥", u.Nickname);
        Assert.Contains("SureBtn", game.Show(P + "ChangeNamePanel(Clone)"));
    }

    [Fact]
    public void RealNameCheckPassesOnceThenShowsAlready()
    {
        using GameRun game = OpenHub(out User u);
        const string R = P + "RealNamePanel(Clone)/";
        game.Click(Hub + "MyInfoBg/AddZhenqiBtn");
        game.Click(P + "TaskPanel(Clone)/taskBtnBg/Content/RealNameBtn");
        // Submitting with empty fields leaves IdCard at "0".
        game.Click(R + "RealNameBg/SureBtn");
        Assert.Equal("0", u.IdCard);

        game.Type(R + "RealNameBg/NameField", "李逍遥");
        game.Type(R + "RealNameBg/CodeField", "110101199001011234");
        // With a name and a number filled in, the check passes: the server keeps the number and
        // the panel closes.
        game.Click(R + "RealNameBg/SureBtn");
        Assert.Equal("110101199001011234", u.IdCard);
        Assert.StartsWith("no active object", game.Show(R.TrimEnd('/')));

        game.Click(P + "TaskPanel(Clone)/taskBtnBg/Content/RealNameBtn");
        // When the panel is opened again, its AlreadyBg area sits at full scale and no input
        // fields are shown.
        Assert.Equal(Vector3.one, GameObject.Find(R + "AlreadyBg").transform.localScale);
        Assert.DoesNotContain("NameField", game.Show(R.TrimEnd('/')));
    }

    [Fact]
    public void MyAssetsShowTheBalancesAndCheckNeiliOpensTheIncomeRecord()
    {
        using GameRun game = OpenHub(out User u);
        const string M = P + "MyPropertyPanel(Clone)/";
        game.Click(Hub + "MyInfoBg/MyPropertyBtn");
        string assets = game.Show(M.TrimEnd('/'));
        Assert.Contains("HeadBg/nameBg/Text \"" + u.Nickname + "\"", assets);
        Assert.Contains("NeiliBg/neiliInfo \"" + ApiServer.Num(u.GameNeili) + "\"", assets);
        Assert.Contains("MWESBtn/Text \"" + ApiServer.Num(u.Mwes) + "\"", assets);

        // The neili check button opens the income record, which shows the balance and one time for
        // each record.
        game.Click(M + Prop + "NeiliBg/checkNeiliBtn");
        string record = game.Show(P + "MakiNumPanel(Clone)");
        Assert.Contains("makiNumText \"" + ApiServer.Num(u.GameNeili) + "\"", record);
        foreach (NeiliRecord r in u.NeiliRecords)
            Assert.Contains("TimeText \"" + r.GetTime + "\"", record);

        game.Click(P + "MakiNumPanel(Clone)/UpBg/BackBtn");
        // The other check button opens the neili auction panel.
        game.Click(M + Prop + "MakiBg/checkMakiBtn");
        Assert.Contains("neiliText", game.Show(P + "NeiliAuctionPanel(Clone)"));
    }

    [Fact]
    public void DailyNeiliListShowsEachReward()
    {
        using GameRun game = OpenHub(out User u);
        game.Click(Hub + "MyInfoBg/MyMenpaiBtn");
        // Tapping the neili text on the MyMenpai page opens the daily list. Every reward amount
        // and the second record's nickname must appear in it.
        game.Click(P + "MyMenpaiPanel(Clone)/MentuInfoBg/ValueBg/NeiliText");
        string list = game.Show(P + "NeiliListPanel(Clone)");
        foreach (DailyNeiliRecord r in u.DailyNeili)
            Assert.Contains("RewordText \"" + ApiServer.Num(r.ReleaseNum) + "\"", list);
        Assert.Contains("NameText \"" + u.DailyNeili[1].Nickname + "\"", list);
    }

    [Fact]
    public void LevelTableListsEveryGradeFromTheServer()
    {
        using GameRun game = OpenHub(out User u);
        game.Click(Hub + "MyInfoBg/PlayerInfoBg/LevelIcon");
        string table = game.Show(P + "LevelPanel(Clone)");
        // The first grade covers 0-300 zhenqi. Every grade row from the server must show its days
        // under Level plus its grade.
        Assert.Contains("Level1/Zhenqi \"0-300\"", table);
        Assert.Contains("Level5/Grade \"五品\"", table);
        foreach (GradeRow g in game.Api.State.Grades)
            Assert.Contains("Level" + g.Grade + "/Days \"" + g.Day + "\"", table);
    }

    [Fact]
    public void TrainingRoomShowsNameNeiliAndQubi()
    {
        using GameRun game = new GameRun().Login();
        // Opened straight from home, the room shows the seeded name, neili 1200.5 and qubi 80. Its
        // own button opens the same assets panel as the hub.
        game.Click(P + "HomePanel(Clone)/Nav/LiangongfangPanelBtn");
        string room = game.Show(P + "LiangongfangPanel(Clone)/View");
        Assert.Contains("nameBg/name \"李逍遥\"", room);
        Assert.Contains("neiliText \"1200.5\"", room);
        Assert.Contains("qubiText \"80\"", room);
        game.Click(P + "LiangongfangPanel(Clone)/DownButtonBg/MyPropertyBtn");
        Assert.Contains("HeadBg/nameBg/Text \"李逍遥\"", game.Show(P + "MyPropertyPanel(Clone)"));
    }

    [Fact]
    public void InviteShowsTheLinkQrAndPagesThroughTheInvitees()
    {
        using GameRun game = OpenHub(out User u);
        const string I = P + "InviteFriendPanel(Clone)/";
        game.Click(Hub + "MyInfoBg/InviteBtn");
        string page1 = game.Show(I + "CenterBg");
        // The invite link ends in the user's id, 1001.
        Assert.Contains("/wap.php/invite/reg/code/1001\"", page1);
        Assert.Contains("Mobile \"" + u.Invites[1].Mobile + "\"", page1);
        // The QR image must be a generated texture wider than 8 pixels.
        Assert.True(GameObject.Find(I + "CenterBg/Image/TwoCodeBg/TwoCode").GetComponent<RawImage>().texture.width > 8);

        // The next page shows Invites[3], and going back returns to the page with Invites[0].
        game.Click(I + "DownBg/DownPageBtn");
        Assert.Contains("Mobile \"" + u.Invites[3].Mobile + "\"", game.Show(I + "CenterBg/InviteInfo"));
        game.Click(I + "DownBg/UpPageBtn");
        Assert.Contains("Mobile \"" + u.Invites[0].Mobile + "\"", game.Show(I + "CenterBg/InviteInfo"));
    }

    [Fact]
    public void InvitePagingReachesAnOddLastInviteeAndDropsThePreviousRows()
    {
        using GameRun game = OpenHub(out User u);
        const string I = P + "InviteFriendPanel(Clone)/";
        // One more invitee is added before the page opens, so paging twice reaches a third page
        // that holds it.
        u.Invites.Add(new Invitee { Mobile = "135****3456", CreateTime = "2026-12-12 09:00:00" });
        game.Click(Hub + "MyInfoBg/InviteBtn");
        game.Click(I + "DownBg/DownPageBtn");
        game.Click(I + "DownBg/DownPageBtn");
        string page3 = game.Show(I + "CenterBg/InviteInfo");
        Assert.Contains("Mobile \"135****3456\"", page3);
        // The second page's Invites[3] must be gone, so each page replaces the previous rows
        // rather than adding to them.
        Assert.DoesNotContain("Mobile \"" + u.Invites[3].Mobile + "\"", page3);
    }

    [Fact]
    public void ProfileScreensReadTheServersDecimalsOnACommaLocale()
    {
        // The culture is saved here and restored in finally, so the comma culture does not reach
        // later tests on this thread.
        CultureInfo old = CultureInfo.CurrentCulture;
        // fr-FR writes decimals with a comma.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            using GameRun game = new GameRun().Login();
            User u = game.Api.State.UserByMobile("13800000001");
            Assert.Contains("UserInfo/NameText \"" + u.Nickname + "\"", game.Show(P + "HomePanel(Clone)"));

            game.Click(P + "HomePanel(Clone)/Nav/JieshaoPanelBtn");
            string hub = game.Show(Hub.TrimEnd('/'));
            // The hub formats balances in the current culture: 88.1234 becomes 88,1234 and 1200.5
            // becomes 1200,5.
            Assert.Contains("WESBtn/Text \"88,1234\"", hub);
            Assert.Contains("UnLockneili/Text \"1200,5\"", hub);

            game.Click(Hub + "MyInfoBg/MyPropertyBtn");
            // The assets panel still shows 1200.5 with a dot. The wait panel must not be left
            // showing its loading text.
            Assert.Contains("NeiliBg/neiliInfo \"1200.5\"", game.Show(P + "MyPropertyPanel(Clone)"));
            Assert.DoesNotContain("资源加载中", game.Show("Canvas/WaitPanel"));
        }
        finally
        {
            CultureInfo.CurrentCulture = old;
        }
    }

    [Fact]
    public void ShareSendsTheInviteToTheSharingStandIn()
    {
        using GameRun game = OpenHub(out User u);
        game.Click(Hub + "MyInfoBg/InviteBtn");
        game.Click(P + "InviteFriendPanel(Clone)/CenterBg/Image/ShareBtn");
        // Printed captures what the click writes. The share call must carry the server's share
        // title, the invite link and the share content.
        string shared = GameRun.Printed(() => game.Click(P + "SharePanel(Clone)/bg/QuanBtn"));
        Assert.Contains("excuteShare(" + game.Api.State.ShareInfo.Title + ", ", shared);
        Assert.Contains("/wap.php/invite/reg/code/1001, " + game.Api.State.ShareInfo.Content + ", 1, 2)", shared);

        // The moments button opens the same share page.
        game.Click(P + "SharePanel(Clone)/UpBg/BackBtn");
        game.Click(P + "InviteFriendPanel(Clone)/CenterBg/Image/ShareFriendsBtn");
        Assert.Contains("bg/QuanBtn [button]", game.Show(P + "SharePanel(Clone)"));
    }

    [Fact]
    public void CustomerServiceCopiesTheEmail()
    {
        using GameRun game = new GameRun().Login();
        game.Click(P + "HomePanel(Clone)/Nav/kefuUIPanelBtn");
        // The copy button must pass the same email the page shows to the clipboard call.
        Assert.Contains("Textemail \"kefu@game.example\"", game.Show(P + "kefuUIPanel(Clone)"));
        string copied = GameRun.Printed(() => game.Click(P + "kefuUIPanel(Clone)/bg/CopyBtn"));
        Assert.Contains("copyTextToClipboard(com.unity3d.player.UnityPlayer.currentActivity, kefu@game.example)", copied);
    }

    [Fact]
    public void NewsListsArticlesAndOpensOneInTheWebPanel()
    {
        using GameRun game = new GameRun().Login();
        game.Click(P + "HomePanel(Clone)/Nav/NewsPanelBtn");
        string news = game.Show(P + "NewsPanel(Clone)");
        // Every news title from the server must be listed.
        foreach (NewsItem n in game.Api.State.News)
            Assert.Contains("TitleText \"" + n.Title + "\"", news);

        // Tapping an article prints the web view call with the article's link and title, and the
        // web panel header shows that title.
        string opened = GameRun.Printed(() => game.Click(P + "NewsPanel(Clone)/NewsBg/Viewport/Content/NewsItemBg(Clone)"));
        Assert.Contains("StartWebView(https://t.appserver.example/wap.php/news/show_view/id/12, 英雄帖)", opened);
        Assert.Contains("UpBg/Text \"英雄帖\"", game.Show(P + "ShopWebPanel(Clone)"));
    }

    [Fact]
    public void NewsLoadMoreTappedTwiceAddsTheNextPageOnce()
    {
        using GameRun game = new GameRun();
        // Ten extra articles are added before login, so the first load already sees them and
        // further pages exist.
        game.Api.State.News.AddRange(Enumerable.Range(100, 10).Select(i => new NewsItem { Id = i, CreateTime = 1765000000 + i, Title = "第" + i + "期" }));
        game.Login();
        game.Click(P + "HomePanel(Clone)/Nav/NewsPanelBtn");
        string content = P + "NewsPanel(Clone)/NewsBg/Viewport/Content";
        game.Host.Wait(1); // the rows are laid one a frame
        // the second tap comes while the next page is on its way
        Assert.StartsWith("clicked", game.Host.Click(content + "/LoadMorePanel(Clone)/Text"));
        // This second tap must not request the same page again.
        game.Host.Click(content + "/LoadMorePanel(Clone)/Text");
        // Settle lets the pending page arrive. The number of title rows must then equal the
        // server's article count, which shows no page was added twice.
        game.Host.Settle();
        Assert.Equal(game.Api.State.News.Count, game.Show(content).Split('\n').Count(l => l.Contains("/TitleText ")));
    }
}
