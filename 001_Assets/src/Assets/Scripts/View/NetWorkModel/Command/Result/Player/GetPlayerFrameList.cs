/*
 * Command 13111 is paired with GetPlayerFrameList, an int array of frame ids.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class GetPlayerFrameList
    {
        public int[] frameList;
    }

    [Cmd(13111, typeof(GetPlayerFrameList), "拉取战队边框列表", true)]
    public class GetPlayerIconFrame_Cmd : Command
    {
        public GetPlayerIconFrame_Cmd()
        {
        }
    }
}
