using Xunit;

// J8 the guild's team battle, from the town's guild button (the guild made by the first guild test): the team
// copies, a chapter opened by the leader, entered into the team-copy map, and back.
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
    public void TheLeaderOpensATeamCopyAndEntersIt()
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
        GameFixture.Expect(() => GameFixture.Text(chapter + "txtProgress") == "0%", "the chapter is opened");
        Assert.Equal("Choose", GameFixture.Text(chapter + "btnEnter/txtEnter"));

        _game.Click(chapter + "btnEnter");
        _game.Click("GUI_TeamBattleEntryAlert/btnEnter");
        GameFixture.Expect(() => GameFixture.Text("GUI_BattlePanel/goTitle/labelTitle") == "Team copy", "the team copy's map shows");
        Assert.Contains(30301, _game.requests);
        _game.Click("GUI_BattlePanel/btnClose");
        _game.Click("GUI_TeamBattleEntryPanel/btnClose");
        GuildTests.Close(_game);
    }
}
