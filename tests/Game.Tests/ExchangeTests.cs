/*
 * Exercises the player's currency exchanges end to end: neili and zhenqi into WES with their paged
 * histories, transfers to the partner wallet with its pay password and account sync, the partner
 * wallet page, vouchers from a promotion account, and a recharge package paid outside the game.
 * Open lets a test change the server's record of player 13800000001 before logging in, then taps a
 * home nav button. It hands back that User, so the tests can check balances on the server as well
 * as on screen. Amounts are typed as text, and results are read from prompts, labels and the
 * User's fields.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

public class ExchangeTests
{
    /// <summary>
    /// Path prefixes: the panels root, home, the info panel's property block that holds the
    /// exchange buttons, and the prompt that shows messages.
    /// </summary>
    const string P = "Canvas/Panel/";
    const string Home = P + "HomePanel(Clone)/";
    const string Hub = P + "JieshaoPanel(Clone)/Bg/Content/propertyBg/";
    const string Prompt = "Canvas/PromptMessagePanel";

    /// <summary>
    /// before runs ahead of Login, so the first screens the game loads already see its changes; u
    /// is read again after each step, so it reflects what the server did.
    /// </summary>
    static GameRun Open(string navButton, out User u, Action<User> before = null)
    {
        GameRun game = new GameRun();
        u = game.Api.State.UserByMobile("13800000001");
        before?.Invoke(u);
        game.Login();
        game.Click(Home + "Nav/" + navButton);
        return game;
    }

    /// <summary>
    /// Counts the history rows in a Show listing by their NumText lines, one per record.
    /// </summary>
    static int Rows(string shown) => shown.Split('\n').Count(l => l.Contains("NeiliChangePrefab(Clone)/NumText"));

    [Fact]
    public void NeiliToWesMovesTheBalanceAndItsPagedHistoryShowsIt()
    {
        using GameRun game = Open("JieshaoPanelBtn", out User u);
        string panel = P + "NeiliChangeWESPanel(Clone)/";
        game.Click(Hub + "UnLockneili");
        // The exchange panel opens with the player's 1200.5 neili.
        Assert.Contains("HeadBg/nameBg/Text \"1200.5\"", game.Show(panel.TrimEnd('/')));
        game.Type(panel + "Bg/Content/NumInput", "abc");
        game.Click(panel + "Bg/Content/ChangeBtn");
        // Text that is not a number is refused, and the balance stays at 1200.5.
        Assert.Contains("\"您输入的数量有误！\"", game.Show(Prompt));
        Assert.Equal(1200.5m, u.GameNeili);

        game.Type(panel + "Bg/Content/NumInput", "200");
        game.Click(panel + "Bg/Content/ChangeBtn");
        Assert.Contains("\"兑换成功，获得 2 WES\"", game.Show(Prompt));
        Assert.Equal(1000.5m, u.GameNeili);
        // 200 neili give 2 WES: neili falls to 1000.5, and WES rises by 2 to 90.1234.
        Assert.Equal(90.1234m, u.Wes);
        Assert.Contains("UnLockneili/Text \"1000.5\"", game.Show(Hub.TrimEnd('/')));

        game.Click(Hub + "UnLockneili");
        game.Click(panel + "DetailBtn");
        string list = P + "NeiliChangeListPanel(Clone)/ScrollView/Viewport/Content/";
        string rows = game.Show(list.TrimEnd('/'));
        // The new +200 record is at the top of the list.
        Assert.Contains("NeiliChangePrefab(Clone)/NumText \"+200\"", rows.Split('\n')[1]);
        // The history shows 10 rows a page; Load more adds the remaining 3, for 13 in all.
        Assert.Equal(10, Rows(rows));
        game.Click(list + "LoadMorePanel(Clone)/Text");
        Assert.Equal(13, Rows(game.Show(list.TrimEnd('/'))));
    }

    [Fact]
    public void ZhenqiToWesMovesTheBalanceAndItsHistoryShowsIt()
    {
        using GameRun game = Open("JieshaoPanelBtn", out User u);
        string panel = P + "ZhenqiChangeWESPanel(Clone)/";
        game.Click(Hub + "UnLockZhenqi");
        // 1a is refused as a number too, as abc is for neili.
        game.Type(panel + "Bg/Content/NumInput", "1a");
        game.Click(panel + "Bg/Content/ChangeBtn");
        Assert.Contains("\"您输入的数量有误！\"", game.Show(Prompt));

        game.Type(panel + "Bg/Content/NumInput", "30");
        game.Click(panel + "Bg/Content/ChangeBtn");
        // 30 zhenqi leave 320 of 350 and add 3 WES to the 88.1234 start that the neili test
        // implies.
        Assert.Equal(320m, u.Zhenqi);
        Assert.Equal(91.1234m, u.Wes);
        Assert.Contains("UnLockZhenqi/Text \"320\"", game.Show(Hub.TrimEnd('/')));

        game.Click(Hub + "UnLockZhenqi");
        game.Click(panel + "DetailBtn");
        string rows = game.Show(P + "zhenqiChangeListPanel(Clone)");
        // Three earlier records plus this one make 4 rows.
        Assert.Equal(4, Rows(rows));
        Assert.Contains("NumText \"+30\"", rows.Split('\n')[2]);
    }

    [Fact]
    public void ExchangesToWesTakeAFractionTypedOnAPhoneWithADecimalComma()
    {
        using GameRun game = Open("JieshaoPanelBtn", out User u);
        // Types 1,5 and taps Change while the thread culture is German, where the comma is the
        // decimal mark, then restores the machine's culture even if the tap throws.
        void Exchange(string hubButton, string panel)
        {
            game.Click(Hub + hubButton);
            game.Type(P + panel + "/Bg/Content/NumInput", "1,5");
            CultureInfo machine = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { game.Click(P + panel + "/Bg/Content/ChangeBtn"); }
            finally { CultureInfo.CurrentCulture = machine; }
        }
        Exchange("UnLockneili", "NeiliChangeWESPanel(Clone)");
        Exchange("UnLockZhenqi", "ZhenqiChangeWESPanel(Clone)");
        // 1,5 is read as 1.5 under that culture: 1200.5 - 1.5 = 1199 neili, and 350 - 1.5 = 348.5
        // zhenqi.
        Assert.Equal((1199m, 348.5m), (u.GameNeili, u.Zhenqi));
    }

    /// <summary>
    /// Ten more zhenqi records are added before login, so both histories have a second page.
    /// </summary>
    [Fact]
    public void HistoriesAskForTheNextPageOnceWhenLoadMoreIsTappedTwice()
    {
        using GameRun game = Open("JieshaoPanelBtn", out User u, before: x =>
            x.ZhenqiToWesRecords.AddRange(Enumerable.Range(1, 10).Select(i => new ExchangeRecord { Num = i, CreateTime = 1765000000 + i })));
        // Checks that the rows equal all of the player's records: a page asked for twice would add
        // its rows again and overshoot. For zhenqi, the 3 earlier records plus the 10 added make
        // 13, that is, 10 on the first page and 3 on the next.
        void TapLoadMoreTwice(string hubButton, string exchangePanel, string listPanel, int records)
        {
            game.Click(Hub + hubButton);
            game.Click(P + exchangePanel + "/DetailBtn");
            string list = P + listPanel + "/ScrollView/Viewport/Content";
            Assert.Equal(10, Rows(game.Show(list)));
            // the second tap comes while the next page is on its way
            game.Host.Click(list + "/LoadMorePanel(Clone)/Text");
            game.Host.Click(list + "/LoadMorePanel(Clone)/Text");
            // Host.Click does not wait for the reply, which lets both taps land first; Settle then
            // lets the page arrive before counting.
            game.Host.Settle();
            Assert.Equal(records, Rows(game.Show(list)));
            // Backs out of both panels, so the next call starts again from the hub.
            game.Click(P + listPanel + "/UpBg/BackBtn");
            game.Click(P + exchangePanel + "/UpBg/BackBtn");
        }
        TapLoadMoreTwice("UnLockneili", "NeiliChangeWESPanel(Clone)", "NeiliChangeListPanel(Clone)", u.NeiliToWesRecords.Count);
        TapLoadMoreTwice("UnLockZhenqi", "ZhenqiChangeWESPanel(Clone)", "zhenqiChangeListPanel(Clone)", u.ZhenqiToWesRecords.Count);
    }

    [Fact]
    public void ZhenqiToThePartnerWalletSetsThePasswordFirstThenMovesTheBalance()
    {
        using GameRun game = Open("ReInPanelBtn", out User u);
        string panel = P + "ReInPanel(Clone)/";
        // Confirmkuang comes first on this panel; its SureBtn leads here to setting a pay
        // password, since this player has no partner account yet.
        game.Click(panel + "Confirmkuang/SureBtn");
        game.Type(panel + "Bg/InputPasswordBg/InputPass", "135790");
        game.Type(panel + "Bg/InputPasswordBg/ReInputPass", "135791");
        game.Click(panel + "Bg/InputPasswordBg/SureBtn");
        Assert.Contains("\"两次密码输入不一致\"", game.Show(Prompt));
        game.Type(panel + "Bg/InputPasswordBg/ReInputPass", "135790");
        game.Click(panel + "Bg/InputPasswordBg/SureBtn");
        // Setting the password also syncs: IsSync becomes 1, and the partner account exists.
        Assert.Equal(("135790", 1, true), (u.PayPassword, u.IsSync, u.XfwAccount));
        Assert.Contains("ChangeXFBg/Image/Text \"350\"", game.Show(panel.TrimEnd('/')));

        // 351 is one more than the 350 zhenqi held, so it is refused.
        game.Type(panel + "Bg/ChangeXFBg/NumInput", "351");
        game.Click(panel + "Bg/ChangeXFBg/SureBtn");
        Assert.Contains("\"兑换数量不能大于已拥有的真气值\"", game.Show(Prompt));
        game.Type(panel + "Bg/ChangeXFBg/NumInput", "50");
        game.Click(panel + "Bg/ChangeXFBg/SureBtn");
        Assert.Contains("\"转入成功\"", game.Show(Prompt));
        // 50 of 350 leaves 300, and the home header shows it too.
        Assert.Equal(300m, u.Zhenqi);
        Assert.Contains("ZhenqiText \"300\"", game.Show(Home + "UserInfo"));
    }

    [Fact]
    public void NeiliToThePartnerWalletSyncsAnExistingAccountThenMovesTheBalance()
    {
        using GameRun game = Open("ReInNeiliPanelBtn", out User u, before: x => x.XfwAccount = true);
        // The player already has a partner account, so Confirmkuang's SureBtn syncs at once and no
        // password is asked for.
        string panel = P + "ReInNeiliPanel(Clone)/";
        game.Click(panel + "Confirmkuang/SureBtn");
        Assert.Contains("\"账户同步成功\"", game.Show(Prompt));
        Assert.Equal(1, u.IsSync);

        game.Type(panel + "Bg/ChangeXFBg/NumInput", "300");
        game.Click(panel + "Bg/ChangeXFBg/SureBtn");
        // 300 of 1200.5 neili leaves 900.5, and the transfer is recorded as neili 300.
        Assert.Equal(900.5m, u.GameNeili);
        Assert.Equal(("neili", 300m), (u.XfwRecords[0].Type, u.XfwRecords[0].Num));
        Assert.Contains("NeiliText \"900.5\"", game.Show(Home + "UserInfo"));
    }

    [Fact]
    public void NeiliToAPartnerWalletAddressAfterAPasswordOfSixCharacters()
    {
        using GameRun game = Open("ChangeXFPanelBtn", out User u);
        string panel = P + "ChangeXFPanel(Clone)/";
        game.Click(panel + "Confirmkuang/SureBtn");
        // Five characters are refused, and no pay password is stored.
        game.Type(panel + "Bg/InputPasswordBg/InputPass", "12345");
        game.Type(panel + "Bg/InputPasswordBg/ReInputPass", "12345");
        game.Click(panel + "Bg/InputPasswordBg/SureBtn");
        Assert.Contains("\"密码至少六位\"", game.Show(Prompt));
        Assert.NotEqual("12345", u.PayPassword);
        game.Type(panel + "Bg/InputPasswordBg/InputPass", "654321");
        game.Type(panel + "Bg/InputPasswordBg/ReInputPass", "654321");
        game.Click(panel + "Bg/InputPasswordBg/SureBtn");

        game.Type(panel + "Bg/ChangeXFBg/NumInput", "100");
        game.Type(panel + "Bg/ChangeXFBg/AddressInput", "0xABC123");
        game.Click(panel + "Bg/ChangeXFBg/SureBtn");
        Assert.Contains("\"兑换成功\"", game.Show(Prompt));
        // 100 of 1200.5 leaves 1100.5, and the record keeps the typed wallet address.
        Assert.Equal(1100.5m, u.GameNeili);
        Assert.Equal(("neili", 100m, "0xABC123"), (u.XfwRecords[0].Type, u.XfwRecords[0].Num, u.XfwRecords[0].Wallet));
        Assert.Contains("NeiliText \"1100.5\"", game.Show(Home + "UserInfo"));
    }

    [Fact]
    public void ZhenqiToAPartnerWalletAddressWhenAlreadySynced()
    {
        using GameRun game = Open("ChangeZhenqiPanelBtn", out User u, before: x => { x.IsSync = 1; x.XfwAccount = true; });
        // The player is already synced and has an account, so the panel opens straight at the
        // amount form without Confirmkuang.
        string panel = P + "ChangeZhenqiPanel(Clone)/";
        Assert.DoesNotContain("Confirmkuang", game.Show(panel.TrimEnd('/')));
        game.Type(panel + "Bg/ChangeXFBg/NumInput", "1.5");
        // A fraction is not taken here: the tap throws FormatException, which reaches the console
        // in Debug.LogException's one-line form.
        Assert.Contains("Exception: System.FormatException", GameRun.Printed(() => game.Click(panel + "Bg/ChangeXFBg/SureBtn")));
        game.Type(panel + "Bg/ChangeXFBg/NumInput", "-5");
        game.Type(panel + "Bg/ChangeXFBg/AddressInput", "0xZQ-01");
        game.Click(panel + "Bg/ChangeXFBg/SureBtn");
        // A negative amount gets the same refusal as an empty one.
        Assert.Contains("\"兑换数量不能为空\"", game.Show(Prompt));
        game.Type(panel + "Bg/ChangeXFBg/NumInput", "400");
        game.Click(panel + "Bg/ChangeXFBg/SureBtn");
        // 400 is more than the 350 held.
        Assert.Contains("\"兑换数量不能大于已拥有的真气值\"", game.Show(Prompt));
        game.Type(panel + "Bg/ChangeXFBg/NumInput", "40");
        game.Click(panel + "Bg/ChangeXFBg/SureBtn");
        // 40 of 350 leaves 310, sent to the typed address.
        Assert.Equal(310m, u.Zhenqi);
        Assert.Equal(("zhenqi", "0xZQ-01"), (u.XfwRecords[0].Type, u.XfwRecords[0].Wallet));
        Assert.Contains("ZhenqiText \"310\"", game.Show(Home + "UserInfo"));
    }

    [Fact]
    public void PartnerWalletPageOpensAfterThePasswordIsSetAndDirectlyThereafter()
    {
        using GameRun game = Open("AuctionPanelBtn", out User u);
        // This flow starts from the XFW entry on the auction hub.
        string panel = P + "IntoXFoundPanel(Clone)/";
        game.Click(P + "AuctionPanel(Clone)/Bg/Content/XFWBg/AuctionBtn");
        game.Click(panel + "Confirmkuang/SureBtn");
        game.Type(panel + "Bg/InputPasswordBg/InputPass", "654321");
        game.Type(panel + "Bg/InputPasswordBg/ReInputPass", "654320");
        game.Click(panel + "Bg/InputPasswordBg/SureBtn");
        Assert.Contains("\"两次密码输入不一致\"", game.Show(Prompt));
        game.Type(panel + "Bg/InputPasswordBg/ReInputPass", "654321");
        // Setting the password opens the wallet page in a web view with the player's token;
        // Printed returns the console output of the tap, where the StartWebView line shows.
        string page = "StartWebView(https://wallet.partnerwallet.example/?token=" + u.Token;
        Assert.Contains(page, GameRun.Printed(() => game.Click(panel + "Bg/InputPasswordBg/SureBtn")));
        Assert.Equal(("654321", 1), (u.PayPassword, u.IsSync));

        game.Click(panel + "UpBg/BackBtn");
        // Once the password is set, the entry opens the page at once, with no password form.
        Assert.Contains(page, GameRun.Printed(() => game.Click(P + "AuctionPanel(Clone)/Bg/Content/XFWBg/AuctionBtn")));
        Assert.DoesNotContain("InputPasswordBg", game.Show(panel.TrimEnd('/')));
    }

    [Fact]
    public void VouchersBindAPromotionAccountAndExchangeToNeili()
    {
        using GameRun game = Open("DuihuanQuanPanelBtn", out User u);
        string panel = P + "DuihuanQuanPanel(Clone)/";
        // TG8001 with a wrong password is refused; 888888 binds it and shows its 120 vouchers.
        game.Type(panel + "Bg/BindIdentityBg/IDField", "TG8001");
        game.Type(panel + "Bg/BindIdentityBg/PasswordField", "000000");
        game.Click(panel + "Bg/BindIdentityBg/SureBtn");
        Assert.Contains("\"推广账号或密码错误\"", game.Show(Prompt));
        game.Type(panel + "Bg/BindIdentityBg/PasswordField", "888888");
        game.Click(panel + "Bg/BindIdentityBg/SureBtn");
        Assert.Contains("DuihuanBg/NeiliText \"内力券：120\"", game.Show(panel.TrimEnd('/')));

        game.Click(panel + "Bg/DuihuanBg/SureBtn");
        game.Type(panel + "duihuanKuang/bg/duihuanField", "121");
        game.Host.Settle(); // the panel reads the field in Update
        game.Click(panel + "duihuanKuang/bg/SureBtn");
        // 121 is one more than the 120 held, so it is refused.
        Assert.Contains("\"您的内力券不足，请重新输入！\"", game.Show(Prompt));
        game.Type(panel + "duihuanKuang/bg/duihuanField", "20");
        game.Host.Settle(); // the panel reads the field in Update
        game.Click(panel + "duihuanKuang/bg/SureBtn");
        Assert.Contains("DuihuanBg/NeiliText \"内力券：100\"", game.Show(panel.TrimEnd('/')));
        // 20 vouchers become 20 neili: the account drops to 100, and neili rises from 1200.5 to
        // 1220.5.
        Assert.Equal((100, 1220.5m), (game.Api.State.PromAccounts[0].Balance, u.GameNeili));
        game.Click(panel + "UpBg/BackBtn");
        Assert.Contains("NeiliText \"1220.5\"", game.Show(Home + "UserInfo"));
    }

    [Fact]
    public void VouchersAskToBindAgainWhenTheAccountPasswordChanged()
    {
        using GameRun game = Open("DuihuanQuanPanelBtn", out User u, before: x => { x.PromUserCode = "TG8002"; x.PromPassword = "old111"; });
        // The player arrives bound to TG8002 with a password that no longer matches, so the panel
        // opens on the rebind message with the id filled in.
        string panel = P + "DuihuanQuanPanel(Clone)/";
        Assert.Contains("\"密码错误，请更新绑定的密码！\"", game.Show(Prompt));
        Assert.Contains("IDField [input \"TG8002\"]", game.Show(panel.TrimEnd('/')));
        game.Type(panel + "Bg/BindIdentityBg/PasswordField", "666666");
        game.Click(panel + "Bg/BindIdentityBg/SureBtn");
        // With the new password, the binding holds and shows that account's 40 vouchers.
        Assert.Contains("DuihuanBg/NeiliText \"内力券：40\"", game.Show(panel.TrimEnd('/')));
    }

    [Fact]
    public void RechargePackageOpensTheBillingPageAndThePaidNeiliShowsAtHome()
    {
        using GameRun game = Open("PayPanelBtn", out User u);
        string panel = P + "PayPanel(Clone)/";
        // Until a package is chosen, its buy button is disabled, and Host.Click says so.
        Assert.Equal("button is disabled: " + panel + "Bg/ItemBg01/SureBtn", game.Host.Click(panel + "Bg/ItemBg01/SureBtn"));
        game.Click(panel + "Bg/ItemBg01");
        string log = GameRun.Printed(() => game.Click(panel + "Bg/ItemBg01/SureBtn"));
        Assert.Contains("UpBg/Text \"武功秘籍\"", game.Show(P + "ShopWebPanel(Clone)"));
        // Takes the URL from the printed StartWebView line: the run of non-space characters before
        // the first comma and space.
        string url = Regex.Match(log, @"StartWebView\((\S+), ").Groups[1].Value;
        // It names package 262, the player's token and id 1001.
        Assert.EndsWith("/id/262/token/" + u.Token + "/user_id/1001", url);

        // The phone's web view loads the page, which opens the order; the test's own call pays it.
        new HttpClient().GetStringAsync(game.Api.BaseUrl + new Uri(url).AbsolutePath).Wait();
        // Single needs loading the page to have made exactly one order, which is then marked paid.
        lock (game.Api.State) game.Api.SetRechargePaid(game.Api.State.RechargeOrders.Single().No);
        game.Click(P + "ShopWebPanel(Clone)/UpBg/BackBtn");
        game.Click(panel + "Bg/CloseBtn");
        // The package adds 60 neili, so 1200.5 shows as 1260.5 once the panel is closed.
        Assert.Contains("NeiliText \"1260.5\"", game.Show(Home + "UserInfo"));
    }
}
