/*
 * Covers the town's money screens. The general store is opened by tapping its building in the
 * town; in the store there is a purchase, a refresh, and a purchase the player cannot pay. Outside
 * it there is a coin exchange from the coin bar and a VIP gift. _OpenShop and _CloseShop bracket
 * the store tests, so each one starts in the same open store and leaves the town as it found it.
 * Amounts are checked as exact label text against the figures the replies set, not computed from
 * earlier balances.
 */
using Xunit;

// Shop: the general store from the town's shop building, its commodities and refresh time as the server gives them; a purchase
// goes through the commodity's tip, one the player can't pay is refused before it is sent; coins bought with diamonds
// from the town's coin bar; the VIP levels and their gifts from the VIP badge.
[Collection("game")]
public class ShopTests
{
    private readonly GameFixture _game;

    public ShopTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    /// <summary>
    /// Waits for the building, taps it, and returns only once the store's title and its third
    /// commodity both show.
    /// </summary>
    private void _OpenShop()
    {
        GameFixture.Expect(() => GameFixture.Active("holl/btnshop") != null, "the shop building is not shown");
        // A condition that is never true makes RunUntil just let 0.3 s of game time pass before
        // the tap.
        Harness.RunUntil(() => false, 0.3f);
        // Player.Tap reports whether the tap reached the building, and a false result fails the
        // test here rather than in a later wait.
        Assert.True(Player.Tap(GameFixture.Active("holl/btnshop")), "the shop building is not on screen");
        GameFixture.Expect(() => GameFixture.Text("GUI_Shop/m_lapShopName") == "General Store", "the general store opens");
        // Waiting for template2's name makes sure the commodity list is filled, not only the
        // title.
        GameFixture.Expect(() => GameFixture.Text("m_PhalanxBox/template2/commodityName") == "Exp Potion M", "its commodities show");
    }

