/*
 * Walks the team battle in a single test, from the guild's chapter list through the fight's reward
 * screens and back to the town, checking the request codes sent along the way. The chapter may
 * already have been opened by another test in the shared collection, so Open is tapped only when
 * the progress says "Not opened". The map's attempt counter reads 2/2 before the fight and 1/2
 * after it, and LeaveTheTeamCopy ends the test.
 */
using UnityEngine;
using Xunit;

// The guild's team battle, from the town's guild button (the guild made by the first guild test): the team
// copies, a chapter opened by the leader, entered into the team-copy map, its turn fought to the result, and back.
[Collection("game")]
public class TeamBattleTests
{
    private readonly GameFixture _game;

    public TeamBattleTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        GuildTests.CreateOnce(_game);
    }

    [Fact]
    public void TheLeaderOpensATeamCopyAndFightsItsTurn()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/btnTeamBattle");
        string chapter = "GUI_TeamBattleEntryPanel/phxTeamBattles/template0/";
        GameFixture.Expect(() => GameFixture.Text(chapter + "txtBattleName") == "Team copy", "the team copies show");
        Assert.Contains(30300, _game.requests);
        if (GameFixture.Text(chapter + "txtProgress") == "Not opened")
        {
            Assert.Equal("Open", GameFixture.Text(chapter + "btnEnter/txtEnter"));
            _game.Click(chapter + "btnEnter");
            _game.Click("GUI_Alert/btnOK");
        }
        // The wait sits outside the branch, so it also covers a chapter opened earlier.
        GameFixture.Expect(() => GameFixture.Text(chapter + "txtProgress") == "0%", "the chapter is opened");
        // Once the chapter is open, the same button reads Choose and enters.
        Assert.Equal("Choose", GameFixture.Text(chapter + "btnEnter/txtEnter"));

        _game.Click(chapter + "btnEnter");
        _game.Click("GUI_TeamBattleEntryAlert/btnEnter");
        GameFixture.Expect(() => GameFixture.Text("GUI_BattlePanel/goTitle/labelTitle") == "Team copy", "the team copy's map shows");
        Assert.Contains(30301, _game.requests);
        Assert.Equal("2/2", GameFixture.Text("txtTimesCount"));
        _game.Click("turn1");
        GameFixture.Expect(() => GameFixture.Text("GUI_BattlePanel/goTeamBattle/txtBattleName") == "The Guild Hall", "the turn shows");
        UISprite enemy = GameFixture.Active("GUI_BattlePanel/goTeamBattle/phxboxEnemy/template0/imgPhoto").GetComponent<UISprite>();
        Assert.Equal("hero_10012", enemy.spriteName);
        // The enemy photo is expected in its plain white colour.
        Assert.Equal(Color.white, enemy.color);
        Assert.Equal("scroll_exp", GameFixture.Active("GUI_BattlePanel/goTeamBattle/phxboxThings/template1/imgIcon").GetComponent<UISprite>().spriteName);
        _game.Click("GUI_BattlePanel/goTeamBattle/btnFight");
        // Each hero is found by its row in the formation and tapped only when its check mark
        // sprite is off, so a hero already chosen is left as it is.
        foreach (string hero in new[] { "firstPhalanx/template0", "thirdPhalanx/template0" })
        {
            GameFixture.Expect(() => GameFixture.Active("GUI_FormationPanel/uiScrollView/" + hero) != null, hero + " is not shown");
            // The condition is never true, so the game runs the full 0.3 before the check mark is
            // read.
            Harness.RunUntil(() => false, 0.3f);
            if (!GameFixture.Active("GUI_FormationPanel/uiScrollView/" + hero + "/imgChcker").GetComponent<UISprite>().enabled) _game.Click("GUI_FormationPanel/uiScrollView/" + hero);
        }
        _game.Click("GUI_FormationPanel/btnFight");
        GameFixture.Expect(() => _game.requests.Contains(30305), "the fight is asked");
        // The fight gets a 120 wait, the longest in this test.
        GameFixture.Expect(() => GameFixture.Active("GUI_TeamCopyReward") != null, "the fight ends", 120f);
        Assert.Contains(30306, _game.requests);
        // The popups come in order: the guild's goods found, closed by its mask, then the damage
        // record, closed by its mask, and only then is the reward screen read.
        GameFixture.Expect(() => GameFixture.Active("GUI_FindGuildItemsPanel/phxItems/template0/imgIcon") != null, "the guild's goods found show");
        Assert.Equal("scroll_exp", GameFixture.Active("GUI_FindGuildItemsPanel/phxItems/template0/imgIcon").GetComponent<UISprite>().spriteName);
        _game.Click("GUI_FindGuildItemsPanel/Mask");
        // The record's current damage must repeat the reward screen's damage text, so both show
        // the number from the same fight.
        GameFixture.Expect(() => GameFixture.Text("GUI_TeamHighest/curDamage") == "Your damage: " + GameFixture.Text("GUI_TeamCopyReward/txtDamage"), "the new record shows");
        Assert.Equal("Valka", GameFixture.Text("GUI_TeamHighest/plauerName"));
        _game.Click("GUI_TeamHighest/mask");
        Assert.Equal("240", GameFixture.Text("GUI_TeamCopyReward/txtCoin"));
        // The damage text must parse as an int greater than 0.
        Assert.True(int.Parse(GameFixture.Text("GUI_TeamCopyReward/txtDamage")) > 0);
        _game.Click("GUI_TeamCopyReward/btnNext");
        // Next returns to the map, where the attempt counter has dropped by one.
        GameFixture.Expect(() => GameFixture.Active("GUI_TeamCopyReward") == null && GameFixture.Active("GUI_BattlePanel/btnClose") != null, "the team copy's map is back", 20f);
        Assert.Equal("1/2", GameFixture.Text("txtTimesCount"));
        SpoilsTests.LeaveTheTeamCopy(_game);
    }
}
