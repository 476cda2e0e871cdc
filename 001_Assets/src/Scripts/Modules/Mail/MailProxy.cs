/*
 * Turns mail network replies and MailManager events into notifications. ReadMail sends protocol
 * 19002 with the mail ids, and a 19002 reply with error code 0 raises READ_MAIL_COMPLETE.
 * MailManager's UPDATE_MAILS event raises UPDATE_MAILS; its contents event raises
 * SHOW_MAIL_DETAILS_PANEL only while a mail is marked as showing.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// 邮箱的数据代理
/// </summary>  
public class MailProxy : Proxy
{
    public static string NAME = "MailProxy";

    public MailProxy() : base(NAME)
    {
    }
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction>(19002,_OnReadMailComplete);
        EventManager.AddListener<System.Action>(MailManager.instance,"UPDATE_MAILS",_OnMailUpdates);
        EventManager.AddListener<System.Action>(MailManager.instance,"UPDATE_MAIL_CONTENTS",_OnMailContentsUpdates);
    }
    
    void _OnMailUpdates()
    {
        SendNotification(MailNotes.UPDATE_MAILS);
    }
    void _OnReadMailComplete(int errCode)
    {
        // Any nonzero error code is dropped silently.
        if(errCode == 0)
        {
            SendNotification(MailNotes.READ_MAIL_COMPLETE);
        }
    }

    void _OnMailContentsUpdates()
    {
        // A showingMailId of 0 means no mail is being viewed, so no details panel is requested.
        if(MailManager.instance.showingMailId != 0L)
            SendNotification(MailNotes.SHOW_MAIL_DETAILS_PANEL);
    }

    public void ReadMail(long[] mails)
    {
        ProtocolManager.Send(19002,new Read_mailUp(){mails = mails});
    }

    public override void OnRemove()
    {
        // Removes exactly the listeners added in OnRegister.
        ProtocolManager.RemoveListener<PtAction>(19002,_OnReadMailComplete);
        EventManager.RemoveListener<System.Action>(MailManager.instance,"UPDATE_MAILS",_OnMailUpdates);
        EventManager.RemoveListener<System.Action>(MailManager.instance,"UPDATE_MAIL_CONTENTS",_OnMailContentsUpdates);
    }
}
