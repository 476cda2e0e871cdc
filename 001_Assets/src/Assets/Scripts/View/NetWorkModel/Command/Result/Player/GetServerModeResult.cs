/*
 * Command 13107 is paired with GetServerModeDown, a single byte, so it can hold at most 256
 * distinct modes.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class GetServerModeDown
    {
        public byte serverMode;
    }

    [Cmd(13107, typeof(GetServerModeDown), "Get Server Mode", true)]
    public class Get_Server_Mode_Cmd : Command
    {
        public Get_Server_Mode_Cmd()
        {
        }
    }
}
