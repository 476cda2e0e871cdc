/*
 * Declares command 19003 with no payload type. Remove_mailUp carries the long mail ids.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(19003, null, "remove mail from mail list", true)]
	public class Remove_mailCmd : Command { 
	}

    public class Remove_mailUp
    {
        public long[] mails;
    }
}
