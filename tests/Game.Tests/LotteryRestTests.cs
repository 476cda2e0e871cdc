/*
 * Covers four lottery-side screens reached from the town. They are a diamond draw on the Lucky
 * chest task's second item with a refused ten draw, a super lottery bet and its result, the flash
 * card's detail, and QTE skills brought to the centre of the holy hall by dragging. A refusal is
 * checked by slicing the request log from a count taken before the tap. Locking a skill is checked
 * by 14001 appearing only on the second rule tap. Each test closes what it opened, so the shared
 * fixture is back in the town.
 */
using Xunit;

// Lottery's diamond draw, super lottery, flash cards and QTE skills.
[Collection("game")]
public class LotteryRestTests
{
    private readonly GameFixture _game;

    public LotteryRestTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void ADiamondDrawShowsTheDrawnGoodsAndATenDrawBeyondTheDiamondsIsRefused()
    {
        _game.GoByTask("Lucky chest");
        _game.Click("item1/objContent/objUpper/btnDetails");
        _game.Click("item1/objContent/objLower/btnBuy01");

        GameFixture.Expect(() => GameFixture.Text("m_labName") == "Stamina potion", "the drawn goods show");
        // 600 diamonds remain after the one draw, and the ten draw tapped next is refused with
        // them.
        GameFixture.Expect(() => GameFixture.Text("txtPlayerDiamond") == "600", "the diamonds left show");
        _game.Click("m_btnEnter");
        int sent = _game.requests.Count;
        _game.Click("item1/objContent/objLower/btnBuy02");
        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "Not enough diamonds. Recharge now?", "the ten-draw is refused");
        // Only requests sent after the count are searched, so the 23002 of the earlier one draw
        // does not fail the check.
        Assert.DoesNotContain(23002, _game.requests.GetRange(sent, _game.requests.Count - sent));
        _game.Click("GUI_Alert/btnCancel");
        _game.Click("GUI_LotteryNewPanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null && GameFixture.Active("GUI_LotteryNewPanel") == null, "the town is back");
    }

    // the super lottery opens when the server tells its round is going; the test asks the state as the proxy offers
    [Fact]
    public void ABetOnHeroesIsPlacedAndTheDrawnResultShows()
    {
        (PureMVC.Patterns.Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy).GetSuperLotteryState();
        // The panel is not opened by a tap here; it is awaited after the state request, and its
        // 50000 bonus shows that it opened.
        GameFixture.Expect(() => GameFixture.Text("txtAllBounds") == "50000", "the super lottery opens on its bonus");
        _game.Click("GUI_SuperLotteryPanel/phalanx/template1");
        _game.Click("GUI_SuperLotteryPanel/phalanx/template2");
        // Two heroes, template1 and template2, are picked before btnProstrate, and the bet is then
        // expected as 37003.
        _game.Click("btnProstrate");

        GameFixture.Expect(() => _game.requests.Contains(37003), "the bet is sent");
        GameFixture.Expect(() => GameFixture.Active("GUI_SuperLotteryResultPanel") != null, "the round's result shows");
        // The bet shows in two lists: myBetsPhalanx holds hero_10013 at icon1, and myBetphalanx
        // holds hero_10012 at icon0.
        Assert.Equal("hero_10013", GameFixture.Active("myBetsPhalanx/bet0/phalanx/icon1/imgIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("hero_10012", GameFixture.Active("myBetphalanx/bet0/phalanx/icon0/imgIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("30000", GameFixture.Text("txtFirstReward"));
        // Once the result shows, the bet button is disabled.
        Assert.False(GameFixture.Active("btnProstrate").GetComponent<UIButton>().isEnabled);
        _game.Click("btnGetReward");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Your reward has been sent to your mail.", "the reward is taken");
        _game.Click("GUI_SuperLotteryResultPanel/btnClose");
        _game.Click("GUI_SuperLotteryPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_SuperLotteryPanel") == null, "the super lottery closes");
    }

    // the flash card's detail holds the card's own effect, as its row in the flash card table names it
    [Fact]
    public void AFlashCardsDetailShowsItsEffect()
    {
        _game.Click("GUI_TownUIBar/goRight/btnFlashCard");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hollyskill/FlashCard/flashCardPanel/txtFlashCardName") == "Card of Embers", "the day's card shows");
        _game.Click("GUI_Hollyskill/FlashCard/flashCardPanel/btnShow");
        // The effect is checked only by the named child FX_WaErJiLi being active under the detail.
        GameFixture.Expect(() => GameFixture.Active("GUI_FlashCardDetail/FX_WaErJiLi") != null, "the card's effect shows");
        _game.Click("GUI_FlashCardDetail/btnCard");
        _game.Click("GUI_Hollyskill/btnClose");
        // Both the holy skills panel and the card detail must be gone before the test ends.
        GameFixture.Expect(() => GameFixture.Active("GUI_Hollyskill") == null && GameFixture.Active("GUI_FlashCardDetail") == null, "the flash cards close");
    }

    [Fact]
    public void AQteSkillDraggedToTheCentreIsLockedInForTheFight()
    {
        _game.Click("GUI_TownUIBar/goRight/btnFlashCard");
        _game.Click("GUI_Hollyskill/btnHolly");
        GameFixture.Expect(() => GameFixture.Text("lostQtePanel/_qteName") == "Thunder Strike", "the holy hall shows the first skill");
        // Runs the game for half a second with a condition that is never true, as a plain wait
        // before the drag.
        Harness.RunUntil(() => false, 0.5f);
        // Drag returns true for the test to pass, and moving qte1 400 left brings Frost Nova to
        // the centre.
        Assert.True(UICamera.Drag(GameFixture.Active("qte1"), new UnityEngine.Vector2(-400, 0), null));
        GameFixture.Expect(() => GameFixture.Text("lostQtePanel/_qteName") == "Frost Nova", "the dragged skill comes to the centre");
        Harness.RunUntil(() => false, 0.5f);
        _game.Click("lostQtePanel/btnRule");
        // For a skill not owned, btnRule shows its gain rule from QTE table entry 3 instead of
        // locking it in, and no 14001 is sent.
        GameFixture.Expect(() => GameFixture.Text("lostQtePanel/_qteDesc") == QTEManager.Instance.GetQteTplItem(3).str_gain_rule, "a skill not owned shows how to get it");
        Assert.DoesNotContain(14001, _game.requests);

        // Dragging qte3 200 right brings Flame Wave to the centre, and the same btnRule tap now
        // sends 14001.
        Assert.True(UICamera.Drag(GameFixture.Active("qte3"), new UnityEngine.Vector2(200, 0), null));
        GameFixture.Expect(() => GameFixture.Text("lostQtePanel/_qteName") == "Flame Wave", "the second skill comes to the centre");
        Harness.RunUntil(() => false, 0.5f);
        _game.Click("lostQtePanel/btnRule");
        GameFixture.Expect(() => _game.requests.Contains(14001), "the skill is locked in");
        GameFixture.Expect(() => GameFixture.Active("lostQtePanel/txtLocked") != null, "the skill shows locked in");
        // After the lock, QTEManager holds 2 as the skill in use.
        Assert.Equal(2, QTEManager.Instance.usingQteID);
        _game.Click("GUI_Hollyskill/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_Hollyskill") == null, "the holy skills close");
    }
}