    private void _CloseShop()
    {
        _game.Click("GUI_Shop/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_Shop") == null, "the town is back");
    }

    [Fact]
    public void ACommodityIsBoughtForTheCoinsTheReplySays()
    {
        _OpenShop();
        _game.Click("m_PhalanxBox/template0/TipShowBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_ShopCommodityTip/moneyNum") == "2000", "the tip shows the price");
        _game.Click("GUI_ShopCommodityTip/btnBuy");

        // 350000 is the figure the purchase reply leaves, compared as text; the test does not
        // subtract the 2000 price itself.
        GameFixture.Expect(() => GameFixture.Text("txtPlayerCoin") == "350000", "the coins show what the purchase left");
        GameFixture.Expect(() => GameFixture.Active("GUI_ShopCommodityTip") == null, "the tip closes");
        GameFixture.Expect(() => GameFixture.Text("GUI_Shop/m_labCurrencyNum") == "350000", "the shop shows the coins left");
        // After the purchase the same template0 row shows as sold out.
        GameFixture.Expect(() => GameFixture.Text("m_PhalanxBox/template0/txtSoldOut") == "Sold out", "the commodity is sold out");
        // Contains searches the whole shared log, so this shows that 15520 was sent at some point.
        Assert.Contains(15520, _game.requests);
        _CloseShop();
    }

    [Fact]
    public void ARefreshShowsTheListTheServerGivesNext()
    {
        _OpenShop();
        // The refresh time is read right after opening, before any refresh.
        Assert.Equal("New goods at 21:00", GameFixture.Text("GUI_Shop/m_labUpdateTime"));
        // The number of 15513 requests before the click, so the next wait needs a new one.
        int lists = _game.requests.FindAll(c => c == 15513).Count;
        _game.Click("GUI_Shop/RefreshBtn");

        GameFixture.Expect(() => _game.requests.FindAll(c => c == 15513).Count > lists, "the refreshed shop asks for its list again");
        // template3's quantity "x2" belongs to the list the refreshed reply gives.
        GameFixture.Expect(() => GameFixture.Text("m_PhalanxBox/template3/goodsNum") == "x2", "the refreshed list shows");
        Assert.Contains(15521, _game.requests);
        _CloseShop();
    }

    [Fact]
    public void APurchaseTooDearIsRefusedBeforeItIsSent()
    {
        _OpenShop();
        _game.Click("m_PhalanxBox/template2/TipShowBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_ShopCommodityTip/moneyNum") == "500000", "the tip shows the price");
        // Only requests from this index on are checked later, so a 15520 sent by an earlier test
        // in the shared log cannot fail this one.
        int sent = _game.requests.Count;
        _game.Click("GUI_ShopCommodityTip/btnBuy");

        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "Not enough gold. Exchange diamonds for gold?", "the purchase is refused");
        // GetRange(sent, Count - sent) takes just the requests sent after the click.
        Assert.DoesNotContain(15520, _game.requests.GetRange(sent, _game.requests.Count - sent));
        // The alert is cancelled first and then the tip is closed, so _CloseShop finds only the
        // store open.
        _game.Click("GUI_Alert/btnCancel");
        _game.Click("GUI_ShopCommodityTip/btnClose");
        _CloseShop();
    }

    [Fact]
    public void DiamondsAreExchangedForCoinsFromTheCoinBar()
    {
        _game.Click("btnAddCoin");
        // The first exchange of the day offers 10000 coins.
        GameFixture.Expect(() => GameFixture.Text("GUI_ExchangeCoin/txtCoin") == "10000", "the first exchange's coins show");
        _game.Click("GUI_ExchangeCoin/btnOK");

        GameFixture.Expect(() => GameFixture.Text("txtPlayerCoin") == "362000", "the coins show what the exchange gave");
        // The counter reads used/allowed, and it moves to 1 after this single exchange.
        GameFixture.Expect(() => GameFixture.Text("GUI_ExchangeCoin/txtContent") == "Exchanged today: 1/9", "the exchange is counted");
        // The exchange is also listed as the first row in the reward list.
        GameFixture.Expect(() => GameFixture.Text("phalanxBoxReward/template0/txtCoinNum") == "10000", "the exchange is listed");
        _game.Click("GUI_ExchangeCoin/btnCancel");
        GameFixture.Expect(() => GameFixture.Active("GUI_ExchangeCoin") == null, "the town is back");
    }

    [Fact]
    public void TheVipPanelWalksTheLevelsAndAGiftOfAReachedLevelIsBoughtOnce()
    {
        _game.Click("vip");
        // The panel opens on VIP3's page; one step back shows VIP2, whose gift is the one bought.
        GameFixture.Expect(() => GameFixture.Text("vipInformation/m_labTitle") == "VIP3 privileges", "the next level's privileges show");
        _game.Click("vipInformation/m_btnBackward");
        GameFixture.Expect(() => GameFixture.Text("vipInformation/m_labTitle") == "VIP2 privileges", "the level before shows");
        _game.Click("vipInformation/m_btnBuyGift");
        // The gift is bought only after the confirm alert's OK.
        _game.Click("GUI_Alert/btnOK");
        GameFixture.Expect(() => GameFixture.Text("txtPlayerDiamond") == "580", "the diamonds show what the gift left");
        // Going forward and back redraws VIP2's page, so "Bought" shows the state that was kept,
        // not just the label right after the click.
        _game.Click("vipInformation/m_btnForward");
        _game.Click("vipInformation/m_btnBackward");
        GameFixture.Expect(() => GameFixture.Text("vipInformation/m_btnBuyGift/m_labBuyBtnText") == "Bought", "the gift shows bought");
        // The VIP pages sit inside GUI_BuyDiamondPanel, so closing that panel returns to the town.
        _game.Click("GUI_BuyDiamondPanel/m_btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BuyDiamondPanel") == null, "the town is back");
    }
}
