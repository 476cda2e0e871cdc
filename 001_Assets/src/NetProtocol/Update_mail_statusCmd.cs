/*
 * Declares command 19005, whose payload is an array of Update_mail_statusDown entries, each a mail
 * id with a byte status.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(19005, typeof(Update_mail_statusDown[]), "server push mail's state to client if mail's state changed", true)]
	public class Update_mail_statusCmd : Command { 
	}

    public class Update_mail_statusDown
    {
        public long mail_id;
        public byte status;
    }
}
