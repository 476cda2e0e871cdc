using Basic.Managers;
using Xunit;

// In-game notices and horn: the notices of the server's reply show on entering the town (recorded and closed
// on arrival; the world's reply to any later login holds one notice); a system broadcast the server pushes (the world
// sends one with each ping) scrolls in the town's horn.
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
        Assert.Equal(2, _game.arrivalNotices);
        Assert.Contains(17003, _game.requests);
    }

    [Fact]
    public void ASingleNoticeShowsAsOnePageWithItsDotHiddenAfterLoggingInAgain()
    {
        LoginHelper.instance.ReLogin();
        GameFixture.Expect(() => GameFixture.Active("GUI_TownUIBar") == null && !string.IsNullOrEmpty(GameFixture.Text("GUI_Entry/server")), "the start screen shows the server");
        _game.Click("btnEnter");
        GameFixture.Expect(() => GameFixture.Active("GUI_Hint") != null, "the maintenance hint shows");
        _game.Click("select");
        _game.Click("GUI_SelectServer/uiScrollView/ph/template1");
        GameFixture.Expect(() => GameFixture.Active("GUI_SelectServer") == null, "the server is picked");
        _game.Click("btnEnter");
        GameFixture.Expect(() => GameFixture.Active("GUI_TownUIBar") != null && GameFixture.Active("GUI_Notices") != null, "the town and its notices show", 30f);
        Assert.Single(GameFixture.Active("GUI_Notices/scrollView/imgCenterOnChild/phalanx").GetComponent<Phalanx>().items);
        // the dot row is built (one dot) and hidden; it was left empty and the panel's fill stopped there
        Phalanx points = GameFixture.Active("GUI_Notices").transform.Find("points").GetComponent<Phalanx>();
        Assert.False(points.gameObject.activeSelf);
        Assert.Single(points.items);
        _game.Click("GUI_Notices/CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_Notices") == null, "the notices close");
    }

    [Fact]
    public void APushedBroadcastShowsInTheTownsHorn()
    {
        GameFixture.Expect(() => GameFixture.Text("GUI_TownUIBar/horn/Labtxt") == "Aria summoned 10 heroes at once!",
            "the broadcast shows in the horn", 70f);
    }
}
