// Auctions and shipping addresses, reached from home through the auction hub: the hub, the hall
// with its countdown, a lot's detail and bids, the won lots, the shipping form and view, the
// address list with add, edit and pick.
using System;
using System.Linq;
using Xunit;

public class AuctionTests
{
    /// <summary>
    /// Paths of the panels under test: the hub, its hall, a lot's detail, the won lots, the address
    /// list and its first row, the address editor, and the shipping form.
    /// </summary>
    const string Hub = "Canvas/Panel/AuctionPanel(Clone)/";
    const string Hall = "Canvas/Panel/NeiliAuctionPanel(Clone)/";
    const string Info = "Canvas/Panel/AuctionInfoPanel(Clone)/";
    const string Won = "Canvas/Panel/MyAuctionCountInfoPanel(Clone)/";
    const string List = "Canvas/Panel/GetAddressList(Clone)/";
    const string Row = List + "ImageBg/ScrollView/Viewport/Content/AddressBg(Clone)/";
    const string Edit = "Canvas/Panel/TakeOverAddressPanel(Clone)/";
    const string Form = "Canvas/Panel/SetPanel(Clone)/";

    /// <summary>
    /// before runs after the login but ahead of the first hall load, so the hall already sees
    /// whatever it changed.
    /// </summary>
    static GameRun OpenHall(Action<GameRun> before = null)
    {
        GameRun game = new GameRun().Login();
        before?.Invoke(game);
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/AuctionPanelBtn");
        game.Click(Hub + "Bg/Content/NeiliBg/AuctionBtn");
        return game;
    }

    static GameRun OpenLot()
    {
        GameRun game = OpenHall();
        // Opens the first lot in the running list, which is lot 1, as the later checks on
        // Lot(game, 1) show.
        game.Click(Hall + "AuctionBg/Content/Now/Now/AuctionItem(Clone)/AuctionBtn");
        return game;
    }

    /// <summary>Hall → my auctions → the first unshipped won lot (紫金葫芦, id 4) → the address list.</summary>
    static GameRun OpenAddressList()
    {
        GameRun game = OpenHall();
        game.Click(Hall + "AuctionBg/Content/Editor/myAuctionBtn");
        game.Click(Won + "BG_No/View/Content/MyAuctionGoodItem(Clone)");
        return game;
    }

    /// <summary>
    /// Single throws unless exactly one lot has the id.
    /// </summary>
    static AuctionLot Lot(GameRun game, int id) => game.Api.State.AuctionLots.Single(l => l.Id == id);

    /// <summary>
    /// 1001 is the id of the player that Login signs in.
    /// </summary>
    static User Player(GameRun game) => game.Api.State.UserById(1001);

    [Fact]
    public void HubShowsTheServersNeili()
    {
        using GameRun game = new GameRun().Login();
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/AuctionPanelBtn");
        // 1200.5 is the player's starting neili on the server, the same figure the exchange tests
        // start from.
        Assert.Contains("NeiliValue/NeiliText \"1200.5\"", game.Show(Hub));
    }

    [Fact]
    public void HallListsLotsAndRefreshesWhenACountdownEnds()
    {
        using GameRun game = OpenHall(g => { lock (g.Api.State) Lot(g, 1).EndTime = DateTime.Now.AddSeconds(2.5); });
        // Lot 1 now ends 2.5 seconds after this change.
        string shown = game.Show(Hall);
        Assert.Contains("neiliText \"88.1234\"", shown);
        Assert.Contains("Now/Now/AuctionItem(Clone)/Name \"青铜古剑\"", shown);
        // Real time is switched on so that the 2.5-second countdown truly runs out within the
        // 4-second wait; Settle then lets the refresh this sets off finish.
        game.Host.RealTime = true;
        game.Host.Wait(4);
        game.Host.RealTime = false;
        game.Host.Settle();
        // Once lot 1 has ended, the running list shows a lot with minutes left, and the ended list
        // holds a lot at 120, lot 1's price.
        Assert.Contains("Now/Now/AuctionItem(Clone)/TimeText \"0 天 0 小时 4 分", game.Show(Hall));
        game.Click(Hall + "AuctionBg/Content/BtnBg/BeforeBtn");
        Assert.Contains("AuctionItem_Over(Clone)/NeiliValue \"120\"", game.Show(Hall + "AuctionBg/Content/Before"));
    }

    [Fact]
    public void BidBecomesTheNewPrice()
    {
        using GameRun game = OpenLot();
        Assert.Contains("ItemInfoBg/PriceText \"120\"", game.Show(Info));
        game.Type(Info + "DownBg/InputPriceField", "130");
        // 130 meets the minimum the refusal test shows, 10 above the current 120.
        game.Click(Info + "DownBg/AuctionBtn");
        string shown = game.Show(Info);
        Assert.Contains("ItemInfoBg/PriceText \"130\"", shown);
        // The lot already had 2 bids, so this one makes 3.
        Assert.Contains("ItemInfoBg/CountText \"已出价3次\"", shown);
        Assert.Contains("RecordItemInfo(Clone)/Price \"130\"", shown);
        Assert.Equal(130m, Lot(game, 1).BidPrice);
    }

