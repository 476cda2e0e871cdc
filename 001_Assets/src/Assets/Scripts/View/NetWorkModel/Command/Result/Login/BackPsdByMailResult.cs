/*
 * Command 10034 has a null type; BackPsdByMailUp sends a short sn with a mail string.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class BackPsdByMailUp
    {
        public short sn;
        public string mail;
    }
    [Cmd(10034, null, "back psd by mail", true)]
    public class BackPsdByMailCmd : Command
    {
        public BackPsdByMailCmd()
        {
        }
    }
}
