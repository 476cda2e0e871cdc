/*
 * Enters and leaves the team copy through SpoilsTests' helpers, so it needs the same guild and
 * handles the chapter's opened or unopened state the same way. The two panels are checked in turn,
 * each closed by its mask before the next opens, and the turn is closed before leaving.
 */
using UnityEngine;
using Xunit;

// The team copy's rankings, from the town's guild button: the guild members' damage ranking of the chapter (21016,
// the chapter page's btnRanking) and the server-wide records of it (21017, a turn's btnRanking).
[Collection("game")]
public class TeamBattleRankingTests
{
    private readonly GameFixture _game;

    public TeamBattleRankingTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        GuildTests.CreateOnce(_game);
    }

    [Fact]
    public void TheDamageRankingAndTheRecordsShow()
    {
        SpoilsTests.EnterTheTeamCopy(_game);
        _game.Click("btnRanking");
        string rows = "GUI_DamageRankingPanel/scrollView/phalanx/";
        GameFixture.Expect(() => GameFixture.Text(rows + "template1/txtPlayerName") == "Hero", "the damage ranking shows");
        Assert.Equal("Brienne", GameFixture.Text(rows + "template0/txtPlayerName"));
        // The slider value is compared with 0.25 to 3 decimal places, since a float may not match
        // exactly.
        Assert.Equal(0.25f, GameFixture.Active(rows + "template1/sliderDamage").GetComponent<UISlider>().value, 3);
        _game.Click("GUI_DamageRankingPanel/Mask");
        GameFixture.Expect(() => GameFixture.Active("GUI_DamageRankingPanel") == null, "the ranking closes");

        _game.Click("turn1");
        // The records come from a turn: turn1 opens it on the map, and its btnRanking under
        // goTeamBattle is a different button from the chapter's one tapped above.
        _game.Click("GUI_BattlePanel/goTeamBattle/btnRanking");
        string record = "GUI_HighestDamageRecordPanel/";
        GameFixture.Expect(() => GameFixture.Text(record + "fastestComplete/txtCompleteTime") == "01:30:00", "the records show");
        Assert.Equal("Valka", GameFixture.Text(record + "firstBlood/txtPlayerName"));
        Assert.Equal("4800", GameFixture.Text(record + "content/scrollView/phalanx/template0/txtDamageValue"));
        Assert.Equal("hero_10011", GameFixture.Active(record + "content/scrollView/phalanx/template0/phalanxHeroList/template1/icon").GetComponent<UISprite>().spriteName);
        _game.Click("GUI_HighestDamageRecordPanel/Mask");
        GameFixture.Expect(() => GameFixture.Active("GUI_HighestDamageRecordPanel") == null, "the records close");

        _game.Click("GUI_BattlePanel/btnClose");
        // The turn is closed first, so the close button that LeaveTheTeamCopy presses then shuts
        // the map itself.
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel/goTeamBattle") == null, "the turn closes");
        SpoilsTests.LeaveTheTeamCopy(_game);
    }
}
