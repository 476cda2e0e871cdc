using UnityEngine;
using Xunit;

// A screen opened with Pool.GetUI is bound when GetUI returns (Unity runs Awake at instantiation): the mediator that
// opens a turn's level panel fills it in the same call.
[Collection("game")]
public class PanelTests
{
    private readonly GameFixture _game;

    public PanelTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void ATurnsLevelPanelShowsItsBossOnItsFirstOpen()
    {
        _game.GoByTask("First campaign");
        // The turn is clicked straight away: what is under test is the level panel's first open.
        _game.Click("turn2");

        // turn 1-2's boss in the campaign table is Lina (10013)
        GameFixture.Expect(() => GameFixture.Text("GUI_BattleLevelPanel/txtLevelName") == "1-2 The Bandit Camp", "the turn's name shows");
        GameObject hero = GameFixture.Active("GUI_BattleLevelPanel/imgHero");
        // An enabled texture means the boss is rendered.
        Assert.True(hero.GetComponent<UITexture>().enabled);
        Assert.Equal(10013, hero.transform.Find("HeroAnimation").GetComponent<HeroAnimationCamera>().GetCurrentHeroId());
        _game.Click("GUI_BattleLevelPanel/btnClose");
        _game.Click("GUI_BattlePanel/btnClose");
        // The task that led to the campaign leaves its panel open, and CancelBtn closes it.
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") == null && GameFixture.Active("GUI_TaskPanel") == null, "the town is back", 20f);
    }
}
