/*
 * Drives the town's activity buttons through the shared game fixture: each test clicks objects by
 * their path, waits with Expect for labels or panels to appear, and closes every panel it opened
 * so the next test starts in the town.
 */
using Xunit;

// Special activities and first recharge, recommended heroes: the town's activity buttons.
[Collection("game")]
public class ActivityTests
{
    private readonly GameFixture _game;

    public ActivityTests(GameFixture game)
    {
        _game = game;
        // EnterTown returns at once after the fixture's first login, so every test class shares
        // one session.
        _game.EnterTown();
    }

    [Fact]
    public void SpecialActivitiesShowTheirProgressAndFirstRechargeLeadsToTheShop()
    {
        _game.Click("btnSpecialActivity");
        GameFixture.Expect(() => GameFixture.Text("activityName") == "Welcome gift", "the activity shows");
        Assert.Equal("Logged in 1 day(s)", GameFixture.Text("activityProgressDesc"));
        _game.Click("GUI_SpecialActivity/closeBtn");
        _game.Click("firstRechargeBtn");
        _game.Click("GoToShopBtn");

        GameFixture.Expect(() => GameFixture.Active("GUI_BuyDiamondPanel") != null, "the shop opens");
        _game.Click("m_btnClose");
        // Checks that both popups are gone and the town bar's chat and right buttons are shown
        // again, so later tests can click town buttons.
        GameFixture.Expect(() => GameFixture.Active("GUI_BuyDiamondPanel") == null && GameFixture.Active("GUI_FirstRecharge") == null
            && GameFixture.Active("GUI_TownUIBar/btnChat") != null && GameFixture.Active("GUI_TownUIBar/goRight") != null, "the whole town is back");
    }

    [Fact]
    public void ARecommendedHerosGoOpensTheSummon()
    {
        _game.Click("recommondHero");
        GameFixture.Expect(() => GameFixture.Text("GUI_RecommondPanel/scrollView/Child/template0/txtName") == "Drow", "the carries show");
        _game.Click("btnTitle1");
        GameFixture.Expect(() => GameFixture.Text("GUI_RecommondPanel/scrollView/Child/template0/txtName") == "Axe", "the tanks show");
        _game.Click("goToBtn");

        GameFixture.Expect(() => GameFixture.Active("GUI_LotteryNewPanel") != null, "the summon opens");
        _game.Click("GUI_LotteryNewPanel/btnClose");
        // The back button is clicked only when it is shown; calling Click on an absent object
        // would fail the test after its wait.
        if (GameFixture.Active("btnBack") != null) _game.Click("btnBack");
        GameFixture.Expect(() => GameFixture.Active("GUI_LotteryNewPanel") == null && GameFixture.Active("GUI_RecommondPanel") == null, "the town is back");
    }
}
