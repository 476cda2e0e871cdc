/*
 * Drives the limited-time hero panel opened from the town bar. It checks the reply's values shown
 * on opening, a one draw and a ten draw with the diamonds and points after each, draws the
 * diamonds cannot pay, and the ranking, reward, goods tip and help sub-panels. A refused draw is
 * proven by slicing the request log from a count taken just before the tap and finding no 23002 in
 * that slice. Both tests close every panel they open, so the next test on the shared fixture
 * starts from the town.
 */
using Xunit;

// Limited-time hero: the enter-game reply names the event's end, so the town shows its button; the button asks
// 40001 and the panel shows the reply's free-draw time, points, rank and heroes and the rewards' points; a draw of one
// and of ten go as 23002 and the diamonds and points follow the replies; a draw beyond the diamonds is refused; the
// ranking lists the players of the 21019 reply; a points reward shows its goods, a goods tapped its tip; help shows
// the rules.
[Collection("game")]
public class LimitedTimeHeroTests
{
    private readonly GameFixture _game;

    /// <summary>
    /// Every test begins in the town, and the fixture is shared by the whole collection.
    /// </summary>
    public LimitedTimeHeroTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TheLimitedButtonShowsTheReplysRankingAndRewardsAndDraws()
    {
        const string panel = "GUI_LimitedTimeHeroPanel/";
        _game.Click("GUI_TownUIBar/center/btnLimitedTime");
        GameFixture.Expect(() => GameFixture.Text(panel + "txtTimeTips") == "01:02:05", "the reply's free-draw time");
        // Waits up to 30 seconds for the time to tick once, from 01:02:05 to 01:02:04, which shows
        // it counts down rather than staying fixed.
        GameFixture.Expect(() => GameFixture.Text(panel + "txtTimeTips") == "01:02:04", "the free-draw time counts down", 30f);
        Assert.Equal("300", GameFixture.Text(panel + "litegralValues/txtLitegral2"));
        Assert.Equal("My rank: 2", GameFixture.Text(panel + "txtRanking"));
        Assert.Equal("Lina", GameFixture.Text(panel + "txtHeroName"));
        _game.Click(panel + "btnNextHero");
        GameFixture.Expect(() => GameFixture.Text(panel + "txtHeroName") == "Drow", "the next hero");

        _game.Click(panel + "btnBuyOne");
        GameFixture.Expect(() => GameFixture.Text(panel + "txtLitegral") == "My points: 640", "the points after a draw of one");
        Assert.Equal("820", GameFixture.Text(panel + "txtDiamond"));
        // Dismisses the draw's result before the next tap on the panel.
        _game.Click("m_btnEnter");
        _game.Click(panel + "btnBuyTen");
        GameFixture.Expect(() => GameFixture.Text(panel + "txtLitegral") == "My points: 860", "the points after a draw of ten");
        Assert.Equal("280", GameFixture.Text(panel + "txtDiamond"));
        _game.Click("m_btnEnter");
        // Counts the requests sent so far. GetRange(sent, Count - sent) below then holds only
        // those the next tap sends: for example, 40 before and 42 after gives a slice of the two
        // new ones.
        int sent = _game.requests.Count;
        _game.Click(panel + "btnBuyTen");
        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "Not enough diamonds. Recharge now?", "a draw beyond the diamonds is refused");
        Assert.DoesNotContain(23002, _game.requests.GetRange(sent, _game.requests.Count - sent));
        _game.Click("GUI_Alert/btnCancel");

        _game.Click(panel + "btnRanking");
        const string rows = "GUI_LitegralRankingPanel/scrollView/phalanx/";
        // Waits on the fourth row, template3, before reading the first. Template3 then shows rank
        // 4, one above its zero-based index.
        GameFixture.Expect(() => GameFixture.Text(rows + "template3/txtPlayerName") == "Bram", "the reply's ranking");
        Assert.Equal("Valka", GameFixture.Text(rows + "template0/txtPlayerName"));
        Assert.Equal("940", GameFixture.Text(rows + "template0/txtLitegralValue"));
        Assert.Equal("4", GameFixture.Text(rows + "template3/txtRanking"));
        _game.Click("GUI_LitegralRankingPanel/Mask");
        GameFixture.Expect(() => GameFixture.Active("GUI_LitegralRankingPanel") == null, "the ranking closes");
        _game.Click(panel + "btnGroup/btnReward2");
        // The reward's goods are found by searching for the quoted name in the text Player.Show()
        // returns.
        GameFixture.Expect(() => Player.Show().Contains("\"Stamina potion\""), "the second reward's goods");
        _game.Click("GUI_LitegralRewardPanel/phalanx/template1/reward");
        GameFixture.Expect(() => GameFixture.Text("GUI_NewActivityRewardsItemInfoPanel/txtItemName") == "Stamina potion", "a goods's tip");
        _game.Click("GUI_NewActivityRewardsItemInfoPanel/Mask");
        GameFixture.Expect(() => GameFixture.Active("GUI_NewActivityRewardsItemInfoPanel") == null, "the tip closes");
        _game.Click("GUI_LitegralRewardPanel/spClose");
        _game.Click(panel + "btnHelp");
        // The text can be null before the help panel fills, so ?? "" keeps StartsWith from
        // throwing while Expect polls.
        GameFixture.Expect(() => (GameFixture.Text("GUI_LimitedTimeHelpPanel/scrollView/txtContent") ?? "").StartsWith("Draw the limited-time hero"), "the rules");
        _game.Click("GUI_LimitedTimeHelpPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_LimitedTimeHelpPanel") == null, "the rules close");
        _game.Click(panel + "btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_LimitedTimeHeroPanel") == null, "the panel closes");
    }

    // the result's "draw again" of a diamond draw (goods costType 5) checks the diamonds: 280 left, 540 asked
    [Fact]
    public void DrawingTenAgainBeyondTheDiamondsIsRefused()
    {
        const string panel = "GUI_LimitedTimeHeroPanel/";
        _game.Click("GUI_TownUIBar/center/btnLimitedTime");
        _game.Click(panel + "btnBuyOne");
        GameFixture.Expect(() => GameFixture.Text(panel + "txtDiamond") == "820", "the diamonds after a draw of one");
        _game.Click("m_btnEnter");
        _game.Click(panel + "btnBuyTen");
        GameFixture.Expect(() => GameFixture.Active("m_objAllButton/m_btnAgain") != null, "the draw of ten shows");
        // The result's cost icon must show the pt_zuanshi sprite before the again tap is tried.
        Assert.Equal("pt_zuanshi", GameFixture.Active("m_spCostIcon").GetComponent<UISprite>().spriteName);
        int sent = _game.requests.Count;
        // This refusal comes from the result screen's again button, a separate path from the
        // panel's btnBuyTen checked in the first test.
        _game.Click("m_btnAgain");
        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "Not enough diamonds. Recharge now?", "drawing again is refused");
        Assert.DoesNotContain(23002, _game.requests.GetRange(sent, _game.requests.Count - sent));
        _game.Click("GUI_Alert/btnCancel");
        // Cancel closes only the alert; m_btnEnter then dismisses the result before the panel is
        // closed.
        _game.Click("m_btnEnter");
        _game.Click(panel + "btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_LimitedTimeHeroPanel") == null, "the panel closes");
    }
}
