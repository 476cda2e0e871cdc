using Xunit;

// In-game notices and horn: the notices of the server's reply show on entering the town (recorded and closed
// on arrival); a system broadcast the server pushes (the world sends one with each ping) scrolls in the town's horn.
[Collection("game")]
public class NoticeTests
{
    private readonly GameFixture _game;

    public NoticeTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TheNoticesOfTheReplyShowOnEnteringTheTown()
    {
        // The notices were recorded and closed when the town was reached, so their count is
        // checked, not the panel.
        Assert.Equal(2, _game.arrivalNotices);
        Assert.Contains(17003, _game.requests);
    }

    [Fact]
    public void APushedBroadcastShowsInTheTownsHorn()
    {
        // The wait of 70 s is long enough for a ping to bring the broadcast.
        GameFixture.Expect(() => GameFixture.Text("GUI_TownUIBar/horn/Labtxt") == "Aria summoned 10 heroes at once!",
            "the broadcast shows in the horn", 70f);
    }
}
