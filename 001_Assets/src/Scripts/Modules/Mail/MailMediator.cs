/*
 * Opens and closes the mailbox UI and reacts to mail notifications. It keeps a reference to the
 * open MailPanel and forwards list updates to it. It opens a details panel for the mail that
 * MailManager marks as showing, and clears the stored last attachments once a read completes.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// 邮箱的中介者类
/// </summary>  
public class MailMediator : Mediator
{
    public static string NAME = "MailMediator";

    private MailPanel _mailPanel;

    public MailMediator() : base(NAME)
    {
        
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Every name handled in HandleNotification must be listed here, or PureMVC never delivers it.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(MailNotes.SHOW_MAIL_PANEL);
        list.Add(MailNotes.HIDE_MAIL_PANEL);
        list.Add(MailNotes.READ_MAIL_COMPLETE);
        list.Add(MailNotes.UPDATE_MAILS);
        list.Add(MailNotes.SHOW_MAIL_DETAILS_PANEL);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case MailNotes.SHOW_MAIL_PANEL:
                // A second SHOW replaces the stored reference with the newly fetched panel.
                GameObject mail = Pool.GetUI("GUI_MailBox");
                _mailPanel = mail.GetComponent<MailPanel>();
                return;
            case MailNotes.HIDE_MAIL_PANEL: 
                if (_mailPanel != null)
                {
                    _mailPanel.ToClosePanel();
                    // The reference is cleared so that later UPDATE_MAILS notifications are
                    // ignored until the panel is shown again.
                    _mailPanel = null;
                }
                return;
            case MailNotes.UPDATE_MAILS:
                // Updates that arrive while no panel is open are dropped.
                if (_mailPanel != null)
                    _mailPanel.UpdateMails();
                return;
            case MailNotes.READ_MAIL_COMPLETE:
                _ShowConfirmPanel();
                return;
            case MailNotes.SHOW_MAIL_DETAILS_PANEL:
                _ShowMailDetailsPanel();
                return;
        }
    }
    private void _ShowMailDetailsPanel()
    {
        // Looks up the mail by showingMailId. If no mail matches, no panel opens.
        var mail = MailManager.instance.mails.Find(m=>
            m.mail_id == MailManager.instance.showingMailId);
        if (mail != null)
        {
            Pool.GetUI("GUI_MailDetails").GetComponent<MailDetails>().UpdateContent(mail);
        }
    }
    private void _ShowConfirmPanel()
    {
        // Clears the list only when it holds attachments; a null or empty list is left as it is.
        if (MailManager.instance.lastMailAttachments != null && MailManager.instance.lastMailAttachments.Count > 0)
        {
            MailManager.instance.lastMailAttachments = null;
        }
    }
}
