/*
 * Declares command 19004, whose payload is an array of Update_mailsDown entries with id, type,
 * status, stamp, sender, title and attachments.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(19004, typeof(Update_mailsDown[]), "get mail list from server", true)]
	public class Update_mailsCmd : Command { 
	}

    public class Update_mailsDown
    {
        public long mail_id;
        public byte mail_type;
        public byte status;
        public int stamp;
        public string sender;
        public string title;
        /// <summary>
        /// Attachments reuse Mail_attach_items, which holds a position, a tplId and a count.
        /// </summary>
        public Mail_attach_items[] mail_attach_items;
    }
}
