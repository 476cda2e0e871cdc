/*
 * Shows the mailbox list with its read-all and cancel buttons. _Init loads text, wires the
 * handlers, warns when the mailbox holds 100 or more mails, and then builds the rows from
 * MailManager.mails; UpdateMails can be called again to rebuild them. Read-all goes through
 * READ_ALL_MAIL and asks for confirmation first when any listed mail has attachments. Cancel hides
 * the panel through HIDE_MAIL_PANEL and may start one of two tutorials, depending on the mercenary
 * count.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

public class MailPanel : Panel
{
    Layout_MailPanel _mLayout;

    string _sureToReceviceAllMail;
    string _haveNoMail;

    /// <summary>
    /// Recomputed by each UpdateMails; true when any built row's mail has attachments.
    /// </summary>
    bool _ifHaveAttachments;

    #region GameObjects
    Layout_MailPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailPanel>();
            }
            return _mLayout;
        }
    }

    public AsynPhalanx phalanx
    {
        get { return _layout.phalanx; }
    }

    public UIButton btnCancel
    {
        get { return _layout.btnCancel; }
    }

    public UIButton btnReadAll
    {
        get { return _layout.btnReadAll; }
    }
    UIScrollView _scrollView;

    public UIScrollView scrollView {
        get 
        {
            if (null == _scrollView)
            {
                // Looked up once by child name and then cached.
                _scrollView = UIUtil.GetChildByName<UIScrollView>(gameObject, "DragablePanel", true);
            }

            return _scrollView;
        }
        private set { _scrollView = value; }
    }
    #endregion

    protected override void _Init()
    {
        _sureToReceviceAllMail = OTManager.Get("sure_to_recevice_all_mail");
        _haveNoMail = OTManager.Get("no_mail");

        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnReadAll).onClick += _OnClickBtnReadAll;

        _CheckMailFull();

        UpdateMails();

        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;

    }

    void _OnMaskClick(GameObject go)
    {
        // Unlike the cancel button, the mask recycles the panel object directly, without sending
        // HIDE_MAIL_PANEL or checking tutorials.
        Pool.Recycle(gameObject);
    }

    void _CheckMailFull()
    {
        if (MailManager.instance.mails.Count >= 100)
        {
            Pool.GetUI<Notify>("GUI_Notify").SetNotify(OTManager.Get("mails_full"), null);
        }
    }

    public void UpdateMails()
    {        
        _ifHaveAttachments = false;
        scrollView.ResetPosition();

        phalanx.Build<MailItem,NetProtocol.Update_mailsDown>(100, 1, MailManager.instance.mails.ToArray());

        // Reads mails by row index, which relies on Build creating the rows in the same order as
        // the array passed in.
        for (int i = 0; i < phalanx.items.Count; i++)
        {
            if(MailManager.instance.mails[i].mail_attach_items.Length > 0)
            {
                _ifHaveAttachments = true;
            }
        }

        // Read-all is hidden when there are no mails; an empty list still builds, with no rows.
        if(MailManager.instance.mails.Count <= 0)
        {
            btnReadAll.gameObject.SetActive(false);
        }
        else
        {
            btnReadAll.gameObject.SetActive(true);
        }
    }

    void _OnClickBtnReadAll(GameObject go)
    {
		Audio.PlayClickOk();
		// isHaveReadableMail gates the whole action; without readable mail only the no-mail notice
		// appears.
		if (MailManager.instance.isHaveReadableMail)
		{
            if(_ifHaveAttachments)
            {
				GameObject go_alert = Pool.GetUI("GUI_Alert");
				// READ_ALL_MAIL is sent only from the alert's confirm callback; the second
				// callback is null.
				go_alert.GetComponent<Alert>().SetAlertInfo(_sureToReceviceAllMail, () =>
					{
						PureMVC.Patterns.Facade.Instance.SendNotification("READ_ALL_MAIL");
					}, null);
            }
            else
            {
                PureMVC.Patterns.Facade.Instance.SendNotification("READ_ALL_MAIL");
            }
            
        }
        else
        {
			GameObject go_nofify = Pool.GetUI("GUI_Notify");
			Pool.GetComponent<Notify>(go_nofify).SetNotify(_haveNoMail, null);
        }

    }

    void _OnClickBtnCancel(GameObject go)
    {
        Audio.PlayClickClose();
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_MAIL_PANEL");

        // The tutorials are checked in order: the five-mercenary one is considered only once the
        // four-mercenary one is passed. Each fires only at exactly its count.
        if (!GuideModule.IsToturialPassed(ToturialType.Summon_Hero_Take_Medicine))
        {
            Debug.Log("IsToturialPassed*******Summon_Hero_Take_Medicine");
            if (HeroManager.instance.mercenaries.Count == 4)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.Summon_Hero_Take_Medicine);
            }
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Summon_Hero_Take_Medicine_5))
        {
            Debug.Log("IsToturialPassed*******Summon_Hero_Take_Medicine_5");
            if (HeroManager.instance.mercenaries.Count == 5)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.Summon_Hero_Take_Medicine_5);
            }
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnReadAll).onClick -= _OnClickBtnReadAll;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
    }
}
