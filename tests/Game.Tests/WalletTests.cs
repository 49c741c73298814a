/*
 * Each test logs in a fresh GameRun, opens the WES or MWES wallet panels, and checks the printed
 * text lines or the server's user record. Some tests add Transfer rows to the shared State under a
 * lock before the panel first loads, so the client fetches them. Others stop the API before a
 * click to check how the client handles a network error, using GameRun.Printed to capture the log.
 * The QR test writes a PPM image and points WEBCAM_PPM at it before the game starts, so scanning
 * reads that image.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZXing;
using ZXing.QrCode;

public class WalletTests
{
    const string P = "Canvas/Panel/";
    const string Wes = P + "WESPanel(Clone)/";
    const string Out = P + "OutWESPanel(Clone)/Bg/Content/";
    /// <summary>
    /// Row is the first saved-address row inside the withdrawal panel's address list.
    /// </summary>
    const string Row = Out + "AddressBg/ScrollVie/Viewport/Content/AddNewPrefab(Clone)/";
    const string Prompt = "Canvas/PromptMessagePanel";

    /// <summary>
    /// The user is handed out so tests can compare balances and records with what is shown.
    /// </summary>
    static GameRun OpenWes(out User u)
    {
        GameRun game = new GameRun().Login();
        u = game.Api.State.UserByMobile("13800000001");
        game.Click(P + "HomePanel(Clone)/Nav/WESPanelBtn");
        return game;
    }

    [Fact]
    public void WesWalletShowsBalanceFeeNoticeAndHistoryAndOpensTheFeePage()
    {
        using GameRun game = OpenWes(out User u);
        string wes = game.Show(Wes.TrimEnd('/'));
        // The balance 88.1234 is shown with two decimals as 88.12.
        Assert.Contains("HeadBg/nameBg/Text \"88.12\"", wes);
        Assert.Contains("HeadBg/rewordBg/Text \"2.5\"", wes);
        Assert.Contains("Text1 \"通证互转 赵灵儿\"", wes);
        Assert.Contains("Text1 \"转出0x9b8*****a1b0c\"", wes);
        Assert.Contains("Text4 \"成功\"", wes);
        Assert.Contains("Text3 \"+20\"", wes);

        game.Click(Wes + "Bg/Content/HeadBg/rewordBg");
        game.Click(P + "FeeRecordPanel(Clone)/UpBg/BackBtn");
        // After the fee page is closed, the history must still have exactly 3 rows; reloading must
        // not add them twice.
        Assert.Equal(3, game.Show(Wes.TrimEnd('/')).Split('\n').Count(l => l.Contains("/Text1 ")));
    }

    [Fact]
    public void FeePageFromTheWalletListsThePlayersOwnRecords()
    {
        // Each account must see only its own fees: for the first one, 0.4 + 0.6 + 1.5 = 2.5, the
        // fee total shown on the wallet head.
        foreach (var (phone, rows) in new[] { ("13800000001", "-0.4 -0.6 -1.5"), ("13800000003", "-0.3 -0.5") })
        {
            using GameRun game = new GameRun().Login(phone);
            game.Click(P + "HomePanel(Clone)/Nav/JieshaoPanelBtn");
            game.Click(P + "JieshaoPanel(Clone)/Bg/Content/propertyBg/WESBtn");
            game.Click(Wes + "Bg/Content/HeadBg/rewordBg");
            string fee = game.Show(P + "FeeRecordPanel(Clone)");
            // Split('"')[1] takes the quoted value of each Text3 line, in list order.
            Assert.Equal(rows, string.Join(" ", fee.Split('\n').Where(l => l.Contains("/Text3 ")).Select(l => l.Split('"')[1])));
        }
    }

    [Fact]
    public void MwesHistoryShowsItsRecords()
    {
        using GameRun game = new GameRun().Login();
        game.Click(P + "HomePanel(Clone)/Nav/JieshaoPanelBtn");
        game.Click(P + "JieshaoPanel(Clone)/Bg/Content/propertyBg/MWESBtn");
        string mwes = game.Show(P + "MWESPanel(Clone)");
        Assert.Contains("HeadBg/nameBg/Text \"10\"", mwes);
        Assert.Contains("Text1 \"通证互转 赵灵儿\"", mwes);
        Assert.Contains("Text1 \"购买秘籍\"", mwes);
        Assert.Contains("Text3 \"-3\"", mwes);
    }

    [Fact]
    public void LoadMoreRowShowsTheNextPageOnceOnly()
    {
        using GameRun game = new GameRun().Login();
        User u = game.Api.State.UserByMobile("13800000001");
        lock (game.Api.State)
            for (int i = 0; i < 22; i++)
            {
                u.Transfers.Add(new Transfer { Id = 100 + i, TokenType = "wes", Type = "0", Amout = 1, CreateTime = "2026-12-10 10:00:00" });
                u.Transfers.Add(new Transfer { Id = 200 + i, TokenType = "mwes", Type = "9", Amout = 1, CreateTime = "2026-12-10 10:00:00", ToAddress = u.WesAddress });
            }
        const string more = "Bg/Content/Panel/ScrollVie/Viewport/Content/LoadMorePanel(Clone)/Text";
        game.Click(P + "HomePanel(Clone)/Nav/WESPanelBtn");
        game.Click(Wes + more);
        // The second click goes through Host.Click with no settling in between, so it arrives
        // while the first load may still be pending; Settle then finishes all work.
        game.Host.Click(Wes + more);
        game.Host.Settle();
        Assert.Equal(20, game.Show(Wes.TrimEnd('/')).Split('\n').Count(l => l.Contains("/Text1 ")));
        game.Click(Wes + "UpBg/BackBtn");

        game.Click(P + "HomePanel(Clone)/Nav/JieshaoPanelBtn");
        game.Click(P + "JieshaoPanel(Clone)/Bg/Content/propertyBg/MWESBtn");
        game.Click(P + "MWESPanel(Clone)/" + more);
        game.Host.Click(P + "MWESPanel(Clone)/" + more);
        game.Host.Settle();
        Assert.Equal(20, game.Show(P + "MWESPanel(Clone)").Split('\n').Count(l => l.Contains("/Text1 ")));
    }

    [Fact]
    public void MwesHistoryShowsATransferWithoutAnAddress()
    {
        using GameRun game = new GameRun().Login();
        User u = game.Api.State.UserByMobile("13800000001");
        // This MWES row has no ToAddress; the panel must still show it as +2 next to the seeded
        // rows.
        lock (game.Api.State)
            u.Transfers.Add(new Transfer { Id = 100, TokenType = "mwes", Type = "3", Status = "1", Amout = 2, CreateTime = "2026-12-10 10:00:00", Fromuser = "1003", FromuserNickname = "赵灵儿" });
        game.Click(P + "HomePanel(Clone)/Nav/JieshaoPanelBtn");
        game.Click(P + "JieshaoPanel(Clone)/Bg/Content/propertyBg/MWESBtn");
        string mwes = game.Show(P + "MWESPanel(Clone)");
        Assert.Contains("Text3 \"+2\"", mwes);
        Assert.Contains("Text1 \"购买秘籍\"", mwes);
    }

    [Fact]
    public void MwesHistoryOnANetworkErrorStopsQuietly()
    {
        using GameRun game = new GameRun().Login();
        game.Click(P + "HomePanel(Clone)/Nav/JieshaoPanelBtn");
        // The API is stopped before the click that fetches MWES history, so that request fails.
        game.Api.Stop();
        string log = GameRun.Printed(() => game.Click(P + "JieshaoPanel(Clone)/Bg/Content/propertyBg/MWESBtn"));
        Assert.DoesNotContain("Exception", log);
        // No rows are shown and no exception appears in the printed log.
        Assert.DoesNotContain("Text1", game.Show(P + "MWESPanel(Clone)"));
    }

    [Fact]
    public void BothDepositPagesShowTheAddressWithItsQrPicture()
    {
        using GameRun game = OpenWes(out User u);
        game.Click(Wes + "Bg/Content/DownBtn/InBtn");
        Assert.Contains("TextBg/Text \"" + u.WesAddress + "\"", game.Show(P + "InWESPanel(Clone)"));
        // The QR picture is checked only by its texture being wider than 8 pixels.
        Assert.True(GameObject.Find(P + "InWESPanel(Clone)/Bg/Content/codeBg/twoCode").GetComponent<RawImage>().texture.width > 8);
        game.Click(P + "InWESPanel(Clone)/UpBg/BackBtn");
        game.Click(Wes + "UpBg/BackBtn");

        game.Click(P + "HomePanel(Clone)/Nav/JieshaoPanelBtn");
        game.Click(P + "JieshaoPanel(Clone)/Bg/Content/propertyBg/MWESBtn");
        game.Click(P + "MWESPanel(Clone)/Bg/Content/DownBtn/InBtn");
        Assert.Contains("TextBg/Text \"" + u.WesAddress + "\"", game.Show(P + "InMWESPanel(Clone)"));
        Assert.True(GameObject.Find(P + "InMWESPanel(Clone)/Bg/Content/codeBg/twoCode").GetComponent<RawImage>().texture.width > 8);
    }

    [Fact]
    public void WithdrawToASavedAddressAfterAddingOne()
    {
        using GameRun game = OpenWes(out User u);
        game.Click(Wes + "Bg/Content/DownBtn/OutBrn");
        game.Click(Row + "Btn");
        game.Type(P + "AddAdressPanel(Clone)/NameInput", "冷钱包");
        game.Type(P + "AddAdressPanel(Clone)/AdressInput", "0xabcdef0123456789abcdef0123456789abcdef01");
        game.Click(P + "AddAdressPanel(Clone)/SureBtn");
        // The new address is the last TokenAddresses entry, read under the State lock.
        lock (game.Api.State) Assert.Equal("0xabcdef0123456789abcdef0123456789abcdef01", u.TokenAddresses.Last().Address);
        Assert.Contains("AddressText \"0xabcdef0123456789abcdef0123456789abcdef01\"", game.Show(Out + "AddressBg"));

        // Host.Click returns "toggled" for a toggle, which confirms the row's toggle was hit.
        Assert.StartsWith("toggled", game.Host.Click(Row + "Toggle"));
        game.Type(Out + "NumInput", "8");
        game.Type(Out + "PassInput", "888888");
        // Settle lets the typed values take effect before the withdrawal is sent.
        game.Host.Settle();
        game.Click(Out + "OutBtn");

        Assert.Contains("提交成功，待人工审核", game.Show(Prompt));
        // 88.1234 − 8 = 80.1234 is taken at once, although the record is still waiting for review.
        Assert.Equal(80.1234m, u.Wes);
        Transfer t = u.Transfers.Last();
        // The expected ToAddress is the one typed in the other withdrawal tests, not the address
        // just added.
        Assert.Equal(("1", 8m, "0x1111aaaa2222bbbb3333cccc4444dddd5555eeee"), (t.Type, t.Amout, t.ToAddress));
        string wes = game.Show(Wes.TrimEnd('/'));
        Assert.Contains("HeadBg/nameBg/Text \"80.12\"", wes);
        Assert.Contains("Text4 \"审核中\"", wes);
    }

    [Fact]
    public void WithdrawOverTheBalanceAndAnAddressWithoutNameAreRefused()
    {
        using GameRun game = OpenWes(out User u);
        game.Click(Wes + "Bg/Content/DownBtn/OutBrn");
        game.Type(Out + "TextBg", "0x1111aaaa2222bbbb3333cccc4444dddd5555eeee");
        game.Type(Out + "NumInput", "100");
        game.Type(Out + "PassInput", "888888");
        game.Click(Out + "OutBtn");
        // 100 is more than the 88.1234 balance, so the balance stays the same and the button
        // stays.
        Assert.Contains("WES余额不足", game.Show(Prompt));
        Assert.Equal(88.1234m, u.Wes);
        Assert.Contains("OutBtn [button]", game.Show(Out.TrimEnd('/')));

        game.Click(Row + "Btn");
        game.Type(P + "AddAdressPanel(Clone)/AdressInput", "0xabc");
        game.Click(P + "AddAdressPanel(Clone)/SureBtn");
        Assert.Contains("昵称或节点地址不能为空！", game.Show(Prompt));
        // The address without a name is refused, so the count stays at the 2 seeded addresses.
        Assert.Equal(2, u.TokenAddresses.Count);
    }

    [Fact]
    public void WithdrawalOnANetworkErrorLeavesTheButtonToTryAgain()
    {
        using GameRun game = OpenWes(out User u);
        game.Click(Wes + "Bg/Content/DownBtn/OutBrn");
        game.Type(Out + "TextBg", "0x1111aaaa2222bbbb3333cccc4444dddd5555eeee");
        game.Type(Out + "NumInput", "8");
        game.Type(Out + "PassInput", "888888");
        game.Api.Stop();
        string log = GameRun.Printed(() => game.Click(Out + "OutBtn"));
        Assert.DoesNotContain("Exception", log);
        // The withdrawal button is still there, so the user can send again after the failure.
        Assert.Contains("OutBtn [button]", game.Show(Out.TrimEnd('/')));
    }

    [Fact]
    public void ScannedQrAddressFillsTheWithdrawalAddress()
    {
        const string address = "0xfeedbeef00112233445566778899aabbccddeeff";
        string ppm = Path.GetTempFileName();
        // ZXing encodes the address into a matrix of modules whose width and height are used
        // below.
        var m = new QRCodeWriter().encode(address, BarcodeFormat.QR_CODE, 0, 0);
        using (var f = File.Create(ppm))
        {
            int s = 4;
            // P6 is binary PPM: a header with width, height and 255 as the max value, then 3 bytes
            // per pixel.
            f.Write(System.Text.Encoding.ASCII.GetBytes("P6\n" + m.Width * s + " " + m.Height * s + "\n255\n"));
            for (int y = 0; y < m.Height * s; y++)
                for (int x = 0; x < m.Width * s; x++)
                    f.Write(m[x / s, y / s] ? new byte[3] : new byte[] { 255, 255, 255 });
        }
        // The variable is set before GameRun is created and cleared in finally, so no other test
        // sees the image.
        Environment.SetEnvironmentVariable("WEBCAM_PPM", ppm);
        try
        {
            using GameRun game = OpenWes(out User u);
            game.Click(Wes + "Bg/Content/DownBtn/OutBrn");
            game.Click(Out + "HeadBg/CodeBtn");
            // One second of game time, then Settle, gives the scanner time to read the image and
            // fill the field.
            game.Host.Wait(1);
            game.Host.Settle();
            Assert.Contains("TextBg [input \"" + address + "\"]", game.Show(Out.TrimEnd('/')));

            game.Type(Out + "NumInput", "3");
            game.Type(Out + "PassInput", "888888");
            game.Click(Out + "OutBtn");
            // The withdrawal then uses the scanned address as its ToAddress.
            Assert.Equal(address, u.Transfers.Last().ToAddress);
        }
        finally
        {
            Environment.SetEnvironmentVariable("WEBCAM_PPM", null);
            File.Delete(ppm);
        }
    }
}
