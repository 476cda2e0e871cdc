using UnityEngine;
using Xunit;

// Expedition: the task "Expedition" goes to the expedition; a stage's enemy is fought with a level-20-up team (a
// guild mercenary), the stage's reward box is taken, and the expedition is reset until no reset is left; the reset
// stage is fought with the player's own hero.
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
    public void AStageIsFoughtItsRewardTakenAndTheExpeditionReset()
    {
        _game.GoByTask("Expedition");
        // One reset is left at the start.
        GameFixture.Expect(() => GameFixture.Text("GUI_ExpeditionPanel/labelRemained/txtRemainedCount") == "1", "the expedition shows");
        // The next stage stays locked until the first stage's box is taken.
        Assert.False(_Enabled("level1"));

        _game.Click("GUI_ExpeditionPanel/uiScroView/btnExpeditionLevel/level0");
        GameFixture.Expect(() => GameFixture.Text("GUI_ExpeditionOtherTeamPanel/txtPlayerName") == "Corvin   (1/15)", "the stage's enemy shows");
        _game.Click("GUI_ExpeditionOtherTeamPanel/btnFight");
        // the player's heroes are under level 20: the team is a guild mercenary
        _game.Click("GUI_FormationPanel/btnAllGuildMercenaries");
        _game.Click("firstMercenaryPhalanx/template0");
        // 1700 is the mercenary's power alone.
        GameFixture.Expect(() => GameFixture.Text("txtPower") == "1700", "the mercenary joins the team");
        _game.Click("GUI_FormationPanel/btnFight");
        GameFixture.Expect(() => _game.requests.Contains(26004), "the fight is asked");
        // 120 s for the fight to run to its end.
        GameFixture.Expect(() => GameFixture.Active("GUI_CopyReward") != null, "the fight is won", 120f);
        Assert.Contains(26005, _game.requests);
        _game.Click("btnExpeditionNext");

        // the stage beaten: its box is the current step, the next stage opens when the box is taken
        GameFixture.Expect(() => GameFixture.Active("GUI_ExpeditionPanel/uiScroView/btnReward/reward0/currentTurn") != null, "the stage's box is next", 20f);
        Assert.False(_Enabled("level1"));
        _game.Click("GUI_ExpeditionPanel/uiScroView/btnReward/reward0");
        GameFixture.Expect(() => GameFixture.Text("GUI_ExpeditionGetRewardPanel/phalanxBox/template1/txtRewardCount") == "X1000", "the reward shows");
        _game.Click("GUI_ExpeditionGetRewardPanel/btnClose");
        // Both in one wait: taking the box and opening the next stage show together.
        GameFixture.Expect(() => !_Enabled("reward0") && _Enabled("level1"), "the box is taken and the next stage opens");

        _game.Click("GUI_ExpeditionPanel/btnResetExpedition");
        _game.Click("GUI_Alert/btnOK");
        // A reset spends the last reset and locks the next stage again.
        GameFixture.Expect(() => GameFixture.Text("GUI_ExpeditionPanel/labelRemained/txtRemainedCount") == "0" && !_Enabled("level1"), "the expedition is reset");
        _game.Click("GUI_ExpeditionPanel/btnResetExpedition");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "No resets left today.", "no reset is left");

        // the reset stage fought again with the player's own Drow (level 35), no mercenary hired
        _game.Click("GUI_ExpeditionPanel/uiScroView/btnExpeditionLevel/level0");
        _game.Click("GUI_ExpeditionOtherTeamPanel/btnFight");
        // 10012 is the Drow item; the mercenary is not picked this time.
        _game.Click(HeroBackpackTests.HeroItem("GUI_FormationPanel/uiScrollView/thirdPhalanx", 10012));
        _game.Click("GUI_FormationPanel/btnFight");
        GameFixture.Expect(() => GameFixture.Active("GUI_CopyReward") != null, "the fight with Drow is won", 120f);
        GameFixture.Expect(() => GameFixture.Active("phalanxHero/template0/imgPhoto")?.GetComponent<UISprite>().spriteName == "hero_10012", "Drow fought alone");
        // No second hero: the mercenary from the first fight is not kept in the team.
        Assert.Null(GameFixture.Active("phalanxHero/template1"));
        _game.Click("btnExpeditionNext");
        GameFixture.Expect(() => GameFixture.Active("GUI_ExpeditionPanel") != null && GameFixture.Active("GUI_CopyReward") == null, "the expedition is back", 20f);

        _game.Click("GUI_ExpeditionPanel/btnClose");
        _game.Click("GUI_TaskPanel/CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_ExpeditionPanel") == null && GameFixture.Active("GUI_TaskPanel") == null, "the town is back");
    }

    private static bool _Enabled(string button)
    {
        // Stages and reward boxes sit under different parents, chosen by the "level" prefix; a
        // missing button counts as disabled.
        GameObject go = GameFixture.Active("GUI_ExpeditionPanel/uiScroView/" + (button.StartsWith("level") ? "btnExpeditionLevel/" : "btnReward/") + button);
        return go != null && go.GetComponent<UIButton>().isEnabled;
    }
}
