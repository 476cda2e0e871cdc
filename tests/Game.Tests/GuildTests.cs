using Xunit;

// J36 guild, from the town's guild button: the guild list, then creating a guild.
[Collection("game")]
public class GuildTests
{
    private readonly GameFixture _game;

    public GuildTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void APlayerWithoutAGuildSeesTheListAndCreatesOne()
    {
        _game.Click("guildBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildEnterPanel/dragPanel/content/template0/guildName") == "Knights", "the guilds show");
        _game.Click("createGuildBtn");
        _game.Click("nameInput");
        UICamera.Submit(Player.Find("nameInput"), "Heroes");
        _game.Click("GUI_GuildCreatePanel/createGuildBtn");

        GameFixture.Expect(() => GameFixture.Text("GUI_GuildMainView/guildName") == "Heroes", "the new guild shows");
        Assert.Contains(30001, _game.requests);
        if (GameFixture.Active("GUI_Alert/btnOK") != null) _game.Click("GUI_Alert/btnOK");
        _game.Click("GUI_GuildMainView/closeBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildMainView") == null && GameFixture.Active("guildBtn") != null, "the town is back");
    }
}
