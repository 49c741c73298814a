// The treasure hunt, reached from home through the auction hub: the lobby, an item's detail,
// lucky numbers and paying, the player's records with their numbers, a won order's address.
using System.Linq;
using Xunit;

public class HuntTests
{
    /// <summary>
    /// Panel roots of the hunt screens. Tests append child paths to them.
    /// </summary>
    const string Lobby = "Canvas/Panel/NeiliBrokeOutPanel(Clone)/";
    const string Detail = "Canvas/Panel/DetailPanel(Clone)/";
    const string Rand = "Canvas/Panel/RandNumPanel(Clone)/";
    const string Records = "Canvas/Panel/PurChaseHistoryPanel(Clone)/";
    const string Deliver = "Canvas/Panel/DeliverGoodsPanel(Clone)/";
    /// <summary>
    /// Text of the prompt toast, where payment and address results appear.
    /// </summary>
    const string Toast = "Canvas/PromptMessagePanel/Bg/Text";

    /// <summary>
    /// Logs in and opens the hunt lobby through the auction hub. The helpers return a live run,
    /// which the calling test disposes with using.
    /// </summary>
    static GameRun OpenLobby()
    {
        GameRun game = new GameRun().Login();
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/AuctionPanelBtn");
        game.Click("Canvas/Panel/AuctionPanel(Clone)/Bg/Content/BaofaBg/AuctionBtn");
        return game;
    }

    /// <summary>
    /// Opens the detail page of the first live item in the lobby.
    /// </summary>
    static GameRun OpenDetail()
    {
        GameRun game = OpenLobby();
        game.Click(Lobby + "Bg/Content/NewItemScroll/Content/QianggouItem(Clone)/SureBtn");
        return game;
    }

    /// <summary>
    /// Opens the player's hunt records from the lobby.
    /// </summary>
    static GameRun OpenRecords()
    {
        GameRun game = OpenLobby();
        game.Click(Lobby + "Bg/Content/EditorBg01/KnapsackBtn");
        return game;
    }

    [Fact]
    public void LobbyShowsBalanceLiveItemsAndWinners()
    {
        using GameRun game = OpenLobby();
        string shown = game.Show(Lobby);
        // The shown balance is the seeded WES balance of user 1001.
        Assert.Contains("ValueText \"88.1234\"", shown);
        Assert.Contains("QianggouItem(Clone)/ItemInfoText \"iPhone 15 Pro 256G\"", shown);
        Assert.Contains("\"总需： 50 份\"", shown);
        Assert.Contains("\"夺宝进度：16%\"", shown);
        Assert.Contains("BaofaRankItem(Clone)/ItemInfoText \"罗技机械键盘\"", shown);
        Assert.Contains("BaofaRankItem(Clone)/Num/Image04/Text \"0\"", shown);
        Assert.Contains("BaofaRankItem(Clone)/Num/Image05/Text \"3\"", shown);
        // The winner announcement rolls in only as time passes, so two seconds are waited before
        // it is read.
        game.Host.Wait(2);
        Assert.Contains("恭喜玩家 独孤求败 参与WES夺宝，夺得 罗技机械键盘 !", game.Show(Lobby + "Bg/Content/RankItemScroll/RollingBg/bg/Text"));
    }

    [Fact]
    public void ItemDetailShowsSharesAndPrice()
    {
        using GameRun game = OpenDetail();
        string shown = game.Show(Detail);
        Assert.Contains("Bg/ItemInfoText \"iPhone 15 Pro 256G\"", shown);
        // Worked numbers: a value of 1000 WES at 10 WES a share gives 100 shares. With 40% taken,
        // 60 are left.
        Assert.Contains("Bg/PriceText \"价值：1000 WES\"", shown);
        Assert.Contains("Bg/ProgressText \"40%\"", shown);
        Assert.Contains("Bg/ResidueText \"60\"", shown);
        Assert.Contains("Bg/NeiliNumBg/Text \" *10WES/份\"", shown);
    }

