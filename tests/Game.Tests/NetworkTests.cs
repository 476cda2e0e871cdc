/*
 * Exercises ProtocolManager on the game's live connection. A listener added for a code receives
 * the decoded reply array, and an error code reaches a PtAction listener. Each test removes its
 * listener after the reply, so later sends of that code do not reach it.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using Xunit;

// The game's protocol code (ProtocolManager, the socket, PackageConverter) on the game's own connection to the
// game server stand-in, with requests that no screen listens to at that time.
[Collection("game")]
public class NetworkTests
{
    public NetworkTests(GameFixture game)
    {
        // Every test waits for the socket to report Connected before sending.
        Assert.True(Harness.RunUntil(() => SocketManager.instance.socket.Connected));
    }

    [Fact]
    public void RequestGetsTheDecodedReply()
    {
        Search_guildDown[] got = null;
        PtAction<Search_guildDown[]> handler = (err, down) => got = down;
        ProtocolManager.AddListener(30004, handler);

        ProtocolManager.instance.SendMessage(30004);

        // RunUntil keeps the game running until the handler has set got.
        Assert.True(Harness.RunUntil(() => got != null));
        ProtocolManager.RemoveListener(30004, handler);
        Assert.Equal(2, got.Length);
        Assert.Equal(71, got[0].guild_id);
        Assert.Equal("Knights", got[0].guild_name);
        Assert.Equal(48000, got[0].power);
        Assert.Equal("Brave knights welcome.", got[0].notice);
        Assert.Equal("Mages", got[1].guild_name);
        Assert.Equal(602, got[1].frameId);
    }

    [Fact]
    public void ErrorCodeReachesThePtActionHandler()
    {
        int? error = null;
        PtAction handler = err => error = err;
        ProtocolManager.AddListener(30003, handler);

        ProtocolManager.instance.SendMessage(30003, new Guild_cancel_joinUp { guild_id = 71 });

        Assert.True(Harness.RunUntil(() => error != null));
        ProtocolManager.RemoveListener(30003, handler);
        // The one-argument PtAction gets only the error code, here 7.
        Assert.Equal(7, error);
    }
}
