using System.Reflection;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using Xunit;

// The game's protocol code (ProtocolManager, the socket, PackageConverter) against the game server stand-in.
public class NetworkTests
{
    private static void Connect(string world)
    {
        int port = Harness.StartServer(world);
        ProtocolManager.instance.Init(typeof(RoleListCmd).Assembly);
        SocketWacher.instance.Connect("127.0.0.1", port);
        Assert.True(Harness.RunUntil(() => SocketManager.instance.socket.Connected));
    }

    [Fact]
    public void RoleListRequestGetsTheDecodedReply()
    {
        Connect(@"{ ""replies"": { ""10002"": { ""reply"": { ""roleInfo"": [
            { ""id"": 1001, ""level"": 12, ""sn"": 3, ""name"": ""Arthas"" }, { ""id"": 1002, ""level"": 1, ""name"": ""Jaina"" } ] } } } }");
        RoleList got = null;
        PtAction<RoleList> handler = (err, down) => got = down;
        ProtocolManager.AddListener(10002, handler);

        ProtocolManager.instance.SendMessage(10002);

        Assert.True(Harness.RunUntil(() => got != null));
        ProtocolManager.RemoveListener(10002, handler);
        Assert.Equal(2, got.roleInfo.Length);
        Assert.Equal("Arthas", got.roleInfo[0].name);
        Assert.Equal(12, got.roleInfo[0].level);
        Assert.Equal(3, got.roleInfo[0].sn);
        Assert.Equal(1002, got.roleInfo[1].id);
    }

    [Fact]
    public void ErrorCodeReachesThePtActionHandler()
    {
        Connect(@"{ ""replies"": { ""10003"": { ""error"": 7 } } }");
        int? error = null;
        PtAction<CreatRoleResult> handler = (err, down) => error = err;
        ProtocolManager.AddListener(10003, handler);

        ProtocolManager.instance.SendMessage(10003);

        Assert.True(Harness.RunUntil(() => error != null));
        ProtocolManager.RemoveListener(10003, handler);
        Assert.Equal(7, error);
    }
}
