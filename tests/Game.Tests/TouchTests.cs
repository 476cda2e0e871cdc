/*
 * Taps the seven-day tabs in the order first, second, first, second. The second tab's text is
 * saved on its first visit and must come back on the return, which shows that each tap switched
 * the list.
 */
using Xunit;

// Touches as NGUI delivers them: a tab whose UIButton the code turned off still takes the tap (its listener runs).
[Collection("game")]
public class TouchTests
{
    private readonly GameFixture _game;

    public TouchTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TheSevenDayTabsSwitchBackAndForth()
    {
        const string task = "GUI_SevenDayActivity/scrollView/phalanx/template0/txtTask";
        _game.Click("btnSevenDayActivity");
        GameFixture.Expect(() => GameFixture.Text(task) == "Reach level 5", "the first tab lists its tasks");
        _game.Click("btnActivity2");
        GameFixture.Expect(() => GameFixture.Text(task) != "Reach level 5", "the second tab lists its own");
        // Saved so the last check compares against the second tab's own list, whatever its text.
        string second = GameFixture.Text(task);
        _game.Click("btnActivity1");
        GameFixture.Expect(() => GameFixture.Text(task) == "Reach level 5", "the first tab is back");
        _game.Click("btnActivity2");
        GameFixture.Expect(() => GameFixture.Text(task) == second, "the second tab again");

        _game.Click("GUI_SevenDayActivity/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_SevenDayActivity") == null, "the town is back");
    }
}
