using Basic.Managers;
using Xunit;

// J26 limited-time hero: while the event lasts (its end time is set by the test: no reply of the game names it) the
// town's limited button asks 40001 and the panel shows the reply's free-draw time and the rewards' points; the ranking
// lists the players of the 21019 reply; a points reward shows its goods; help shows the rules.
[Collection("game")]
public class LimitedTimeHeroTests
{
    private readonly GameFixture _game;

    public LimitedTimeHeroTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TheLimitedButtonShowsTheReplysRankingAndRewards()
    {
        TimeManager.instance.limitedTimeHeroEndTime = TimeManager.instance.systemTime + 3600;
        EventManager.instance.DispatchEvent(PlayerManager.instance, PlayerManager.UPDATE_PLAYER);
        try
        {
            _game.Click("GUI_TownUIBar/center/btnLimitedTime");
            GameFixture.Expect(() => GameFixture.Text("GUI_LimitedTimeHeroPanel/txtTimeTips") == "01:02:05", "the reply's free-draw time");
            Assert.Equal("300", GameFixture.Text("GUI_LimitedTimeHeroPanel/litegralValues/txtLitegral2"));
            _game.Click("GUI_LimitedTimeHeroPanel/btnRanking");
            const string rows = "GUI_LitegralRankingPanel/scrollView/phalanx/";
            GameFixture.Expect(() => GameFixture.Text(rows + "template3/txtPlayerName") == "Bram", "the reply's ranking");
            Assert.Equal("Valka", GameFixture.Text(rows + "template0/txtPlayerName"));
            Assert.Equal("940", GameFixture.Text(rows + "template0/txtLitegralValue"));
            Assert.Equal("4", GameFixture.Text(rows + "template3/txtRanking"));
            _game.Click("GUI_LitegralRankingPanel/Mask");
            GameFixture.Expect(() => GameFixture.Active("GUI_LitegralRankingPanel") == null, "the ranking closes");
            _game.Click("GUI_LimitedTimeHeroPanel/btnGroup/btnReward2");
            GameFixture.Expect(() => Player.Show().Contains("\"Stamina potion\""), "the second reward's goods");
            _game.Click("GUI_LitegralRewardPanel/spClose");
            _game.Click("GUI_LimitedTimeHeroPanel/btnHelp");
            GameFixture.Expect(() => (GameFixture.Text("GUI_LimitedTimeHelpPanel/scrollView/txtContent") ?? "").StartsWith("Draw the limited-time hero"), "the rules");
            _game.Click("GUI_LimitedTimeHelpPanel/btnClose");
            GameFixture.Expect(() => GameFixture.Active("GUI_LimitedTimeHelpPanel") == null, "the rules close");
            _game.Click("GUI_LimitedTimeHeroPanel/btnClose");
            GameFixture.Expect(() => GameFixture.Active("GUI_LimitedTimeHeroPanel") == null, "the panel closes");
        }
        finally
        {
            TimeManager.instance.limitedTimeHeroEndTime = 0;
            EventManager.instance.DispatchEvent(PlayerManager.instance, PlayerManager.UPDATE_PLAYER);
        }
    }
}
