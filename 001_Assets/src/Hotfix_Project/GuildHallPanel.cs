/*
 * Guild hall panel showing the player's guild info and notice, with buttons that open the member,
 * applier, rank and ownership-transfer panels. _Init fills the labels, wires the buttons, listens
 * to GuildManager events for member and applicant updates and requests the member list. Applicants
 * are requested only when office is below 3, the same test that elsewhere enables management
 * actions. _Dispose removes the same listeners and handlers. Opening the member or applier list
 * reuses one GuildMemberPanel and hides this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using elsabex;
using PureMVC.Patterns;
using Basic.Managers;

public class GuildHallPanel : Panel
{
    Layout_GuildHallPanel _mLayout;
    Layout_GuildHallPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildHallPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnClose { get { return _layout.btnClose; } }
    public UIButton btnWebClose { get { return _layout.btnWebClose; } }
    public UILabel guildName { get { return _layout.guildName; } }
    public UILabel guildId { get { return _layout.guildId; } }
    public UILabel guildMember { get { return _layout.guildMember; } }
    public UILabel winning { get { return _layout.winning; } }
    public UILabel chairman { get { return _layout.chairman; } }
    public UILabel fightingPower { get { return _layout.fightingPower; } }
    public UILabel editor { get { return _layout.editor; } }
    public UIButton editorBtn { get { return _layout.editorBtn; } }
    public UIButton memberListBtn { get { return _layout.memberListBtn; } }
    public UIButton applierListBtn { get { return _layout.applierListBtn; } }
    public UISprite appliedFlagSprite { get { return _layout.appliedFlagSprite; } }
    public UIButton changeChirm { get { return _layout.changeChirm; } }
    public UILabel rankLabel { get { return _layout.rankLabel; } }
    public UIButton rankListBtn { get { return _layout.rankListBtn; } }

    public UIInput inputEditor {get{return _layout.inputEditor;} }
    public UIButton editBtn { get { return _layout.editBtn; } }
    public UILabel editBtnLabel { get { return _layout.editBtnLabel; } }
    /// <summary>
    /// Read by _OnClickBtnEdit to choose between selecting and deselecting the notice input.
    /// </summary>
    private bool _isEditing = false;

    private GuildMemberPanel _guildMemberPanel;
    public GuildMemberPanel guildMemberPanel
    {
        get { return _guildMemberPanel; }
        set { _guildMemberPanel = value; }
    }

    /// <summary>
    /// Notice text as last loaded by UpdateContent; _OnClickEditor compares against it to reject
    /// saving an unchanged notice.
    /// </summary>
    private string _oldNoticeStr = string.Empty;

    protected override void _Init()
    {
        // Fills the labels from cached GuildManager data before any response arrives. oneselfData
        // is read without a null check here and below, so it must be set before the panel opens.
        UpdateContent();
        _AddButtonEvents();
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", UpdateContent, false,false);
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_APPLIED_MEMEBER_DATA", OnUpdateAppliedMember, false, false);
        Facade.Instance.SendNotification("GUILD_MEMEBERS", GuildManager.instance.oneselfData.guildId);
        // Office values below 3 are treated as having management rights; the same threshold is
        // used in OnUpdateAppliedMember, UpdateContent and _OnClickApplierListBtn.
        if (GuildManager.instance.oneselfData.office < 3)
        {
            Facade.Instance.SendNotification("GET_APPLIED_MEMBER");
        }
    }

    void OnUpdateAppliedMember(params object[] args)
    {
        if (GuildManager.instance.oneselfData.office < 3)
        {
            // args[0] is expected to be the applicant list; the flag shows only when it has at
            // least one entry.
            if ((args[0] as List<object[]>).Count > 0)
            {
                appliedFlagSprite.gameObject.SetActive(true);
            }
            else
            {
                appliedFlagSprite.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes the member panel only if one was opened from here.
    /// </summary>
    public void HideAll()
    {
        if (guildMemberPanel != null)
        {
            guildMemberPanel.ToClosePanel();
        }
    }

    public void UpdateContent(params object[] args)
    {
        // Every refresh hides the applicant flag; only OnUpdateAppliedMember shows it again.
        appliedFlagSprite.gameObject.SetActive(false);
        editor.enabled = true;

        if (GuildManager.instance.GuildData != null)
        {
            guildName.text = GuildManager.instance.GuildData.guild_name;
            guildId.text = GuildManager.instance.GuildData.guild_id.ToString();
            // Member count is shown against a fixed 25, for example "12/25".
            guildMember.text = GuildManager.instance.GuildData.member_count.ToString() + "/" + 25;
            fightingPower.text = GuildManager.instance.GuildData.power.ToString();
            editor.text = GuildManager.instance.GuildData.notice;
            // Each refresh replaces both the shown notice and the baseline, so text typed but not
            // saved is overwritten by a member update.
            _oldNoticeStr = editor.text;
            // A rank of 0 or below shows the localized "guild_none" text instead of a number.
            rankLabel.text = GuildManager.instance.GuildData.rank <= 0 ? OTManager.Get("guild_none") : GuildManager.instance.GuildData.rank.ToString();
            winning.text = GuildManager.instance.GuildData.win.ToString();
        }

        if (GuildManager.instance.ChairmanData != null)
        {
            chairman.text = GuildManager.instance.ChairmanData.player_name;
        }

        // Members without rights lose both edit buttons and see the applier button greyed. That
        // button stays clickable, and its handler shows the lack-of-right hint.
        if (GuildManager.instance.oneselfData.office > 2)
        {
            editorBtn.gameObject.SetActive(false);
            editBtn.gameObject.SetActive(false);
            UIUtil.SetButtonColor(applierListBtn, UIUtil.GrayColor);
        }
        else
        {
            editorBtn.gameObject.SetActive(true);
            editBtn.gameObject.SetActive(true);
            UIUtil.SetButtonColor(applierListBtn, Color.white);
        }

        // Only the chairman sees the ownership transfer button.
        if (GuildManager.instance.IsChairman)
        {
            changeChirm.gameObject.SetActive(true);
        }
        else
        {
            changeChirm.gameObject.SetActive(false);
        }
    }

    protected override void _Dispose()
    {
        _RemoveButtonEvents();
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", UpdateContent);
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_APPLIED_MEMEBER_DATA", OnUpdateAppliedMember);
    }

    void _OnUpdatePlayer(params object[] args)
    {
    }

    void OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    //播放按钮点击的音效
    void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }

    void _OnClickBtnRank(GameObject go)
    {
        _PlayClickBtnSound();
        Pool.GetUI("GUI_GuildRankList");
    }

    void _OnClickBtnContribution(GameObject go)
    {
        _PlayClickBtnSound();
        Pool.GetUI("GUI_GuildDonateResPanel");
    }


    void _OnClickEditor(GameObject go)
    {
        _PlayClickBtnSound();
        // Checks run in order: unchanged text shows a hint, more than 100 characters shows a
        // notify popup, and anything else asks for confirmation first.
        if (_oldNoticeStr == editor.text)
        {
            Hint.Show(OTManager.Get("guild_notice_is_not_changed"));
            return;
        }
        

        if (editor.text.Length > 100)
        {
            Pool.GetUI("GUI_Notify").GetComponent<Notify>().SetNotify(OTManager.Get("guild_notice_num_limit"));
            return;
        }

        Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("guild_if_save_guild_notice"), () =>
        {
            // The lambda reads editor.text when the alert is confirmed, so the notice sent is the
            // text at that moment.
            Facade.Instance.SendNotification("PUBLIC_NOTICE", editor.text);
        });
    }
    
    public void _OnClickMemberListBtn(GameObject go)
    {
        _PlayClickBtnSound();
        // The member panel is created on the first request and reused afterwards, for both the
        // member and the applier list.
        if (_guildMemberPanel==null)
        {
            _guildMemberPanel=Pool.GetUI("GUI_GuildMemberListPanel").GetComponent<GuildMemberPanel>();
        }
        _guildMemberPanel.UpdateGuildMemberList();
        // Hides this panel while the member panel is shown.
        gameObject.SetActive(false);
    }

    void _OnClickApplierListBtn(GameObject go)
    {
        _PlayClickBtnSound();
        // The rights check is repeated here because the greyed button can still be clicked.
        if (GuildManager.instance.oneselfData.office < 3)
        {
            if (_guildMemberPanel == null)
            {
                _guildMemberPanel = Pool.GetUI("GUI_GuildMemberListPanel").GetComponent<GuildMemberPanel>();
            }
            _guildMemberPanel.UpdateGuildApplierList();
            gameObject.SetActive(false);
        }
        else
        {
            Hint.Show(OTManager.Get("guild_lack_of_right"));
        }
    }

    void _OnClickTransferBtn(GameObject go)
    {
        _PlayClickBtnSound();
        Pool.GetUI("GUI_TransferOwnerPanel");
    }

    public void OnClickExitGuild()
    {
        _PlayClickBtnSound();
        Facade.Instance.SendNotification("QUIT_GUILD");
    }

    void _OnSelectEditor(GameObject go)
    {
        
    }

    /// <summary>
    /// Handlers added here must stay matched one for one with _RemoveButtonEvents, or a handler
    /// outlives the panel.
    /// </summary>
    void _AddButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClosePanel;
        Pool.GetComponent<UIEventListener>(editorBtn).onClick += _OnClickEditor;
        Pool.GetComponent<UIEventListener>(editor).onClick += _OnSelectEditor;
        Pool.GetComponent<UIEventListener>(memberListBtn).onClick += _OnClickMemberListBtn;
        Pool.GetComponent<UIEventListener>(applierListBtn).onClick += _OnClickApplierListBtn;
        Pool.GetComponent<UIEventListener>(changeChirm).onClick += _OnClickTransferBtn;
        Pool.GetComponent<UIEventListener>(rankListBtn).onClick += _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(editBtn).onClick += _OnClickBtnEdit;

        // The bool conversion is false when the web close button is missing or destroyed, so only
        // an existing one is hidden; the normal close button is always shown.
        if ((bool)btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }
        btnClose.gameObject.SetActive(true);
    }

    void _RemoveButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClosePanel;
        Pool.GetComponent<UIEventListener>(editorBtn).onClick -= _OnClickEditor;
        Pool.GetComponent<UIEventListener>(editor).onClick -= _OnSelectEditor;
        Pool.GetComponent<UIEventListener>(memberListBtn).onClick -= _OnClickMemberListBtn;
        Pool.GetComponent<UIEventListener>(applierListBtn).onClick -= _OnClickApplierListBtn;
        Pool.GetComponent<UIEventListener>(changeChirm).onClick -= _OnClickTransferBtn;
        Pool.GetComponent<UIEventListener>(rankListBtn).onClick -= _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(editBtn).onClick -= _OnClickBtnEdit;
    }

    void _OnClickBtnEdit(GameObject go)
    {
        // Selects the notice input when _isEditing is false and deselects it otherwise.
        if (!_isEditing)
        {
            inputEditor.isSelected = true;
        }
        else
        {
            inputEditor.isSelected = false;
        }
    }
}
