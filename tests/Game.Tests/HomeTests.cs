/*
 * Drives a logged-in game through the home panel and compares what it renders with the API
 * server's state. It covers the player's name, neili and zhenqi, the announcement, the coin
 * prices, the ranking and the list of uncollected neili. It then checks how collecting one row,
 * and then all rows, moves neili into the balance. The ranking only picks up the new balance after
 * the home screen is reloaded.
 */
using System.Linq;
using Xunit;

public class HomeTests
{
    /// <summary>
    /// Root path of the home panel. Tests append child paths to it, and trim the trailing slash
    /// when showing the whole panel.
    /// </summary>
    const string Home = "Canvas/Panel/HomePanel(Clone)/";

    [Fact]
    public void HomeShowsThePlayersDataPricesAnnouncementRankingAndNeili()
    {
        using GameRun game = new GameRun().Login();
        // This is the server's own user object, so later asserts see the changes the server makes
        // through the UI.
        User u = game.Api.State.UserByMobile("13800000001");
        string home = game.Show(Home.TrimEnd('/'));

        Assert.Contains("UserInfo/NameText \"" + u.Nickname + "\"", home);
        Assert.Contains("UserInfo/NeiliText \"" + ApiServer.Num(u.GameNeili) + "\"", home);
        Assert.Contains("UserInfo/ZhenqiText \"" + ApiServer.Num(u.Zhenqi) + "\"", home);
        Assert.Contains("Announce/Text \"" + game.Api.State.Announcement.Description + "\"", home);
        Assert.Contains("Market/Content/Item0/Price1Text \"" + game.Api.State.CoinPrices[0].CurrentPrice + "\"", home);
        // The player is expected in the third ranking row, Item2.
        Assert.Contains("Rank/Content/Item2/NameText \"" + u.Nickname + "\"", home);
        Assert.Contains("Neili/Content/Item1/Text \"" + ApiServer.Num(u.UngetNeili[1].GameNeili) + "\"", home);
        Assert.Contains("Neili/CountText \"" + u.UngetNeili.Count + "\"", home);
        // Logging in also fills the static player info with the server's nickname.
        Assert.Equal(u.Nickname, PlayerInfoStatus.userinfo.Name);
    }

    [Fact]
    public void CollectingOneThenAllMovesNeiliToTheBalance()
    {
        using GameRun game = new GameRun().Login();
        User u = game.Api.State.UserByMobile("13800000001");
        decimal start = u.GameNeili;
        decimal first = u.UngetNeili[0].GameNeili;
        decimal all = u.UngetNeili.Sum(b => b.GameNeili);

        // Collecting the first row must add exactly its amount to the balance, update the home
        // text and remove that row.
        game.Click(Home + "Neili/Content/Item0");
        Assert.Equal(start + first, u.GameNeili);
        Assert.Contains("NeiliText \"" + ApiServer.Num(start + first) + "\"", game.Show(Home + "UserInfo"));
        Assert.DoesNotContain("Neili/Content/Item0", game.Show(Home + "Neili"));

        // The button collects every remaining row, so the balance ends at start plus the sum of
        // all rows and the count shows 0.
        game.Click(Home + "Neili/AllBtn");
        Assert.Empty(u.UngetNeili);
        Assert.Equal(start + all, u.GameNeili);
        Assert.Contains("NeiliText \"" + ApiServer.Num(start + all) + "\"", game.Show(Home + "UserInfo"));
        Assert.Contains("CountText \"0\"", game.Show(Home + "Neili"));

        // The ranking is loaded again when the home screen comes back.
        Assert.Contains("Item2/NeiliText \"" + ApiServer.Num(start) + "\"", game.Show(Home + "Rank"));
        // Opening the task panel and coming back reloads home. Only then does the ranking show
        // start plus all instead of start.
        game.Click(Home + "Nav/TaskPanelBtn");
        game.Click("Canvas/Panel/TaskPanel(Clone)/UpBg/BackBtn");
        Assert.Contains("Item2/NeiliText \"" + ApiServer.Num(start + all) + "\"", game.Show(Home + "Rank"));
    }
}
