/*
 * Command 13112 is paired with GetFrameDown, which holds a single int frame id.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class GetFrameDown
    {
        public int frameId;
    }

    [Cmd(13112, typeof(GetFrameDown), "获取战队边框", true)]
    public class GetPlayerFrameDown_Cmd : Command
    {
        public GetPlayerFrameDown_Cmd()
        {
        }
    }
}
