/*
 * Declares command 25000 with no payload type. InvitationCodeUp holds the code as a string.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(25000, null, "邀请码", true)]
    public class InvitationCodeUpCmd : Command
    {
    }

    public class InvitationCodeUp
    {
        public string code;
    }
}
