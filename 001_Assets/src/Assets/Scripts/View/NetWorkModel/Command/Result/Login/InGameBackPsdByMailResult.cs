/*
 * BackPsdCmd is bound to command 11001 with a null type. InGameBackPsdByMailUp has the same sn and
 * mail fields as BackPsdByMailUp.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    [Cmd(11001, null, "find psd", true)]
    public class BackPsdCmd : Command
    {
        public BackPsdCmd()
        {
        }
    }

    public class InGameBackPsdByMailUp
    {
        public short sn;
        public string mail;
    }
}
