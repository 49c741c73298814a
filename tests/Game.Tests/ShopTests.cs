/*
 * Each test logs in a fresh GameRun, opens the shop either through the intro page's category list
 * or through the home nav, and checks the printed panel text. A purchase goes through Pay, which
 * opens the password field, types the password and confirms. The balances are then read straight
 * from the server's user, so the tests confirm both what was charged and what the player sees
 * afterward.
 */
using Xunit;

public class ShopTests
{
    const string Home = "Canvas/Panel/HomePanel(Clone)/Nav/";
    const string List = "Canvas/Panel/ShopPanel(Clone)/";
    const string Item = "Canvas/Panel/ShopItemPanel(Clone)/";

    /// <summary>
    /// The path goes home nav, then the intro page's shop button, then the category button named by
    /// the caller, such as QCBtn.
    /// </summary>
    static GameRun OpenCategory(string button)
    {
        GameRun game = new GameRun().Login();
        game.Click(Home + "JieshaoPanelBtn");
        game.Click("Canvas/Panel/JieshaoPanel(Clone)/DownButtonBg/ShopBtn");
        game.Click("Canvas/Panel/ShopAllPanel(Clone)/Scroll/Content/" + button);
        return game;
    }

    /// <summary>
    /// ChangeBtn has to be clicked before typing, because the password input is checked inside
    /// BgImg only after it.
    /// </summary>
    static void Pay(GameRun game, string password)
    {
        game.Click(Item + "ChangeBtn");
        game.Type(Item + "BgImg/PassInput", password);
        game.Click(Item + "BgImg/SureBtn");
    }

    [Fact]
    public void CategoryListsItsBooks()
    {
        using GameRun game = OpenCategory("QCBtn");
        string shown = game.Show(List);
        Assert.Contains("UpBg/Text \"轻功\"", shown);
        Assert.Contains("Name \"轻功·凌波微步\"", shown);
        Assert.Contains("Name \"轻功·梯云纵\"", shown);
        // A book from another category must not leak into this list.
        Assert.DoesNotContain("暗器", shown);
    }

    [Fact]
    public void BookIsBoughtWithThePaymentPasswordAndStartsTraining()
    {
        using GameRun game = OpenCategory("QCBtn");
        game.Click(List + "Item/ItemBG/View/Content/ItemBtn(Clone)");
        Assert.Contains("NameText \"凌波微步\"", game.Show(Item));
        User user = game.Api.State.UserByMobile("13800000001");

        // A wrong password gives the server's error prompt and leaves Mwes at 10.
        Pay(game, "111111");
        Assert.Contains("\"支付密码错误\"", game.Show("Canvas/PromptMessagePanel"));
        Assert.Equal(10m, user.Mwes);

        // The right password takes 3 Mwes (10 → 7), and the book then shows under training with a
        // count of 3.
        Pay(game, "888888");
        Assert.Equal(7m, user.Mwes);
        game.Click("Canvas/Panel/JieshaoPanel(Clone)/DownButtonBg/HomeBtn");
        game.Click(Home + "MyMijiPanelBtn");
        Assert.Contains("Count \"3 本\"", game.Show("Canvas/Panel/MyMijiPanel(Clone)/IngMijiBg/Content/IngMiji(Clone)"));
    }

    [Fact]
    public void MyBooksShowFinishedAndTrainingProgress()
    {
        using GameRun game = new GameRun().Login();
        game.Click(Home + "MyMijiPanelBtn");
        string books = "Canvas/Panel/MyMijiPanel(Clone)/";
        Assert.Contains("Name \"易筋经\"", game.Show(books + "MijiBg"));
        Assert.Contains("Name \"飞蝗石\"", game.Show(books + "IngMijiBg"));
        game.Click(books + "IngMijiBg/Content/IngMiji(Clone)");
        string shown = game.Show("Canvas/Panel/XiulianJinduPanel(Clone)/Bg/Content");
        Assert.Contains("Slider/Text \"37/100\"", shown);
        Assert.Contains("Slider/Text \"80/100\"", shown);
    }

    [Fact]
    public void BoughtPropShowsInThePurchaseRecords()
    {
        using GameRun game = new GameRun().Login();
        game.Click(Home + "ShopPanelBtn");
        // The list and the detail page show different description texts, so each assert reads its
        // own panel.
        Assert.Contains("Name \"服用后恢复一半内力\"", game.Show(List));
        game.Click(List + "Item/ItemBG/View/Content/ItemBtn(Clone)");
        Assert.Contains("DesText \"服用后恢复全部内力\"", game.Show(Item));
        // The seed Wes balance of 88.1234 (asserted in WalletTests) drops by 8 to 80.1234, the
        // same 8 that the record list shows as "8wes".
        Pay(game, "888888");
        Assert.Equal(80.1234m, game.Api.State.UserByMobile("13800000001").Wes);
        game.Click("Canvas/Panel/JieshaoPanel(Clone)/DownButtonBg/HomeBtn");
        game.Click(Home + "MyMijiRecordPanelBtn");
        string shown = game.Show("Canvas/Panel/MyMijiRecordPanel(Clone)/IngMijiBg/Content");
        Assert.Contains("Name \"大还丹\"", shown);
        Assert.Contains("Count \"8wes\"", shown);
        Assert.Contains("Name \"金钟罩\"", shown);
    }
}
