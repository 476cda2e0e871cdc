/*
 * Drives one row of the mail list. When the list assigns data, it writes the title, the sender, a
 * year/month/day date and an icon taken from the first displayable attachment or else a letter
 * sprite. Clicking the row opens the detail panel if the mail's body is already cached in
 * MailManager. Otherwise it records the mail id as the one to show and requests the body from the
 * server.
 */
using System;
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;


public class MailItem : MonoBehaviour, IAsynPhalanxItem<Update_mailsDown>
{
    Layout_MailItem _mLayout;
    Update_mailsDown _mail;

    #region GameObjects
    Layout_MailItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailItem>();
            }
            return _mLayout;
        }
    }

    public UILabel labelTitle
    {
        get { return _layout.labelTitle; }
    }

    public UILabel labelSender
    {
        get { return _layout.labelSender; }
    }

    public UILabel labelDate
    {
        get { return _layout.labelDate; }
    }

    public UISprite spriteIcon
    {
        get { return _layout.spriteIcon; }
    }

    public UISprite spriteBorder
    {
        get { return _layout.spriteBorder; }
    }

    public UISprite spritePart
    {
        get { return _layout.spritePart; }
    }
    #endregion

    /// <summary>
    /// The setter refreshes the row on every non-null assignment, even when the same record is set
    /// again; assigning null keeps the previous mail.
    /// </summary>
    public Update_mailsDown data
    {
        get {
            return _mail;
        }
        set {
            if (value != _mail) {
                _mail = value;
            }
            if (_mail != null) {
                UpdateMailItem (_mail);
            }
        }
    }

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the handler lives exactly as long as
        // the component.
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickBtnRead;
    }

    void _OnClickBtnRead(GameObject go)
    {
        Audio.PlayClickOk();
        if (MailManager.instance.mailContents.Exists(m => m.mail_id == _mail.mail_id))
        {
            Pool.GetUI("GUI_MailDetails").GetComponent<MailDetails>().UpdateContent(_mail);
        }
        else
        {
            // showingMailId is stored before the request goes out; the request body carries only
            // the mail id.
            MailManager.instance.showingMailId = _mail.mail_id;
            Basic.Managers.ProtocolManager.instance.SendMessage(19006, 
                                                 new Update_mail_content_up(){mail_id = _mail.mail_id});
        }
    }


    public void UpdateMailItem(Update_mailsDown mail)
    {
        if(mail == null) return;

        _mail = mail;

        _UpdateMailBody();
        _UpdateDate();
        _UpdateIcon();
    }

    void _UpdateMailBody()
    {
        labelTitle.text = _mail.title;

        labelSender.text = _mail.sender;
    }

    void _UpdateDate()
    {
        DateTime start = new DateTime(1970, 1, 1);
        // stamp counts seconds since the Unix epoch, and one second is 10,000,000 ticks, so a
        // stamp of 86400 lands one day after the epoch start. Month and day are not zero-padded.
        DateTime t = new DateTime((long)_mail.stamp * 10000000 + start.Ticks, DateTimeKind.Utc);
        
        labelDate.text = string.Empty + t.Year + "/" + t.Month + "/" + t.Day;
    }

    void _UpdateIcon()
    {
		GoodsEntity goods = null;
		// The first attachment whose goods type is neither INSTANT nor either epic scroll type
		// supplies the icon and ends the method.
		foreach (var attachment in _mail.mail_attach_items) {
			goods = ItemManager.instance.GetGoodsEntity(attachment.tplId);
			if (goods != null && goods.type != GoodsType.INSTANT && goods.type != GoodsType.EPIC_SCROLL && goods.type != GoodsType.EPIC_SCROLL_2)
			{
				UIUtil.SetItemSprite(spriteIcon, spriteBorder, spritePart, goods, false);
				return;
			}
		}

		// Fallback: a closed letter for status 1 and an open letter otherwise, with a plain border
		// and no part sprite.
		spriteIcon.type = UISprite.Type.Sliced;
		if (_mail.status == 1)
		{
			spriteIcon.spriteName = "mailbox_maillist_letter_icon";
		}
		else
		{
            spriteIcon.spriteName = "mailbox_maillist_letter_open_icon";
		}

		spriteBorder.spriteName = "BG02";
		spritePart.spriteName = string.Empty;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickBtnRead;
    }
}
