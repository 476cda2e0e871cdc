using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 聊天请求战报
    /// </summary>
    [Cmd(28003, typeof(Request_fight_dataDown), "聊天请求战报", true)]
    public class Share_fight_dataCmd : Command
    {

    }
}
