/*
 * Walks the guild fight's panels, starting from the guild main view. It checks labels, sprite
 * names and slider values, and the protocol codes logged in the fixture's requests list. The
 * constructor calls GuildTests.CreateOnce after entering the town, and each test ends with
 * GuildTests.Close. The second test turns on swap mode, picks two teams in turn and waits for
 * their hero photos to trade places.
 */
using Xunit;

// The guild fight's other screens, from the town's guild button (the guild made by the first guild test): the
// rules, the plunder board (21003) and a player's card from it (21015), the enemy guild's card, an enemy's card; the
// defence teams (30100) and two of them swapped (30108).
[Collection("game")]
public class GuildFightPanelsTests
{
    private readonly GameFixture _game;

    public GuildFightPanelsTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        GuildTests.CreateOnce(_game);
    }

    [Fact]
    public void TheRulesTheBoardAndTheCardsOpenFromTheGuildFight()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildFightBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildFightPanel/ruleBtn") != null, "the guild fight shows");
        _game.Click("GUI_GuildFightPanel/ruleBtn");
        // The ?. makes a missing label give null, and comparing with true keeps that false instead
        // of throwing.
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildFightRule/txtRule")?.StartsWith("Each member attacks") == true, "the rules show");
        _game.Click("GUI_GuildFightRule/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildFightRule") == null, "the rules close");

        _game.Click("GUI_GuildFightPanel/rankBtn");
        // Every board path below shares this prefix under the personal-rank container.
        string board = "GUI_AllRankPanel/con3PersonalRank/";
        // The wait keys on the first row's name, which shows only once the board is filled.
        GameFixture.Expect(() => GameFixture.Text(board + "phx3PersionalRank/template0/txtName") == "Valka", "the plunder board shows, first first");
        Assert.Contains(21003, _game.requests);
        Assert.Equal("Orrin", GameFixture.Text(board + "phx3PersionalRank/template2/txtName"));
        Assert.Equal("pt_di2", GameFixture.Active(board + "imgMySpBest").GetComponent<UISprite>().spriteName);
        // The third argument is the decimal precision, so the slider must read 0.25 to three
        // places.
        Assert.Equal(0.25f, GameFixture.Active(board + "mySlider/slider").GetComponent<UISlider>().value, 3);
        _game.Click(board + "phx3PersionalRank/template0");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildRobPlayerInfo/txtName") == "Valka", "the player's card shows");
        Assert.Equal("1", GameFixture.Text("GUI_GuildRobPlayerInfo/txtLastAccountValue"));
        // Valka's first team shows two heroes: rows 0 and 1 carry levels 18 and 16.
        Assert.Equal("18", GameFixture.Text("GUI_GuildRobPlayerInfo/team1/template0/content/txtHeroLevel"));
        Assert.Equal("16", GameFixture.Text("GUI_GuildRobPlayerInfo/team1/template1/content/txtHeroLevel"));
        // Row 2 must have no content object, because the team has only two heroes.
        Assert.Null(GameFixture.Active("GUI_GuildRobPlayerInfo/team1/template2/content"));
        _game.Click("GUI_GuildRobPlayerInfo/Mask");
        _game.Click("GUI_AllRankPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildRobPlayerInfo") == null && GameFixture.Active("GUI_AllRankPanel") == null, "the board closes");

        _game.Click("GUI_GuildFightPanel/enemyGuildInfoBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_EnemyGuildInfo/guildMemberNumLabel") == "3", "the enemy guild's card shows");
        // Name, owner and power are joined with spaces, so one assertion checks all three labels.
        Assert.Equal("Knights Gregor 12400", GameFixture.Text("GUI_EnemyGuildInfo/guildNameLabel") + " " + GameFixture.Text("GUI_EnemyGuildInfo/guildOwnerNameLabel") + " " + GameFixture.Text("GUI_EnemyGuildInfo/guildPowerLabel"));
        _game.Click("GUI_EnemyGuildInfo/Mask");
        // The enemy path points at the first panel of the fight pages; clicking its goPanel opens
        // that enemy's card.
        string enemy = "GUI_GuildFightPanel/GH/GuildFightPanelPages/Draggable/common/Panel_1/";
        _game.Click(enemy + "goPanel");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildEnemyMemberInfo/name") == "Gregor", "the enemy's card shows");
        Assert.Equal("12", GameFixture.Text("GUI_GuildEnemyMemberInfo/teams/team1/template0/content/txtHeroLevel"));
        Assert.Equal("Knights", GameFixture.Text("GUI_GuildEnemyMemberInfo/guildNameLabel"));
        _game.Click("GUI_GuildEnemyMemberInfo/Mask");
        // Both cards must be closed before the fight panel itself is closed.
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildEnemyMemberInfo") == null && GameFixture.Active("GUI_EnemyGuildInfo") == null, "the cards close");

        _game.Click("GUI_GuildFightPanel/btnClose");
        GuildTests.Close(_game);
    }

    [Fact]
    public void TheDefenceTeamsAreSwapped()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildFightBtn");
        _game.Click("GUI_GuildFightPanel/goEditorFightTeam");
        string teams = "GUI_GuildTeamEditorPanel/asynPhalanx/";
        // The wait keys on the second team's photo; _Photo returns null until that object is
        // active.
        GameFixture.Expect(() => _Photo(teams + "template1") == "hero_10012", "the defence teams show");
        Assert.Equal("hero_10011", _Photo(teams + "template0"));
        Assert.Equal("Team 1", GameFixture.Text(teams + "template0/teamBg/Label"));
        _game.Click("GUI_GuildTeamEditorPanel/btnChange");
        // btnChange toggles swap mode, and its label changing to Stop swapping shows the mode is
        // on.
        Assert.Equal("Stop swapping", GameFixture.Text("GUI_GuildTeamEditorPanel/btnChange/Label"));
        // The second team is picked first and the first team second, and the two then trade
        // places.
        _game.Click(teams + "template1/btnChange");
        _game.Click(teams + "template0/btnChange");
        GameFixture.Expect(() => _Photo(teams + "template0") == "hero_10012", "the teams are swapped");
        // Code 30108 is checked only after the photos have changed.
        Assert.Contains(30108, _game.requests);
        Assert.Equal("hero_10011", _Photo(teams + "template1"));
        _game.Click("GUI_GuildTeamEditorPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildTeamEditorPanel") == null, "the defence teams close");
        _game.Click("GUI_GuildFightPanel/btnClose");
        GuildTests.Close(_game);
    }

    private static string _Photo(string team)
    {
        // Reads the sprite of the first hero photo in a team's phalanx, or returns null when that
        // object is not active.
        UnityEngine.GameObject photo = GameFixture.Active(team + "/Phalanx/template0/imgPhoto");
        return photo == null ? null : photo.GetComponent<UISprite>().spriteName;
    }
}
