/*
 * Uses goods 501 from the backpack's consumables tab and waits for the town's stamina label to
 * show the new value.
 */
using System;
using Xunit;

// Backpack: a goods whose table row names an event is used from its tip, and what it gives shows in the town.
[Collection("game")]
public class GoodsUseTests
{
    private readonly GameFixture _game;

    public GoodsUseTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        // The right town bar is unfolded only when the backpack button is not already shown.
        if (GameFixture.Active("GUI_TopRightBar/btnBackPack") == null) _game.Click("btnShowRightTownBar");
    }

    [Fact]
    public void UsingAStaminaPotionRaisesTheStamina()
    {
        _game.Click("btnBackPack");
        _game.Click("GUI_BackPack/consumableBtn");
        BackPackItemSlot potion = null;
        // The consumables tab is chosen first, then the slots are searched on each frame until a
        // filled slot holding goods 501 appears.
        GameFixture.Expect(() => (potion = Array.Find(GameFixture.Active("GUI_BackPack/mainScrollView/phalanx").GetComponentsInChildren<BackPackItemSlot>(),
            s => s.data != null && s.data.goodsId == 501)) != null, "the consumables show the stamina potions");
        _game.Click("GUI_BackPack/mainScrollView/phalanx/" + potion.name);
        GameFixture.Expect(() => GameFixture.Text("nameLabel") == "Stamina potion", "the potion's tip shows");
        Assert.Equal("Use", GameFixture.Text("useOrDetailsBtnLabel"));
        _game.Click("useOrDetailsBtn");

        // The label reads current over maximum; one use must leave it at 116 of 120.
        GameFixture.Expect(() => GameFixture.Text("txtPlayerPhysicalStrength") == "116/120", "the stamina shows the potion");
        _game.Click("GUI_BackPack/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BackPack") == null && GameFixture.Active("GUI_GoodsDetailsPanel") == null, "the backpack closes");
    }
}
