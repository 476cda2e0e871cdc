/*
 * One test walks a daily activity copy from the town through opening it, fighting its first turn
 * to the reward, sweeping it once for diamonds and closing back to the town. Progress is checked
 * through the request numbers the fixture recorded and through UI text. The team choice reuses
 * CopyFightTests.ChooseTeam, and the reward icon read before the fight is compared with the
 * sweep's first item.
 */
using System;
using UnityEngine;
using Xunit;

// Activity battles: the town's trials building opens the daily copies; a copy's turn is fought to its reward (27002,
// 27003), then swept once for diamonds (no sweep goods: the hint asks first) and the sweep's rewards show (27005): the
// goods the turn lists.
[Collection("game")]
public class ActivityCopyTests
{
    private readonly GameFixture _game;

    public ActivityCopyTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    /// <summary>
    /// The first copy in the activity list, clicked twice: once to fight and once to sweep.
    /// </summary>
    private const string CAVERNS = "GUI_ActivityBattlePanel/DragPanel/uiCenterOnChild/phalanx/template0/btnItem";

    [Fact]
    public void ADailyCopyIsFoughtToItsRewardAndSwept()
    {
        GameFixture.Expect(() => GameFixture.Active("holl/btnActivityBattle") != null, "the trials building shows");
        // The condition is never true, so this run ends only on its 0.3f argument, before the
        // building is tapped.
        Harness.RunUntil(() => false, 0.3f);
        Assert.True(Player.Tap(GameFixture.Active("holl/btnActivityBattle")), "the trials building is not on screen");
        _game.Click(CAVERNS);
        _game.Click("btnLevel0");
        GameFixture.Expect(() => GameFixture.Text("GUI_BattleLevelPanel/txtLevelName") == "Cavern Depths", "the turn shows");
        GameFixture.Expect(() => GameFixture.Active("GUI_BattleLevelPanel/rewardPhalanx/template0/imgIcon") != null, "the turn lists its reward");
        // Saved to compare with the sweep's first item at the end.
        string reward = GameFixture.Active("GUI_BattleLevelPanel/rewardPhalanx/template0/imgIcon").GetComponent<UISprite>().spriteName;
        _game.Click("GUI_BattleLevelPanel/btnFight");
        CopyFightTests.ChooseTeam(_game);
        _game.Click("GUI_FormationPanel/btnFight");
        GameFixture.Expect(() => _game.requests.Contains(27002) && GameFixture.Active("GUI_DotaUI") != null, "the fight shows");
        GameFixture.FightUntil(() => GameFixture.Active("GUI_CopyReward/goParent/buttonPart/btnAgain") != null, "the fight is won");
        // 27003 has gone out by the time the reward's buttons show.
        Assert.Contains(27003, _game.requests);
        _game.Click("GUI_CopyReward/goParent/buttonPart/btnAgain");

        _game.Click(CAVERNS);
        _game.Click("btnLevel0");
        _game.Click("goWipeParent/btnWipe");
        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "No free sweeps left. Sweep 1 times for 1 diamonds?", "the sweep asks for diamonds");
        // No 27005 goes out before the diamond cost is confirmed.
        Assert.DoesNotContain(27005, _game.requests);
        _game.Click("GUI_Alert/btnOK");
        // The first sweep entry shows 800 coins.
        GameFixture.Expect(() => GameFixture.Text("GUI_CopyWipeReward/uiScrollView/uiCenterOnChild/phalanxWipe/template0/txtCoin") == "800", "the sweep's rewards show");
        Assert.Contains(27005, _game.requests);
        Assert.Equal(reward, GameFixture.Active("GUI_CopyWipeReward/uiScrollView/uiCenterOnChild/phalanxWipe/template0/phalanxItem/template0/imgIcon").GetComponent<UISprite>().spriteName);
        _game.Click("GUI_CopyWipeReward/btnClose");
        _game.Click("GUI_BattleLevelPanel/btnClose");
        _game.Click("GUI_ActivityDetailsPanel/Mask");
        _game.Click("GUI_ActivityBattlePanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_ActivityBattlePanel") == null, "the town is back", 20f);
    }
}
