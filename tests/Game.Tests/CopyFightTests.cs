using System;
using UnityEngine;
using Xunit;

// Campaign and battle: a cleared turn swept until the day's free sweeps run out; a fight lost against a stronger
// turn, its statistics, and the way back to the campaign and the town.
[Collection("game")]
public class CopyFightTests
{
    private readonly GameFixture _game;

    public CopyFightTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    private void _OpenCampaign()
    {
        _game.GoByTask("First campaign");
    }

    private void _BackToTown()
    {
        _game.Click("GUI_BattlePanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") == null && GameFixture.Active("GUI_TaskPanel") == null, "the town is back", 20f);
    }

    [Fact]
    public void AClearedTurnIsSweptUntilTheFreeSweepsRunOut()
    {
        _OpenCampaign();
        _game.Click("turn1");
        // the world's player used 2 of the 5 free sweeps of VIP 2
        for (int i = 0; i < 3; i++)
        {
            // Counted before each sweep so every sweep is shown to send exactly one 12904.
            int asked = _game.requests.FindAll(c => c == 12904).Count;
            _game.Click("goWipeParent/btnWipe");
            GameFixture.Expect(() => GameFixture.Active("GUI_CopyWipeReward/btnClose") != null, "the sweep's rewards show");
            Assert.Equal(asked + 1, _game.requests.FindAll(c => c == 12904).Count);
            // Every free sweep of this turn pays the same: 60 exp and 300 coins.
            Assert.Equal("Sweep 1", GameFixture.Text("uiCenterOnChild/phalanxWipe/template0/txtTitle"));
            Assert.Equal("60", GameFixture.Text("uiCenterOnChild/phalanxWipe/template0/txtExp"));
            Assert.Equal("300", GameFixture.Text("uiCenterOnChild/phalanxWipe/template0/txtCoin"));
            _game.Click("GUI_CopyWipeReward/btnClose");
            GameFixture.Expect(() => GameFixture.Active("GUI_CopyWipeReward") == null, "the sweep's rewards close");
        }
        int before = _game.requests.FindAll(c => c == 12904).Count;
        _game.Click("goWipeParent/btnWipe");
        GameFixture.Expect(() => GameFixture.Active("GUI_Alert") != null, "the fourth sweep asks for diamonds");
        Assert.StartsWith("No free sweeps left", GameFixture.Text("GUI_Alert/label"));
        _game.Click("GUI_Alert/btnCancel");
        // Cancelling the diamond sweep sends nothing.
        Assert.Equal(before, _game.requests.FindAll(c => c == 12904).Count);
        // ten sweeps at once need a higher VIP
        _game.Click("goWipeParent/btnWipe10");
        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "Sweeping ten times needs VIP 4.", "the VIP hint shows");
        _game.Click("GUI_Alert/btnCancel");
        _game.Click("GUI_BattleLevelPanel/btnClose");
        _BackToTown();
    }

    [Fact]
    public void AFightLostToAStrongerTurnShowsItsDataAndGoesBack()
    {
        _OpenCampaign();
        _game.Click("turn3");
        _game.Click("btnFight");
        ChooseTeam(_game);
        _game.Click("GUI_FormationPanel/btnFight");
        GameFixture.Expect(() => GameFixture.Active("GUI_DotaUI") != null, "the fight shows");
        // 120 s, since a lost fight runs to its end.
        GameFixture.Expect(() => GameFixture.Active("GUI_CopyFail") != null, "the fight is lost", 120f);
        Assert.Null(GameFixture.Active("GUI_CopyReward"));
        _game.Click("GUI_CopyFail/btnData");
        GameFixture.Expect(() => GameFixture.Active("phxOppHero/template0") != null, "the statistics show");
        // the level 60 enemies dealt more damage than the team
        Assert.Equal(1f, _MaxBar("phxOppHero"));
        Assert.True(_MaxBar("phxMyHero") < 1f);
        Assert.True(int.Parse(GameFixture.Text("phxMyHero/template0/txtHurt")) > 0);
        _game.Click("GUI_DotaDataUI/btnClose");
        _game.Click("GUI_CopyFail/btnMenu");
        GameFixture.Expect(() => GameFixture.Active("GUI_DotaUI") == null && GameFixture.Active("GUI_BattlePanel") != null, "the campaign is back", 20f);
        // the lost result keeps the connection and the turn stays uncleared
        Assert.Null(GameFixture.Active("GUI_Alert"));
        Assert.Null(GameFixture.Active("turn3/stars"));
        _BackToTown();
    }

    // the formation keeps the last team fought with: the two heroes are ticked unless they are already
    public static void ChooseTeam(GameFixture game)
    {
        foreach (string hero in new[] { "firstPhalanx/template0", "thirdPhalanx/template0" })
        {
            GameFixture.Expect(() => GameFixture.Active(hero) != null, hero + " is not shown");
            // The condition is never true, so this only runs the game 0.3 s before the tick is
            // read.
            Harness.RunUntil(() => false, 0.3f);
            // A click on a ticked hero would take it out of the team, so only unticked heroes are
            // clicked.
            if (!GameFixture.Active(hero + "/imgChcker").GetComponent<UISprite>().enabled) game.Click(hero);
        }
    }

    /// <summary>
    /// Gives 0 when the row has no slider.
    /// </summary>
    private static float _MaxBar(string phalanx)
    {
        float max = 0f;
        foreach (UISlider bar in GameFixture.Active(phalanx).GetComponentsInChildren<UISlider>()) max = Mathf.Max(max, bar.value);
        return max;
    }
}