    [Fact]
    public void SharesCountedWhileHoldingPlusArePickedAndPaidFromTheBalance()
    {
        using GameRun game = OpenDetail();
        // Holding plus for half a second must raise the share count to 5.
        game.Host.Command("hold " + Detail + "Bg/NeiliNumBg/SumBtn 0.5");
        Assert.Contains("NumText \"5\"", game.Show(Detail + "Bg/NeiliNumBg"));
        game.Click(Detail + "Bg/ShopBtn");
        // Buying opens the lucky-number page, and refreshing picks the numbers. The server must
        // then hold five numbers, one per share, matching the page.
        game.Click(Rand + "Bg/RefreshBtn");
        User u = game.Api.State.UserById(1001);
        string held = u.YygHeld[1];
        Assert.Equal(5, held.Split(',').Length);
        Assert.Contains("Bg/NumsText \"" + held + "\"", game.Show(Rand));
        // 5 shares at 10 WES each cost 50 WES.
        Assert.Contains("Bg/NeiliText \"50 WES\"", game.Show(Rand));
        game.Click(Rand + "Bg/SureBtn");
        Assert.Contains("\"支付成功!\"", game.Show(Toast));
        // After paying, 88.1234 - 50 leaves 38.1234, and the order stores exactly the held
        // numbers.
        Assert.Equal(38.1234m, u.Wes);
        Assert.Contains(game.Api.State.YygOrders, o => o.UserId == 1001 && o.GoodsId == 1 && o.SelectNum == held);
        // The five shares bought lower the remaining count on the detail page from 60 to 55.
        Assert.Contains("Bg/ResidueText \"55\"", game.Show(Detail));
    }

    [Fact]
    public void PayBeyondTheBalanceIsRefused()
    {
        using GameRun game = OpenDetail();
        User u = game.Api.State.UserById(1001);
        // The write is done under a lock on the state. 5 WES is below the 10 WES price of a single
        // share.
        lock (game.Api.State) u.Wes = 5;
        int orders = game.Api.State.YygOrders.Count;
        game.Click(Detail + "Bg/ShopBtn");
        game.Click(Rand + "Bg/SureBtn");
        Assert.Contains("\"WES余额不足!\"", game.Show(Toast));
        // A refused payment leaves both the balance and the order count unchanged.
        Assert.Equal(5m, u.Wes);
        Assert.Equal(orders, game.Api.State.YygOrders.Count);
    }

    [Fact]
    public void RecordsShowWonLostOngoingAndTheirNumbers()
    {
        using GameRun game = OpenRecords();
        string shown = game.Show(Records);
        // A won order shows its single lucky number and its shipped status. Lost and ongoing
        // orders appear in their own lists.
        Assert.Contains("SucBg/Content/QianggouSucItem(Clone)/NumText \"幸运号：100007\"", shown);
        Assert.Contains("SucBg/Content/QianggouSucItem(Clone)/DeliverBtn/Text \"已发货\"", shown);
        Assert.Contains("FailBg/Content/QianggouSucItem(Clone)/ItemInfoText \"Kindle 青春版\"", shown);
        Assert.Contains("UnderWayBg/Content/UnderWayItem(Clone)/NumBg/NumBtn \"100008,100009\"", shown);
        // Tapping a won order lists all its numbers, with the lucky one wrapped in a color tag.
        game.Click(Records + "SucBg/Content/QianggouSucItem(Clone)");
        Assert.Contains("Bg/NumText \"100006,<color=#ff0000b4>100007</color>,100008\"", game.Show("Canvas/Panel/ShowNumsPanel(Clone)"));
    }

    [Fact]
    public void WonOrderTakesADeliveryAddress()
    {
        using GameRun game = OpenRecords();
        game.Click(Records + "SucBg/Content/QianggouSucItem(Clone)/DeliverBtn");
        game.Type(Deliver + "SetBg/NameField", "李逍遥");
        game.Type(Deliver + "SetBg/PhoneField", "13800000001");
        // Submitting while the address field is still empty is refused, and the order's address
        // stays null.
        game.Click(Deliver + "SetBg/SureBtn");
        Assert.Contains("\"请填写完整信息！\"", game.Show(Toast));
        YygOrder order = game.Api.State.YygOrders.First(o => o.Id == 1);
        Assert.Null(order.Address);
        game.Type(Deliver + "SetBg/AdressField", "余杭镇客栈");
        game.Click(Deliver + "SetBg/SureBtn");
        Assert.Contains("\"地址保存成功\"", game.Show(Toast));
        Assert.Equal("余杭镇客栈", order.Address.Address);
        // Saving the address also sets the order's IsShipping to 3.
        Assert.Equal(3, order.IsShipping);
    }
}
