/*
 * Fills the mail detail panel from a mail record: title, cached body text, sender and attachments,
 * then stretches the content background to fit. The vertical layout is relative: Awake records the
 * body label's starting height, and the sender and attachment blocks move down by however much the
 * body grew beyond it. _totalHeight is reset in each UpdateContent and summed by the step methods
 * in call order, so the background sizing must come after them. The read button sends READ_MAIL
 * for a mail with status 1, after copying its attachments into MailManager, and then closes.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;
using Basic.Utils;
using Basic.Managers;

public class MailDetails : Panel
{
    Layout_MailDetails _mLayout;
    MailAttachments _goAttachments;

    Update_mailsDown _mail;

    /// <summary>
    /// Body label height captured in Awake before any text is set; it is the baseline for every
    /// later downward shift.
    /// </summary>
    int _initContentHeight;

    /// <summary>
    /// Summed pixel height of the body, sender and attachments; floored at 400 when applied to the
    /// background.
    /// </summary>
    int _totalHeight;

    #region GameObjects
    Layout_MailDetails _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailDetails>();
            }
            return _mLayout;
        }
    }

    public UILabel labelTitle
    {
        get { return _layout.labelTitle; }
    }

    public UISprite spriteTitleBg
    {
        get { return _layout.spriteTitleBg; }
    }

    public UILabel labelContent
    {
        get { return _layout.labelContent; }
    }

    public UISprite imgContentBg
    {
        get { return _layout.contentBg; }
    }

    public UILabel labelSender
    {
        get { return _layout.labelSender; }
    }

    public UILabel labelRead
    {
        get { return _layout.labelRead; }
    }

    public MailAttachments goAttachments
    {
		get {
			if (_goAttachments == null) {
				// Fetched through Pool from the layout's object the first time, then reused.
				_goAttachments = Pool.GetComponent<MailAttachments>(_layout.goAttachments);
			}
			return _goAttachments;
		}
    }

    public UIButton buttonRead
    {
        get { return _layout.buttonRead; }
    }

    public UIButton buttonClose
    {
        get { return _layout.buttonClose; }
    }

    #endregion

    public void UpdateContent(NetProtocol.Update_mailsDown mail)
    {
        _mail = mail;
        _totalHeight = 0;

        _UpdateTitle();
        _UpdateMailContent();
        _UpdateSender();
        _UpdateAttachments();
        // Example: a body of 200, a sender of 30 and attachments of 135 sum to 200 + 80 + 40 + 135
        // = 455, above the floor. A short mail with no attachments stays at 400.
        imgContentBg.height = System.Math.Max(400, _totalHeight);
        _UpdateReadBtn();
    }

    protected override void _PreStart()
    {
        base._PreStart();
    }

    protected override void _Init()
    {
        base._Init();

        // The mask click closes the panel the same way the close button does; _Dispose removes all
        // three handlers.
        Pool.GetComponent<UIEventListener>(buttonClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(buttonRead).onClick += _OnClickRead;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(buttonClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(buttonRead).onClick -= _OnClickRead;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;

        base._Dispose();
    }

    protected void Awake()
    {
        base.Awake();

        _initContentHeight = labelContent.height;
    }


    void _UpdateTitle()
    {
        if (_mail != null)
        {
			labelTitle.text = _mail.title;
        }
    }

    void _UpdateMailContent()
    {
        if (_mail != null)
        {
            // Body text comes only from MailManager's cached contents, matched by mail id. If none
            // is cached, the label keeps its previous text but its height is still added.
            var mailContent = MailManager.instance.mailContents.Find(m => m.mail_id == _mail.mail_id);

            if (mailContent != null)
            {
                labelContent.text = mailContent.content;
            }

            _totalHeight += labelContent.height;
        }
    }

    void _UpdateSender()
    {
        if (_mail != null)
        {
            labelSender.text = _mail.sender;

            // Moves the sender down by the body's growth. Example: a baseline of 100 and a body
            // now 160 high lower y by 60.
            labelSender.transform.localPosition = new Vector3(labelSender.transform.localPosition.x, labelSender.transform.localPosition.y - (labelContent.height - _initContentHeight), labelSender.transform.localPosition.z);

            _totalHeight += 50 + labelSender.height;
        }

    }

    void _UpdateAttachments()
    {
        if (_mail != null)
        {
            // The box is moved before UpdateContent so the totalHeight read below is the fresh
            // value; the extra 40 is spacing above the attachments block.
            if (_mail.mail_attach_items.Length > 0)
            {
                goAttachments.gameObject.SetActive(true);
                _UpdateAttachmentsPosition();
                goAttachments.UpdateContent(_mail.mail_attach_items);
                _totalHeight += 40;
                _totalHeight += goAttachments.totalHeight;
            }
            else
            {
                goAttachments.gameObject.SetActive(false);
            }
        }

    }

    void _UpdateAttachmentsPosition()
    {
        goAttachments.transform.localPosition = new Vector3(goAttachments.transform.localPosition.x, goAttachments.transform.localPosition.y - (labelContent.height - _initContentHeight), goAttachments.transform.localPosition.z);
    }

    void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    void _OnClickRead(GameObject go)
    {
		Audio.PlayClickOk();
		if (_mail.status == 1)
		{
            // Replaced with a new list of (template id, count) pairs from this mail before the
            // notification is sent, so the READ_MAIL handler sees only this mail's attachments.
            MailManager.instance.lastMailAttachments = new List<KeyValuePair<int, int>>();

            foreach (var attachment in _mail.mail_attach_items)
            {
                MailManager.instance.lastMailAttachments.Add(new KeyValuePair<int, int>(attachment.tplId, attachment.count));
            }
            
            PureMVC.Patterns.Facade.Instance.SendNotification("READ_MAIL", _mail.mail_id);
        }
        ToClosePanel();
    }

    /// <summary>
    /// Status 1 alone decides whether a click sends READ_MAIL. This check also requires attachments
    /// and only selects the button caption.
    /// </summary>
    bool _CanRead() 
    {
        return (_mail.status == 1 && _mail.mail_attach_items.Length > 0);
    }

    void _UpdateReadBtn()
    {
        if (_CanRead())
        {
            labelRead.text = OTManager.Get("mail_panel_button_pick");
        }
        else
        {
            labelRead.text = OTManager.Get("mail_panel_button_confirm");
        }
    }
}
