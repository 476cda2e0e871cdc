using System;
using UnityEngine;
using Xunit;

// Campaign, formation and battle: the task "First campaign" goes to the campaign; a turn's fight takes a team
// from the formation, the fight runs to its end and the result goes back to the town.
[Collection("game")]
public class CampaignTests
{
    private readonly GameFixture _game;

    public CampaignTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void ATurnIsFoughtWithTheChosenTeamAndItsRewardShows()
    {
        _game.GoByTask("First campaign");
        _game.Click("turn2");
        _game.Click("btnFight");
        CopyFightTests.ChooseTeam(_game);
        // 2300 is the power of the two heroes ChooseTeam ticks.
        GameFixture.Expect(() => GameFixture.Text("txtPower") == "2300", "the team's power shows");
        _game.Click("GUI_FormationPanel/btnFight");

        // 12902 is sent when the fight starts; 12903 after it is won.
        GameFixture.Expect(() => _game.requests.Contains(12902), "the fight is asked");
        GameFixture.Expect(() => GameFixture.Active("GUI_DotaUI") != null, "the fight shows");
        GameFixture.FightUntil(() => GameFixture.Active("GUI_CopyReward") != null, "the fight is won");
        Assert.Contains(12903, _game.requests);
        // ?. keeps the wait going while the icon is not shown yet, since null never equals the
        // sprite name.
        GameFixture.Expect(() => GameFixture.Active("itemPart/phalanxItem/template0/imgIcon")?.GetComponent<UISprite>().spriteName == "potion_red", "the drop shows as an item");
        _game.Click("btnNext");
        _game.Click("GUI_BattlePanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") == null && GameFixture.Active("GUI_TaskPanel") == null, "the town is back", 20f);
    }

    // the world's player has no elite turn cleared: the won one shows the stars of its result on the elite tab
    [Fact]
    public void AWonEliteTurnShowsItsStars()
    {
        _game.GoByTask("First campaign");
        _game.Click("btnElite");
        _game.Click("GUI_Battle_Elite_0/btnTurn/turn1");
        _game.Click("btnFight");
        CopyFightTests.ChooseTeam(_game);
        _game.Click("GUI_FormationPanel/btnFight");
        GameFixture.FightUntil(() => GameFixture.Active("GUI_CopyReward") != null, "the fight is won");
        GameFixture.Expect(() => GameFixture.Active("starPart/goLight") != null, "the result's stars show");
        // The result's star count is kept to compare with the elite tab.
        int stars = GameFixture.Active("starPart/imgStars").GetComponentsInChildren<UISprite>().Length;
        Assert.True(stars > 0);
        _game.Click("btnNext");
        GameFixture.Expect(() => GameFixture.Active("GUI_Battle_Elite_0/btnTurn/turn1/stars") != null, "the elite turn shows stars", 20f);
        Assert.Equal(stars, GameFixture.Active("GUI_Battle_Elite_0/btnTurn/turn1/stars").GetComponentsInChildren<UISprite>().Length);
        _game.Click("btnNormal");
        _game.Click("GUI_BattlePanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") == null && GameFixture.Active("GUI_TaskPanel") == null, "the town is back", 20f);
    }
}
