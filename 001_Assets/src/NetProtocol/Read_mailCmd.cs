/*
 * Declares command 19002 with no payload type. Read_mailUp lists the mail ids as longs.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(19002, null, "read mail and recevie attachment", true)]
	public class Read_mailCmd : Command { 
	}

    public class Read_mailUp
    {
        public long[] mails;
    }
}
