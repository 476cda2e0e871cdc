/*
 * Each test starts in the town, because the constructor runs EnterTown for every test, and ends
 * with its panel closed for the next test in the shared "game" collection. Tasks and daily tasks
 * use the same GUI_TaskPanel, and both tests claim its top row and then expect the next task to
 * move up into it. The sign-in test puts the right bar back in the state it found it in.
 */
using Xunit;

// Tasks and daily sign-in, from the town.
[Collection("game")]
public class TaskSignInTests
{
    private readonly GameFixture _game;

    public TaskSignInTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void ClaimingAFinishedTaskShowsItsRewardAndTakesItOffTheList()
    {
        // The task button sits on the right bar, so the bar is pulled out first when that button
        // is not showing.
        if (GameFixture.Active("GUI_TopRightBar/btnTask") == null) _game.Click("btnShowRightTownBar");
        _game.Click("btnTask");
        GameFixture.Expect(() => GameFixture.Text("GUI_TaskPanel/scrollView/phalanx/template0/achName") == "Hero collector", "the finished task shows");
        _game.Click("GUI_TaskPanel/scrollView/phalanx/template0/btnRead");

        GameFixture.Expect(() => GameFixture.Text("showingMessage") == "Completed: Hero collector", "the reward shows");
        // The reward message is dismissed by its mask, and only after that is the list expected to
        // have moved up, with Gold rush taking Hero collector's place.
        _game.Click("GUI_AlertPanel/Mask");
        GameFixture.Expect(() => GameFixture.Text("GUI_TaskPanel/scrollView/phalanx/template0/achName") == "Gold rush", "the claimed task leaves the list");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null, "the tasks close");
    }

    [Fact]
    public void TheDailyTasksOfferAReachedGoalThatIsClaimedForItself()
    {
        if (GameFixture.Active("GUI_TopRightBar/btnActivity") == null) _game.Click("btnShowRightTownBar");
        _game.Click("btnActivity");
        GameFixture.Expect(() => GameFixture.Text("GUI_TaskPanel/scrollView/phalanx/template0/achName") == "Daily arrival", "the reached daily task shows");
        // The same panel's title shows that it opened in its daily mode.
        Assert.Equal("Daily tasks", GameFixture.Text("GUI_TaskPanel/titil"));
        Assert.Equal("Claim", GameFixture.Text("GUI_TaskPanel/scrollView/phalanx/template0/btnRead/labelReadBtn"));
        _game.Click("GUI_TaskPanel/scrollView/phalanx/template0/btnRead");

        GameFixture.Expect(() => GameFixture.Text("showingMessage") == "Completed: Daily arrival", "the reward shows");
        _game.Click("GUI_AlertPanel/Mask");
        GameFixture.Expect(() => GameFixture.Text("GUI_TaskPanel/scrollView/phalanx/template0/achName") == "Daily heroes", "the claimed task leaves the list");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null, "the tasks close");
    }

    [Fact]
    public void SigningInTodayCountsTheDay()
    {
        _game.Click("btnSignIn");
        GameFixture.Expect(() => GameFixture.Text("txtSignTimeCount") == "Signed in 13 days this month", "the signed days show");
        // Thirteen days are signed before the tap; template13, the fourteenth slot counting from
        // 0, is tapped, and the count is expected to become 14.
        _game.Click("GUI_SignInPanel/phalanx/template13");

        GameFixture.Expect(() => GameFixture.Active("GUI_GetSignInRewardPanel") != null, "today's reward shows");
        GameFixture.Expect(() => GameFixture.Text("txtSignTimeCount") == "Signed in 14 days this month", "today is counted");
        _game.Click("GUI_GetSignInRewardPanel/Mask");
        _game.Click("GUI_SignInPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_SignInPanel") == null, "the sign-in closes");
        // opened again with the right bar out, which it hides, and closed by its mask: the bar shows again
        bool barOut = GameFixture.Active("GUI_TopRightBar") != null;
        if (!barOut) _game.Click("btnShowRightTownBar");
        _game.Click("btnSignIn");
        GameFixture.Expect(() => GameFixture.Active("GUI_SignInPanel") != null && GameFixture.Active("GUI_TopRightBar") == null, "the sign-in hides the right bar");
        _game.Click("GUI_SignInPanel/Mask");
        GameFixture.Expect(() => GameFixture.Active("GUI_SignInPanel") == null, "the sign-in closes by its mask");
        // The bar's task button must show after the mask closes the panel, even when the bar was
        // hidden before; in that case btnUp then hides it again.
        GameFixture.Expect(() => GameFixture.Active("GUI_TopRightBar/tweenTask/btnTask") != null, "the right bar shows again");
        if (!barOut) _game.Click("GUI_TopRightBar/tweenBg/btnUp");
        // Passes only if the bar's state matches the one recorded, whichever it was.
        GameFixture.Expect(() => barOut == (GameFixture.Active("GUI_TopRightBar") != null), "the right bar is as it was");
    }
}
