using Xunit;

// J7 guild expedition: the task "Prophecy" goes to the guild expedition, which opens from level 20 (GotoCmd's check);
// the role of level 15 gets the level hint, no chapter data is asked (27000/27006) and no expedition panel opens.
[Collection("game")]
public class GuildExpeditionTests
{
    private readonly GameFixture _game;

    public GuildExpeditionTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TheProphecyTaskBelowItsLevelShowsTheHint()
    {
        if (GameFixture.Active("GUI_TopRightBar/btnTask") == null) _game.Click("btnShowRightTownBar");
        _game.Click("btnTask");
        GameFixture.Expect(() => LotteryTests.Task("Prophecy") != null, "the prophecy task shows");
        int sent = _game.requests.Count;
        _game.Click("GUI_TaskPanel/scrollView/phalanx/" + LotteryTests.Task("Prophecy").name + "/btnRead");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Opens at level 20.", "the level hint shows");
        Harness.RunUntil(() => false, 0.5f);
        Assert.Null(GameFixture.Active("GUI_GuildExpedition"));
        Assert.DoesNotContain(27000, _game.requests.GetRange(sent, _game.requests.Count - sent));
        Assert.DoesNotContain(27006, _game.requests.GetRange(sent, _game.requests.Count - sent));
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null, "the tasks close");
    }
}
