/*
 * BindMailUp sends an sn and a mail string. BindMailDown is tied to command 11000 and returns a
 * user id with mail and psd strings.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class BindMailUp
    {
        public short sn;
        public string mail;
    }
    public class BindMailDown
    {
        public long userId;
        public string mail;
        public string psd;
    }
    [Cmd(11000, typeof(BindMailDown), "bind mail with user account", true)]
    public class BindMailCmd : Command
    {
        public BindMailCmd()
        {
        }
    }
}
