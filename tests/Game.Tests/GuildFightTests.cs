/*
 * Drives the guild fight through the game's own panels, clicking objects by their paths and
 * reading labels and sprites back. The constructor puts the player in town and makes sure the
 * guild exists, using the one-time creation it shares with GuildTests. The single test then walks
 * from the guild view through the enemy list, the two-team formation, both battle rounds and the
 * reward screen, then back to the statistics and the replay. Before each next click it waits on a
 * visible label or panel, or on a request code appearing in _game.requests.
 */
using UnityEngine;
using Xunit;

// The guild fight, from the town's guild button (the guild made by the first guild test): the enemies, an
// attack through two teams and the battle of two rounds (Gregor's two teams), counted down between, to its result, the
// guild panels back, the statistics and a fight's replay (30046).
[Collection("game")]
public class GuildFightTests
{
    private readonly GameFixture _game;

    public GuildFightTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        // GuildTests keeps a static flag, so whichever of the two classes is built first creates
        // the guild and the other skips it.
        GuildTests.CreateOnce(_game);
    }

    [Fact]
    public void AnEnemyIsAttackedAndTheFightEndsInTheStatistics()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildFightBtn");
        string enemy = "GUI_GuildFightPanel/GH/GuildFightPanelPages/Draggable/common/Panel_1/content/";
        GameFixture.Expect(() => GameFixture.Text(enemy + "playerName") == "Gregor", "the enemies show");
        Assert.Equal("[00D2FF]2/2[-]", GameFixture.Text("GUI_GuildFightPanel/offensiveTimes"));
        Assert.Equal("900", GameFixture.Text(enemy + "labelHealth"));
        Assert.Equal("The round ends in ", GameFixture.Text("GUI_GuildFightPanel/RewardsCountDownTitle"));
        _game.Click(enemy + "offeniveBtn");

        Assert.Contains(30031, _game.requests);
        string hero = "GUI_FormationPanel/uiScrollView/firstPhalanx/template0";
        GameFixture.Expect(() => GameFixture.Active(hero) != null, "the team shows");
        Assert.Equal("hero_10011", GameFixture.Active("GUI_FormationPanel/enemyPhalanx/template0/imgPhoto").GetComponent<UISprite>().spriteName);
        Assert.Equal("12", GameFixture.Text("GUI_FormationPanel/enemyPhalanx/template0/txtLevel"));
        // The condition never holds, so this only steps engine frames for 0.3 seconds of frame
        // time before the check marks are read.
        Harness.RunUntil(() => false, 0.3f);
        // Clicks the hero only when his check mark is off, so a hero already chosen is not clicked
        // again.
        if (!GameFixture.Active(hero + "/imgChcker").GetComponent<UISprite>().enabled) _game.Click(hero);
        // Switches to the second team's tab, whose first hero is then chosen the same way.
        _game.Click("GUI_FormationPanel/goTeamBtnParent/phalanxBtn/template1");
        string second = "GUI_FormationPanel/uiScrollView/thirdPhalanx/template0";
        if (!GameFixture.Active(second + "/imgChcker").GetComponent<UISprite>().enabled) _game.Click(second);
        _game.Click("GUI_FormationPanel/btnFight");
        GameFixture.Expect(() => _game.requests.Contains(30035), "the attack is asked");
        GameFixture.Expect(() => GameFixture.Active("GUI_DotaUI") != null, "the fight shows");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/Label")?.StartsWith("The next round starts in ") == true, "round 1 ends in the countdown", 120f);
        // At the countdown between rounds the end-of-fight request has not been sent yet, so its
        // later arrival marks the end of round 2. Both round waits pass 120f, far more than the
        // 20f used for the return below.
        Assert.DoesNotContain(30032, _game.requests);
        GameFixture.Expect(() => _game.requests.Contains(30032), "round 2 plays to the end", 120f);
        GameFixture.Expect(() => GameFixture.Active("GUI_CopyReward") != null, "the fight is won");
        GameFixture.Expect(() => GameFixture.Active("GUI_CopyReward/goParent/starPart/imgVictory") != null, "the victory shows");

        _game.Click("btnExpeditionNext");
        GameFixture.Expect(() => GameFixture.Active("GUI_DotaUI") == null && GameFixture.Active("GUI_GuildFightPanel") != null, "the guild fight is back", 20f);
        _game.Click("GUI_GuildFightPanel/fightStatisticsBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildFightStatisticPanel/content/template0/result") == "Won", "the statistics show");
        Assert.Equal("Gregor", GameFixture.Text("GUI_GuildFightStatisticPanel/content/template0/defendName"));
        _game.Click("GUI_GuildFightStatisticPanel/content/template0/watchBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_FightRecordPanel/phxGroup/template0/trsTeam2/txtPlayerName") == "Gregor", "the fight's replay opens");
        _game.Click("GUI_FightRecordPanel/btnClose");
        _game.Click("GUI_GuildFightStatisticPanel/closeBtn");
        _game.Click("GUI_GuildFightPanel/btnClose");
        GuildTests.Close(_game);
        Assert.NotNull(GameFixture.Active("SCENE_Game/holl/btnGuild"));
    }
}
