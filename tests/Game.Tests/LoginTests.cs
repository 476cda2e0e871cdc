using Basic.Managers;
using Xunit;

// Log in (pick a server, create a role, enter) and the town, from the program's start.
[Collection("game")]
public class LoginTests
{
    private readonly GameFixture _game;

    public LoginTests(GameFixture game)
    {
        _game = game;
    }

    [Fact]
    public void StartLogsInThroughMaintenanceServerPickAndRoleCreationToTheTown()
    {
        _game.EnterTown();

        // The first hint is the maintenance notice, before a server is picked.
        Assert.Equal(OTManager.Get("hint_server_is_in_maintaining"), _game.hints[0]);
        Assert.Contains(65000, _game.requests);
        Assert.Contains("New Dawn", _game.shownServer);
        // 10002, 10003 and 10004 must go out in this order. A missing later request gives -1 and
        // fails.
        Assert.True(_game.requests.IndexOf(10003) > _game.requests.IndexOf(10002));
        Assert.True(_game.requests.IndexOf(10004) > _game.requests.IndexOf(10003));
        Assert.Equal("Hero", _game.townName);
        Assert.Equal("15", _game.townLevel);
    }
}
