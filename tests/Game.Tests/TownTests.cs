using UnityEngine;
using Xunit;

// The 3-D town (HollUI): a finger on a building reaches HollUI through TouchWatcher (the camera's ray at its collider);
// the building opens its screen, or says at which level it opens.
[Collection("game")]
public class TownTests
{
    private readonly GameFixture _game;

    public TownTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    private static void Tap(string building)
    {
        GameFixture.Expect(() => GameFixture.Active("holl/" + building) != null, building + " is not shown");
        // The condition never holds, so this only lets 0.3 s of frames run between the building
        // showing and the tap.
        Harness.RunUntil(() => false, 0.3f);
        Assert.True(Player.Tap(GameFixture.Active("holl/" + building)), building + " is not on screen");
    }

    [Fact]
    public void ABuildingOpensItsScreenAndOneNotYetOpenSaysWhen()
    {
        Tap("btnBattle");
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") != null, "the campaign opens");
        _game.Click("GUI_BattlePanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") == null, "the town is back");

        Tap("btnEnchant");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Opens at level 16.", "enchanting opens at 16, the role is 15");
        // A building not yet open answers with the hint alone and opens no screen.
        Assert.Null(GameFixture.Active("GUI_EnchantingPanel"));
    }
}
