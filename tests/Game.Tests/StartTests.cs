/*
 * Laying out the host without logging in must create MsgCenter and show the LoadPanel.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void MsgCenterStartsAndShowsLoadPanel()
    {
        using GameRun game = new GameRun();
        game.Host.Lay();
        Assert.NotNull(MsgCenter.Instance);
        Assert.NotNull(UnityEngine.GameObject.Find("Canvas/Panel/LoadPanel(Clone)").GetComponent<LoadPanel>());
    }
}
