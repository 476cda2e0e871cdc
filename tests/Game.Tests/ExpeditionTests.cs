using System;
using UnityEngine;
using Xunit;

// J9 expedition: the task "Expedition" goes to the expedition map (26000); its first stage shows the defending team
// (26003); the fight's team takes heroes of level 20 and up only, which the world's heroes are not.
[Collection("game")]
public class ExpeditionTests
{
    private readonly GameFixture _game;

    public ExpeditionTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TheFirstStageShowsItsDefendersAndTheTeamTakesNoHeroBelowLevel20()
    {
        if (GameFixture.Active("GUI_TopRightBar/btnTask") == null) _game.Click("btnShowRightTownBar");
        _game.Click("btnTask");
        GameFixture.Expect(() => LotteryTests.Task("Expedition") != null, "the expedition task shows");
        _game.Click("GUI_TaskPanel/scrollView/phalanx/" + LotteryTests.Task("Expedition").name + "/btnRead");
        GameFixture.Expect(() => GameFixture.Text("GUI_ExpeditionPanel/txtRemainedCount") == "1", "the map shows the resets left");
        Assert.Contains(26000, _game.requests);
        Assert.False(GameFixture.Active("btnExpeditionLevel/level2").GetComponent<UIButton>().isEnabled);
        _game.Click("btnExpeditionLevel/level1");
        GameFixture.Expect(() => GameFixture.Text("GUI_ExpeditionOtherTeamPanel/txtPlayerName") == "Aria   (1/15)", "the defenders show");
        Assert.Equal("Guild: Knights", GameFixture.Text("GUI_ExpeditionOtherTeamPanel/txtGuildName"));
        _game.Click("GUI_ExpeditionOtherTeamPanel/btnFight");
        GameFixture.Expect(() => GameFixture.Active("GUI_FormationPanel/txtExpeditionLimit") != null, "the team shows");
        Assert.Null(GameFixture.Active("firstPhalanx/template0"));
        Assert.Null(GameFixture.Active("thirdPhalanx/template0"));
        _game.Click("GUI_FormationPanel/btnClose");
        _game.Click("GUI_ExpeditionOtherTeamPanel/btnClose");
        _game.Click("GUI_ExpeditionPanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_ExpeditionPanel") == null && GameFixture.Active("GUI_TaskPanel") == null, "the town is back", 20f);
    }
}
