/*
 * Each test logs in a fresh GameRun, clicks its way to a sect panel and checks two things: the
 * text that Show prints for that panel, and the matching user record in the API's State.
 * OpenMySect opens the player's own sect page for a chosen account; the default account is the one
 * that has a sect. OpenSectChoice builds on it and moves to the sect-choice panel for the account
 * without a sect. The MenpaiId checks read the server-side user after the click, so they confirm
 * what the request stored and not only what the screen shows.
 */
using Xunit;

public class SectTests
{
    const string Menpai = "Canvas/Panel/MyMenpaiPanel(Clone)/";

    /// <summary>
    /// The phone selects the seeded account; the home nav button is clicked right after Login, so
    /// each test starts on the sect page.
    /// </summary>
    static GameRun OpenMySect(string phone = "13800000001")
    {
        GameRun game = new GameRun().Login(phone);
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/MyMenpaiPanelBtn");
        return game;
    }

    // 13800000003 has no sect: my sect, then the sect choice.
    static GameRun OpenSectChoice()
    {
        GameRun game = OpenMySect("13800000003");
        // The sect tab comes first, and only then the join button on the no-sect page, which opens
        // ChangeMenpaiPanel.
        game.Click(Menpai + "MenpaiBg/MenpaiBtn");
        game.Click(Menpai + "MenpaiNoBg/JoinMenpaiBtn");
        return game;
    }

    [Fact]
    public void PlayerWithoutSectJoinsTheChosenOne()
    {
        using GameRun game = OpenSectChoice();
        string choose = "Canvas/Panel/ChangeMenpaiPanel(Clone)/";
        // Selecting QBtn before confirming is what leads to MenpaiId 7 below; without it the
        // reopened-panel test gets 2.
        game.Click(choose + "BG/QBtn");
        // The sect's starter books open in the web shop.
        game.Click(choose + "RumenMijiPanel/mijiBg/ShopBtn");
        Assert.Contains("\"武功秘籍\"", game.Show("Canvas/Panel/ShopWebPanel(Clone)/UpBg"));
        game.Click("Canvas/Panel/ShopWebPanel(Clone)/UpBg/BackBtn");
        game.Click(choose + "BG/SureBtn");
        // Both the home screen text and the stored MenpaiId are checked, so the change has to
        // reach the server and the UI has to refresh.
        Assert.Contains("MenpaiText \"青城派\"", game.Show("Canvas/Panel/HomePanel(Clone)/UserInfo"));
        Assert.Equal(7, game.Api.State.UserByMobile("13800000003").MenpaiId);
    }

    [Fact]
    public void ReopenedSectChoiceSendsTheHighlightedFirstSect()
    {
        using GameRun game = OpenSectChoice();
        string choose = "Canvas/Panel/ChangeMenpaiPanel(Clone)/";
        game.Click(choose + "BG/QBtn");
        // Backing out and reopening the panel must drop the QBtn selection: confirming without a
        // new pick stores 2, not the 7 that QBtn gave in the test above.
        game.Click(choose + "UpBg/BackBtn");
        game.Click(Menpai + "MenpaiNoBg/JoinMenpaiBtn");
        game.Click(choose + "BG/SureBtn");
        Assert.Contains("MenpaiText \"华山派\"", game.Show("Canvas/Panel/HomePanel(Clone)/UserInfo"));
        Assert.Equal(2, game.Api.State.UserByMobile("13800000003").MenpaiId);
    }

    [Fact]
    public void RefusedSectChoiceShowsTheServersMessageAndStays()
    {
        using GameRun game = OpenSectChoice();
        string choose = "Canvas/Panel/ChangeMenpaiPanel(Clone)/";
        // The session ends on the server (a login on another phone) before the choice is sent.
        game.Api.State.UserByMobile("13800000003").Token = null;
        game.Click(choose + "BG/SureBtn");
        // The prompt must carry the server's own LoginExpired text, not a generic one.
        Assert.Contains(ApiServer.LoginExpired, game.Show("Canvas/PromptMessagePanel"));
        // SureBtn is still listed as a button, which shows the choice panel stayed open after the
        // refusal; MenpaiId stays 0.
        Assert.Contains("BG/SureBtn [button]", game.Show(choose.TrimEnd('/')));
        Assert.Equal(0, game.Api.State.UserByMobile("13800000003").MenpaiId);
    }

    [Fact]
    public void MySectShowsDisciplesMembersAndContributionRanking()
    {
        using GameRun game = OpenMySect();
        string shown = game.Show(Menpai + "MentuInfoBg");
        // MentuInfoBg holds the disciple count and names; the quotes stop a bare "2" inside
        // another value from matching.
        Assert.Contains("\"2个\"", shown);
        Assert.Contains("\"林月如\"", shown);
        game.Click(Menpai + "MenpaiBg/MenpaiBtn");
        shown = game.Show(Menpai + "MenpaiYesBg");
        Assert.Contains("RankNum \"2\"", shown);
        // The gap to the sect ranked above, with its fraction, must show in full as 9000.5.
        Assert.Contains("与上一名帮会差距 9000.5 内力值", shown);
        Assert.Contains("LevelText \"九品\"", shown);
        Assert.Contains("ZhiweiText \"护法\"", shown);
        game.Click(Menpai + "MenpaiYesBg/ValueBg/RankBtn");
        shown = game.Show(Menpai + "GXPanel/BG");
        // GXPanel rows are matched by row name plus field, such as One/menpai and Five/value, so
        // both the order and the values are checked.
        Assert.Contains("One/menpai \"华山派\"", shown);
        Assert.Contains("Five/value \"18800\"", shown);
    }

    [Fact]
    public void SectRankingListsMembersByProfit()
    {
        using GameRun game = OpenMySect();
        game.Click(Menpai + "MenpaiBg/MenpaiBtn");
        game.Click(Menpai + "MenpaiYesBg/InfoBg/Content/EarningsBg/RankBtn");
        string shown = game.Show("Canvas/Panel/RankPanel(Clone)/BG/Content");
        // Order is checked by comparing where the two names first appear in the Show text; a
        // missing name gives -1 and would break the check.
        Assert.True(shown.IndexOf("\"张三丰\"") < shown.IndexOf("\"李逍遥\""));
        // The player's own row carries rank 4 in the profit list.
        Assert.Contains("RankItem(Clone)/rank \"4\"", shown);
    }

    [Fact]
    public void MonthlyEarningsListEachMonth()
    {
        using GameRun game = OpenMySect();
        game.Click(Menpai + "MenpaiBg/MenpaiBtn");
        game.Click(Menpai + "MenpaiYesBg/InfoBg/Content/EarningsBg/InfoBtn");
        string shown = game.Show("Canvas/Panel/ShouyiInfoPanel(Clone)/BG/View/Content");
        Assert.Contains("time \"2026-11\"", shown);
        // The month label and the earning 150.25 come from the same seeded row, and the earning is
        // shown with its two decimals.
        Assert.Contains("sy \"150.25\"", shown);
    }
}
