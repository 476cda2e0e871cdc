/*
 * Turns mail notifications into read requests on MailProxy. READ_MAIL sends the one id in the
 * body, and READ_ALL_MAIL sends every mail id that MailManager holds.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Net.Protocol;
using NetProtocol;
using System.Linq;

/// <summary>
/// 读取邮件的指令类
/// </summary>  
public class CmdReadMail : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        var proxy = Facade.RetrieveProxy(MailProxy.NAME) as MailProxy;
        if(notification.Name == MailNotes.READ_MAIL)
        {
            // The body is unboxed as long, so it must carry a boxed long; a boxed int would throw
            // InvalidCastException.
            proxy.ReadMail(new long[] {(long)notification.Body});
            return;
        }
        if(notification.Name == MailNotes.READ_ALL_MAIL)
        {
            proxy.ReadMail(
                MailManager.instance.mails.ConvertAll<long>(m=>m.mail_id).ToArray()); 
            return;
        }
    }
}
