/*
 * Tests two backpack items end to end. The first finds a box's slot by its goods id, opens its tip
 * and its wheel, spins once and then opens the rest in one go. After each spin it checks the box
 * count, the prize labels and the backpack's goods count. The second test feeds an item to a hero
 * from the choose-hero panel, then checks that exactly one more 15550 request is logged and that
 * the count drops. Both tests close every panel they opened, so the town is left as it was found.
 */
using System;
using Xunit;

// Backpack: a box used from its tip opens its wheel; opening one spins to the prize the world answers, opening
// several (the count chosen) adds their prizes.
[Collection("game")]
public class BoxLotteryTests
{
    private readonly GameFixture _game;

    public BoxLotteryTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        // The backpack button sits on the right town bar, which may be folded; the bar is unfolded
        // only when the button is not already active.
        if (GameFixture.Active("GUI_TopRightBar/btnBackPack") == null) _game.Click("btnShowRightTownBar");
    }

    [Fact]
    public void ABoxFromTheBackpackSpinsToItsPrize()
    {
        _game.Click("btnBackPack");
        BackPackItemSlot box = null;
        // Expect reruns the search on each frame until the slots fill in; the lambda assigns the
        // match to box as a side effect, so box is read only after Expect passes.
        GameFixture.Expect(() => (box = Array.Find(GameFixture.Active("GUI_BackPack/mainScrollView/phalanx").GetComponentsInChildren<BackPackItemSlot>(),
            s => s.data != null && s.data.goodsId == 901)) != null, "the box shows");
        // The click path uses the slot's GameObject name under the phalanx, not its goods id.
        _game.Click("GUI_BackPack/mainScrollView/phalanx/" + box.name);
        GameFixture.Expect(() => GameFixture.Text("nameLabel") == "Treasure box", "the box's tip shows");
        _game.Click("useOrDetailsBtn");

        GameFixture.Expect(() => GameFixture.Text("GUI_BoxLotteryPanel/txtBoxCount") == "3", "the box's wheel shows");
        Assert.Equal("100", GameFixture.Text("GUI_BoxLotteryPanel/wheel/conItem(Clone)21/txtCount"));
        _game.Click("GUI_BoxLotteryPanel/btnUse");
        // The wheel animates before the prize appears, so the wait is raised from the default 10
        // seconds to 30.
        GameFixture.Expect(() => GameFixture.Text("GUI_BoxLotteryPanel/awardPhalanx/template0/awardItem/txtCount") == "3", "the prize shows", 30f);
        Assert.Equal("potion_exp_m", GameFixture.Active("GUI_BoxLotteryPanel/awardPhalanx/template0/awardItem/imgIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("2", GameFixture.Text("GUI_BoxLotteryPanel/txtBoxCount"));
        // After the single spin, the count of goods 72 must read 3.
        Assert.Equal(3, ItemManager.instance.GetGoodsNum(72));

        _game.Click("GUI_BoxLotteryPanel/btnMultiUse");
        // The multi-use panel starts at 1 of the 2 boxes left; maxBtn raises the choice to all of
        // them.
        GameFixture.Expect(() => GameFixture.Text("GUI_UseGoodsPanel/chosedNum") == "1/2", "the count to open shows");
        _game.Click("GUI_UseGoodsPanel/maxBtn");
        Assert.Equal("2/2", GameFixture.Text("GUI_UseGoodsPanel/chosedNum"));
        _game.Click("GUI_UseGoodsPanel/confirmBtn");
        // The wait keys on the third award row, template2, which is the last row this test reads.
        GameFixture.Expect(() => GameFixture.Text("GUI_BoxLotteryPanel/awardPhalanx/template2/awardItem/txtCount") == "1", "the two prizes show", 30f);
        Assert.Equal("50", GameFixture.Text("GUI_BoxLotteryPanel/awardPhalanx/template1/awardItem/txtCount"));
        Assert.Equal("0", GameFixture.Text("GUI_BoxLotteryPanel/txtBoxCount"));
        // Once both boxes are opened, the box count is 0 and the count of goods 72 goes from 3 to
        // 4.
        Assert.Equal(4, ItemManager.instance.GetGoodsNum(72));

        _game.Click("GUI_BoxLotteryPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BoxLotteryPanel") == null, "the wheel closes");
        _game.Click("GUI_BackPack/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BackPack") == null && GameFixture.Active("GUI_GoodsDetailsPanel") == null, "the backpack closes");
    }

    [Fact]
    public void AHeroExpPotionFromTheBackpackIsFedToTheHeroTapped()
    {
        _game.Click("btnBackPack");
        BackPackItemSlot potion = null;
        GameFixture.Expect(() => (potion = Array.Find(GameFixture.Active("GUI_BackPack/mainScrollView/phalanx").GetComponentsInChildren<BackPackItemSlot>(),
            s => s.data != null && s.data.goodsId == 71)) != null, "the potion shows");
        _game.Click("GUI_BackPack/mainScrollView/phalanx/" + potion.name);
        GameFixture.Expect(() => GameFixture.Text("nameLabel") == "Small exp potion", "the potion's tip shows");
        Assert.Equal("Use", GameFixture.Text("useOrDetailsBtnLabel"));
        _game.Click("useOrDetailsBtn");

        // the heroes sort by level: Axe's item is found by its name
        UILabel axe = null;
        GameFixture.Expect(() => GameFixture.Active("GUI_ChooseHeroPanel/scrollView/heros") != null && (axe = Array.Find(GameFixture.Active("GUI_ChooseHeroPanel/scrollView/heros").GetComponentsInChildren<UILabel>(),
            l => l.name == "name" && l.text == "[b8fffe]Axe[-]")) != null, "the heroes show");
        string hero = "GUI_ChooseHeroPanel/scrollView/heros/" + axe.transform.parent.name;
        _game.Click(hero + "/bg");
        GameFixture.Expect(() => GameFixture.Active(hero + "/levelUpEffect") != null, "the potion is fed");
        // The 15550 count is taken after the feed shows, so the check below counts only the
        // request that comes once the panel closes.
        int sent = _game.requests.FindAll(c => c == 15550).Count;
        _game.Click("GUI_ChooseHeroPanel/closeBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_ChooseHeroPanel") == null, "the heroes close");
        GameFixture.Expect(() => _game.requests.FindAll(c => c == 15550).Count == sent + 1, "the potion fed is sent");
        // The count is polled rather than asserted at once, because it may change on a later
        // frame.
        GameFixture.Expect(() => ItemManager.instance.GetGoodsNum(71) == 4, "the backpack counts the potion used");

        _game.Click("GUI_BackPack/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BackPack") == null && GameFixture.Active("GUI_GoodsDetailsPanel") == null, "the backpack closes");
    }
}
