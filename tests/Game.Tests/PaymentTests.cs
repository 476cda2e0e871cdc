using Xunit;

// J18 payment: a recharge from the town's diamond button goes to the billing stand-in, which answers unpaid.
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
        string diamonds = GameFixture.Text("txtPlayerDiamond");
        _game.Click("btnAddDiamond");
        GameFixture.Expect(() => GameFixture.Text("m_PhalanxBox/template0/m_labDiamondName") == "60 Diamonds", "the recharge list shows");
        _game.Click("m_PhalanxBox/template0/m_btnBuy");

        GameFixture.Expect(() => GameFixture.Text("txtNotify") == "Payment not completed: nothing was bought.", "the purchase ends unpaid");
        Assert.Contains(13103, _game.requests);
        _game.Click("GUI_Notify/btnOK");
        _game.Click("m_btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BuyDiamondPanel") == null, "the shop closes");
        Assert.Equal(diamonds, GameFixture.Text("txtPlayerDiamond"));
    }
}
