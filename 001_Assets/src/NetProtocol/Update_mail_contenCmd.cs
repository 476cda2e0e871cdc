/*
 * Declares command 19006. Update_mail_content_up names a mail id, and the bound
 * Update_mail_content_down holds that id with its content text.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(19006, typeof(Update_mail_content_down), "get mail content from server", true)]
    public class Update_mail_contenCmd : Command
    {
    }

    public class Update_mail_content_up
    {
        public long mail_id;
    }

    public class Update_mail_content_down
    {
        public long mail_id;
        public string content;
    }

    /// <summary>
    /// Mail_attach_items is used by Update_mailsDown, not by this command's types.
    /// </summary>
    public class Mail_attach_items
    {
        public byte pos;
        public int tplId;
        public int count;
    }

}