    [Fact]
    public void BidBelowTheCurrentPriceIsRefused()
    {
        using GameRun game = OpenLot();
        game.Type(Info + "DownBg/InputPriceField", "125");
        game.Click(Info + "DownBg/AuctionBtn");
        string shown = game.Show(Info);
        Assert.Contains("AuctionPromp/Text \"出价不能低于130\"", shown);
        Assert.Contains("ItemInfoBg/PriceText \"120\"", shown);
        // 125 is below the 130 minimum, so the price stays at 120 and no bid is added.
        Assert.Equal(2, Lot(game, 1).Bids.Count);
    }

    [Fact]
    public void WonLotsAreListedAndTheChosenLotGoesToTheAddressList()
    {
        using GameRun game = OpenHall();
        game.Click(Hall + "AuctionBg/Content/Editor/myAuctionBtn");
        string shown = game.Show(Won);
        // BG_No holds won lots that are not yet shipped, BG_Yes the shipped ones.
        Assert.Contains("BG_No/View/Content/MyAuctionGoodItem(Clone)/Name \"紫金葫芦\"", shown);
        Assert.Contains("BG_No/View/Content/MyAuctionGoodItem(Clone)/Name \"夜明珠\"", shown);
        Assert.Contains("BG_Yes/View/Content/MyAuctionGoodItem(Clone)/fahuoBg/Text \"已发货\"", shown);
        game.Click(Won + "BG_No/View/Content/MyAuctionGoodItem(Clone)");
        shown = game.Show(List);
        // The address list carries the chosen lot's id 4 and a type of 0.
        Assert.Contains("Textid \"4\"", shown);
        Assert.Contains("TypeText \"0\"", shown);
    }

    [Fact]
    public void ShippingFormIsSavedAndShownInShippingInfo()
    {
        using GameRun game = new GameRun().Login();
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/SetPanelBtn");
        game.Type(Form + "NameField", "李逍遥");
        game.Type(Form + "AddressField", "浙江省杭州市西湖区余杭塘路1号");
        game.Click(Form + "SaveBtn");
        // Without a mobile number, the form is refused and nothing is stored.
        Assert.Contains("Promp/Text \"请填写完整的收货信息\"", game.Show(Form));
        Assert.Null(Player(game).BidShipping);
        game.Type(Form + "MobileField", "13800000001");
        game.Click(Form + "SaveBtn");
        Assert.Contains("Promp/Text \"保存成功\"", game.Show(Form));
        game.Click(Form + "UpBg/BackBtn");
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/ShippingInfoPanelBtn");
        string shown = game.Show("Canvas/Panel/ShippingInfoPanel(Clone)");
        Assert.Contains("Bg/numBg/num \"13800000001\"", shown);
        Assert.Contains("Bg/addressBg/address \"浙江省杭州市西湖区余杭塘路1号\"", shown);
    }

    [Fact]
    public void AddressEditChangesThatAddressAndAddMakesANewOne()
    {
        using GameRun game = OpenAddressList();
        game.Click(Row + "EditBtn");
        // Edit fills the form with the first row's saved address.
        Assert.Contains("NameInput [input \"李逍遥\"]", game.Show(Edit));
        game.Type(Edit + "PhoneInput", "13800000009");
        game.Click(Edit + "SureBtn");
        Assert.Contains("PhoneText \"13800000009\"", game.Show(List));
        game.Click(List + "AddBtn");
        game.Type(Edit + "NameInput", "韩菱纱");
        game.Type(Edit + "PhoneInput", "13700000003");
        game.Type(Edit + "AddressInput1", "山东");
        game.Type(Edit + "AddressInput2", "济南");
        game.Type(Edit + "AddressInput3", "历下区泉城路8号");
        game.Click(Edit + "SureBtn");
        // The three address parts come back joined, with the province and city suffixes added to
        // the first two.
        Assert.Contains("AdressText \"山东省济南市历下区泉城路8号\"", game.Show(List));
        var addresses = Player(game).ShippingAddresses;
        // The edited address keeps its place first, the untouched one stays second, and the new
        // one is appended.
        Assert.Equal(new[] { "13800000009", "13900000002", "13700000003" }, addresses.Select(a => a.Mobile));
        Assert.Equal("李逍遥", addresses[0].Name);
    }

    [Fact]
    public void PickedAddressShipsTheWonLot()
    {
        using GameRun game = OpenAddressList();
        // Host.Click returns what the tap did; for a toggle, the result starts with toggled.
        Assert.StartsWith("toggled", game.Host.Click(Row + "Toggle"));
        game.Click(List + "SureBtn");
        Assert.Contains("\"提交成功，等待发货\"", game.Show("Canvas/PromptMessagePanel"));
        Assert.Contains("BG_Yes/View/Content/MyAuctionGoodItem(Clone)/fahuoBg/Text \"待发货\"", game.Show(Won));
        // Shipping sets lot 4's IsShipping to "3" and ShippingId to 1, and the lot moves to BG_Yes
        // as awaiting shipment.
        Assert.Equal(("3", 1), (Lot(game, 4).IsShipping, Lot(game, 4).ShippingId));
    }

    [Fact]
    public void ShippingWithoutAPickedAddressIsRefused()
    {
        using GameRun game = OpenAddressList();
        game.Click(List + "SureBtn");
        Assert.Contains("\"请选择收货地址\"", game.Show("Canvas/PromptMessagePanel"));
        // With no address picked, the lot stays at IsShipping "0".
        Assert.Equal("0", Lot(game, 4).IsShipping);
    }
}
