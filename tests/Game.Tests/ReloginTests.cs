using Basic.Managers;
using Xunit;

// Log in again: the platform's log-out callback (LoginHelper.ReLogin, as the SDK helpers call it) clears the game
// and goes back to the start screens; entering a server again leads to the town with the role the server sends, and
// to the notices of the world's reply to a later login (one notice).
[Collection("game")]
public class ReloginTests
{
    private readonly GameFixture _game;

    public ReloginTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void LoggingInAgainGoesThroughTheStartToTheTown()
    {
        // The logins are counted first, so that exactly one new login request can be checked.
        int logins = _game.requests.FindAll(code => code == 10004).Count;
        LoginHelper.instance.ReLogin();
        // The town bar being gone and the server label being filled show the start screen is back.
        GameFixture.Expect(() => GameFixture.Active("GUI_TownUIBar") == null && !string.IsNullOrEmpty(GameFixture.Text("GUI_Entry/server")), "the start screen shows the server");
        // the last server is in maintenance (its hint), so the player picks the other one, as at the first login
        _game.Click("btnEnter");
        GameFixture.Expect(() => GameFixture.Active("GUI_Hint") != null, "the maintenance hint shows");
        _game.Click("select");
        // template1 is the other server, the one not in maintenance.
        _game.Click("GUI_SelectServer/uiScrollView/ph/template1");
        GameFixture.Expect(() => GameFixture.Active("GUI_SelectServer") == null, "the server is picked");
        _game.Click("btnEnter");
        // The start through to the town takes up to 30 s.
        GameFixture.Expect(() => GameFixture.Active("GUI_TownUIBar") != null, "the town is shown again", 30f);
        Assert.Equal(logins + 1, _game.requests.FindAll(code => code == 10004).Count);
        GameFixture.Expect(() => !string.IsNullOrEmpty(GameFixture.Text("GUI_TownUIBar/center/txtPlayerName")), "the player's name shows");
        // the server's tip (65001, which the world sends as the town is reached) shows as a hint
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "The server restarts for maintenance at 04:00 (UTC).", "the server's tip shows");
        // the world's reply to a later login holds a single notice: one page, its dot row built (one dot) and hidden
        GameFixture.Expect(() => GameFixture.Active("GUI_Notices") != null, "the notices show");
        Assert.Single(GameFixture.Active("GUI_Notices/scrollView/imgCenterOnChild/phalanx").GetComponent<Phalanx>().items);
        // The dot row is hidden, so it is reached through the panel's transform.
        Phalanx points = GameFixture.Active("GUI_Notices").transform.Find("points").GetComponent<Phalanx>();
        // A single notice needs no dots: the row is built but not shown.
        Assert.False(points.gameObject.activeSelf);
        Assert.Single(points.items);
        _game.Click("GUI_Notices/CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_Notices") == null, "the notices close");
    }
}
