using Basic.Managers;
using Xunit;

// J1 offline: when the connection drops (closed, not by the game), the offline notice shows; closing it connects again.
// (The offline notice is the UI module's, which logging in again (LoginHelper.ReLogin) removes with the other modules.)
[Collection("game")]
public class SocketDropTests
{
    private readonly GameFixture _game;

    public SocketDropTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void ALostConnectionShowsTheNoticeAndItsOkConnectsAgain()
    {
        SocketManager.instance.socket.Close(false);
        try
        {
            GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "The connection to the server was lost.", "the offline notice shows");
            Assert.False(SocketManager.instance.socket.Connected);
            _game.Click("GUI_Alert/btnOK");
            GameFixture.Expect(() => SocketManager.instance.socket.Connected && GameFixture.Active("GUI_Alert") == null, "the game connects again");
        }
        finally
        {
            if (!SocketManager.instance.socket.Connected) SocketManager.instance.Reconnect();
        }
    }
}
