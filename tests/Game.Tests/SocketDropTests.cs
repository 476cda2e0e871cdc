using Basic.Managers;
using Xunit;

// Offline: when the connection drops (closed, not by the game), the offline notice shows; closing it connects again
// and logs in again on the new connection (10001, answered; then the player's data asked again, 13001 among them).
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
        // The socket is closed from outside the game's own logic; the game has to notice the drop
        // itself.
        SocketManager.instance.socket.Close(false);
        // The first login's 10001 is already in the list, so the relogin is looked for only from
        // here.
        int sent = _game.requests.Count;
        try
        {
            GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "The connection to the server was lost.", "the offline notice shows");
            Assert.False(SocketManager.instance.socket.Connected);
            _game.Click("GUI_Alert/btnOK");
            GameFixture.Expect(() => SocketManager.instance.socket.Connected && GameFixture.Active("GUI_Alert") == null, "the game connects again");
            GameFixture.Expect(() => _game.requests.IndexOf(10001, sent) >= 0, "it logs in again");
            // 13001 is searched from the relogin's 10001 on, so it has to come after it.
            GameFixture.Expect(() => _game.requests.IndexOf(13001, _game.requests.IndexOf(10001, sent)) >= 0, "the relogin is answered: the player's data is asked again");
        }
        finally
        {
            // If the test failed before the game reconnected, the shared fixture is connected
            // again here so later tests still have a connection.
            if (!SocketManager.instance.socket.Connected) SocketManager.instance.Reconnect();
        }
    }
}
