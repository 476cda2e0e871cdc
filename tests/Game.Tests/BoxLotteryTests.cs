using System;
using Xunit;

// J16 backpack: a box used from its tip opens its wheel; opening one spins to the prize the world answers, opening
// several (the count chosen) adds their prizes.
[Collection("game")]
public class BoxLotteryTests
{
    private readonly GameFixture _game;

    public BoxLotteryTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        if (GameFixture.Active("GUI_TopRightBar/btnBackPack") == null) _game.Click("btnShowRightTownBar");
    }

    [Fact]
    public void ABoxFromTheBackpackSpinsToItsPrize()
    {
        _game.Click("btnBackPack");
        BackPackItemSlot box = null;
        GameFixture.Expect(() => (box = Array.Find(GameFixture.Active("GUI_BackPack/mainScrollView/phalanx").GetComponentsInChildren<BackPackItemSlot>(),
            s => s.data != null && s.data.goodsId == 901)) != null, "the box shows");
        _game.Click("GUI_BackPack/mainScrollView/phalanx/" + box.name);
        GameFixture.Expect(() => GameFixture.Text("nameLabel") == "Treasure box", "the box's tip shows");
        _game.Click("useOrDetailsBtn");

        GameFixture.Expect(() => GameFixture.Text("GUI_BoxLotteryPanel/txtBoxCount") == "3", "the box's wheel shows");
        Assert.Equal("100", GameFixture.Text("GUI_BoxLotteryPanel/wheel/conItem(Clone)21/txtCount"));
        _game.Click("GUI_BoxLotteryPanel/btnUse");
        GameFixture.Expect(() => GameFixture.Text("GUI_BoxLotteryPanel/awardPhalanx/template0/awardItem/txtCount") == "3", "the prize shows", 30f);
        Assert.Equal("potion_exp_m", GameFixture.Active("GUI_BoxLotteryPanel/awardPhalanx/template0/awardItem/imgIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("2", GameFixture.Text("GUI_BoxLotteryPanel/txtBoxCount"));
        Assert.Equal(3, ItemManager.instance.GetGoodsNum(72));

        _game.Click("GUI_BoxLotteryPanel/btnMultiUse");
        GameFixture.Expect(() => GameFixture.Text("GUI_UseGoodsPanel/chosedNum") == "1/2", "the count to open shows");
        _game.Click("GUI_UseGoodsPanel/maxBtn");
        Assert.Equal("2/2", GameFixture.Text("GUI_UseGoodsPanel/chosedNum"));
        _game.Click("GUI_UseGoodsPanel/confirmBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_BoxLotteryPanel/awardPhalanx/template2/awardItem/txtCount") == "1", "the two prizes show", 30f);
        Assert.Equal("50", GameFixture.Text("GUI_BoxLotteryPanel/awardPhalanx/template1/awardItem/txtCount"));
        Assert.Equal("0", GameFixture.Text("GUI_BoxLotteryPanel/txtBoxCount"));
        Assert.Equal(4, ItemManager.instance.GetGoodsNum(72));

        _game.Click("GUI_BoxLotteryPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BoxLotteryPanel") == null, "the wheel closes");
        _game.Click("GUI_BackPack/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BackPack") == null && GameFixture.Active("GUI_GoodsDetailsPanel") == null, "the backpack closes");
    }
}
