/*
 * Mirrors the server's mail list and mail contents and raises UI events when they change. Init
 * registers three protocol listeners once, and Clear removes them and empties all state. List
 * replies merge into mails by mail_id and resort it. Status replies update or drop known mails,
 * and content replies replace the stored content for their mail.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;

// The mails: list (19004), state changes (19005) and contents (19006) from the server.
// Status 1 = unread (its attachments not taken yet; MailItem, MailDetails), 0 = read, any other = removed.
// The first list asked by the town's mail button (isClickUpdate) opens the mail box.
public class MailManager : IManager
{
    public const string UPDATE_MAILS = "UPDATE_MAILS";
    public const string UPDATE_MAIL_CONTENTS = "UPDATE_MAIL_CONTENTS";
    public const byte STATUS_READ = 0;
    public const byte STATUS_UNREAD = 1;

    private static MailManager _instance = new MailManager();
    public static MailManager instance { get { return _instance; } }

    public List<Update_mailsDown> mails = new List<Update_mailsDown>();
    public List<Update_mail_content_down> mailContents = new List<Update_mail_content_down>();
    public List<KeyValuePair<int, int>> lastMailAttachments;
    public long showingMailId;
    public bool isClickUpdate;
    /// <summary>
    /// True when any stored mail has status 1; it is recomputed on each read.
    /// </summary>
    public bool isHaveReadableMail { get { return mails.Exists(m => m.status == STATUS_UNREAD); } }
    private bool _inited;

    private MailManager() { }

    public void Init()
    {
        if (_inited) return;
        _inited = true;
        ProtocolManager.AddListener<PtAction<Update_mailsDown[]>>(19004, _OnMails);
        ProtocolManager.AddListener<PtAction<Update_mail_statusDown[]>>(19005, _OnMailStatus);
        ProtocolManager.AddListener<PtAction<Update_mail_content_down>>(19006, _OnMailContent);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_mailsDown[]>>(19004, _OnMails);
        ProtocolManager.RemoveListener<PtAction<Update_mail_statusDown[]>>(19005, _OnMailStatus);
        ProtocolManager.RemoveListener<PtAction<Update_mail_content_down>>(19006, _OnMailContent);
        _inited = false;
        mails = new List<Update_mailsDown>();
        mailContents = new List<Update_mail_content_down>();
        lastMailAttachments = null;
        showingMailId = 0;
        isClickUpdate = false;
    }

    private void _OnMails(int errCode, Update_mailsDown[] down = null)
    {
        if (errCode != 0) return;
        // A null reply counts as an empty list, so the sort and UPDATE_MAILS still happen.
        foreach (var m in down ?? new Update_mailsDown[0])
        {
            // Attachment arrays are never left null, so readers can iterate them without a check.
            if (m.mail_attach_items == null) m.mail_attach_items = new Mail_attach_items[0];
            // A mail already held is replaced rather than duplicated: the entry with the same
            // mail_id is removed before the new one is added.
            mails.RemoveAll(old => old.mail_id == m.mail_id);
            mails.Add(m);
        }
        // Sorts by stamp descending, so the newest mail comes first.
        mails.Sort((a, b) => b.stamp.CompareTo(a.stamp));
        EventManager.instance.DispatchEvent(this, UPDATE_MAILS);
        // The panel opens only for the first list that follows a click; the flag in GetDataOnce
        // stops later replies from opening it again.
        if (isClickUpdate && !GetDataOnce.hadGetData_mail)
        {
            GetDataOnce.hadGetData_mail = true;
            isClickUpdate = false;
            Facade.Instance.SendNotification(MailNotes.SHOW_MAIL_PANEL);
        }
    }

    // a state the client does not know (removed) drops the mail
    private void _OnMailStatus(int errCode, Update_mail_statusDown[] down = null)
    {
        if (errCode != 0 || down == null) return;
        foreach (var s in down)
        {
            var mail = mails.Find(m => m.mail_id == s.mail_id);
            // Status for a mail not in the list is skipped rather than added.
            if (mail == null) continue;
            if (s.status != STATUS_READ && s.status != STATUS_UNREAD) mails.Remove(mail);
            else mail.status = s.status;
        }
        EventManager.instance.DispatchEvent(this, UPDATE_MAILS);
    }

    private void _OnMailContent(int errCode, Update_mail_content_down down = null)
    {
        if (errCode != 0 || down == null) return;
        // At most one content entry is kept per mail id; a newer reply replaces the older one.
        mailContents.RemoveAll(c => c.mail_id == down.mail_id);
        mailContents.Add(down);
        EventManager.instance.DispatchEvent(this, UPDATE_MAIL_CONTENTS);
    }
}
