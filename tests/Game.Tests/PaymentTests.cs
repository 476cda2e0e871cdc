/*
 * Drives the town's UI through GameFixture to check two payment paths: a recharge that must leave
 * the diamond label unchanged, and the growth fund's invest info, including how often its request
 * code comes back. Each test starts in the town through the constructor and closes what it opened,
 * because every test in the "game" collection runs against the same running game.
 */
using Xunit;

// Payment: a recharge from the town's diamond button goes to the billing stand-in, which answers unpaid; the growth
// fund's invest info.
[Collection("game")]
public class PaymentTests
{
    private readonly GameFixture _game;

    public PaymentTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void ARechargeEndsUnpaidAndBuysNothing()
    {
        // The diamond label is kept as text and compared as text at the end, so no amount is
        // parsed.
        string diamonds = GameFixture.Text("txtPlayerDiamond");
        _game.Click("btnAddDiamond");
        GameFixture.Expect(() => GameFixture.Text("m_PhalanxBox/template0/m_labDiamondName") == "60 Diamonds", "the recharge list shows");
        _game.Click("m_PhalanxBox/template0/m_btnBuy");

        GameFixture.Expect(() => GameFixture.Text("txtNotify") == "Payment not completed: nothing was bought.", "the purchase ends unpaid");
        // Assert.Contains searches the whole request log, so it shows that code 13103 was sent at
        // some point, not that this click sent it.
        Assert.Contains(13103, _game.requests);
        _game.Click("GUI_Notify/btnOK");
        _game.Click("m_btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BuyDiamondPanel") == null, "the shop closes");
        Assert.Equal(diamonds, GameFixture.Text("txtPlayerDiamond"));
    }

    [Fact]
    public void TheGrowthFundsInvestInfoListsWhoBoughtAFundOrTookItsReward()
    {
        _game.Click("btnGrowthFund");
        _game.Click("GUI_GrowthFundPanel/btnInvestInfo");
        string news = "GUI_GrowthFundPanel/goInvestInfo/scrollViewInvestInfo/phxInvestInfo/";
        GameFixture.Expect(() => GameFixture.Text(news + "template0/txtInfo") == "Valka bought the [db10de]Advanced Growth Fund[-].", "the invest info shows");
        Assert.Equal("Orrin took a level reward of the [5d3c34]Growth Fund[-].", GameFixture.Text(news + "template1/txtInfo"));
        Assert.Equal("200", GameFixture.Text(news + "template1/phxReward/icon0/txtCount"));
        // the tabs switched back within 10 s: the info is asked for again every 20 s, once
        _game.Click("GUI_GrowthFundPanel/btnLevelInvest");
        _game.Click("GUI_GrowthFundPanel/btnInvestInfo");
        GameFixture.Expect(() => GameFixture.Active(news + "template0") != null, "the invest info shows again");
        // The count is taken only after the info shows again, so the following wait needs a new
        // 41003; 25 s leaves room for one 20 s period.
        int asked = _game.requests.FindAll(code => code == 41003).Count;
        GameFixture.Expect(() => _game.requests.FindAll(code => code == 41003).Count > asked, "the info is asked for again", 25f);
        // A condition that is never true makes RunUntil simply let the game run for 4 more
        // seconds, so a second request in that window makes askedAgain 2 and fails the last
        // assert.
        Harness.RunUntil(() => false, 4f);
        int askedAgain = _game.requests.FindAll(code => code == 41003).Count - asked;
        _game.Click("GUI_GrowthFundPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_GrowthFundPanel") == null, "the growth fund closes");
        // The count is checked after the panel is closed, so the shared game is back in the town
        // even when this assert fails.
        Assert.Equal(1, askedAgain);
    }
}
