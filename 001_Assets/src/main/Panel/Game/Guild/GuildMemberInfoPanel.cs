/*
 * Shows one guild member's profile as a popup and offers the actions the viewer's office allows
 * over that member. UpdateContent fills the labels and the four hero teams from a member-info
 * packet. It then calls _UpdateButtonsStatus, which compares the viewer's office with the cached
 * _office. Promoting or demoting a manager sends a notification, sets _isWaitingManageResponse and
 * closes the panel. The two protocol handlers act only while that flag is set and update _office
 * and the button label on success. Remove, transfer and chat also send notifications and close the
 * panel, and _Dispose undoes every listener added in _Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Data;
using Basic;

public class GuildMemberInfoPanel : Panel
{
    #region Fields

	Layout_GuildMemberInfoPanel _mLayout;
	/// <summary>
	/// Looks up the layout component on first access and caches it, so the widget properties below
	/// cost one GetComponent call at most.
	/// </summary>
	private Layout_GuildMemberInfoPanel _layout
	{
		get
		{
			if (_mLayout == null)
				_mLayout = GetComponent<Layout_GuildMemberInfoPanel>();
			return _mLayout;
		}
	}
	public UILabel levelLabel { get { return _layout.levelLabel; } }
	public UILabel nameLabel { get { return _layout.nameLabel; } }
	public UILabel officeTitleLabel { get { return _layout.officeTitleLabel; } }
	public UILabel officeLabel { get { return _layout.officeLabel; } }
	public UILabel powerLabel { get { return _layout.powerLabel; } }
	public UISprite playerSprite { get { return _layout.playerSprite; } }
	public List<Phalanx> teams { get { return _layout.teams; } }
	public UIButton removeBtn { get { return _layout.removeBtn; } }
	public UIButton manageBtn { get { return _layout.manageBtn; } }
	public UIButton assignmentBtn { get { return _layout.assignmentBtn; } }
	public UIButton btnPrivateChat { get { return _layout.btnPrivateChat; } }
	public UILabel manageBtnLabel { get { return _layout.manageBtnLabel; } }

    /// <summary>
    /// Set from each UpdateContent call. It is the id sent with the remove, manager, transfer and
    /// chat actions.
    /// </summary>
    private long _playerId;
    public long playerId
    {
        get { return _playerId; }
        private set { _playerId = value; }
    }

    private UISprite _imgFrame;
    string _playerName;

    /// <summary>
    /// The panel's own copy of the member's office. It drives the button logic and is changed by
    /// the manager-response handlers without a new packet.
    /// </summary>
    private GuildManager.GuildMemberOffice _office;

    /// <summary>
    /// 是否正在等待公会管理的响应
    /// </summary>
    bool _isWaitingManageResponse;

    private ChatProxy _chatProxy
    {
        // The proxy is fetched from the facade on every access; nothing caches it.
        get { return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy; }
    }
    #endregion

    #region Unity

    protected override void _Init()
    {
        base._Init();
        _imgFrame = UIUtil.GetChildByName<UISprite>(this.gameObject, "PlayerIcon_Frame", true);
        // These listeners are keyed by protocol id, and _Dispose must remove them with the same
        // ids and delegates.
        ProtocolManager.AddListener(30016, _OnSetGuildManager);
        ProtocolManager.AddListener(30017, _OnCancelGuildManager);
        _AddButtonEvent();

        // Hidden until UpdateContent decides; it becomes visible only when the member shown is not
        // the local player.
        btnPrivateChat.gameObject.SetActive(false);
    }
    protected override void _Dispose()
    {
        base._Dispose();
        ProtocolManager.RemoveListener(30016, _OnSetGuildManager);
        ProtocolManager.RemoveListener(30017, _OnCancelGuildManager);
        _isWaitingManageResponse = false;
        _RemoveButtonEvent();
    }
    #endregion

    #region Public Methods
    public void UpdateContent(NetProtocol.Guild_player_infoDown down)
    {
        _playerId = down.id;
        _playerName = down.nickname;
        _office = (GuildManager.GuildMemberOffice)down.office;

        // All action buttons start hidden, and _UpdateButtonsStatus turns on only the allowed
        // ones. Stale buttons from an earlier member therefore never carry over.
        removeBtn.gameObject.SetActive(false);
        manageBtn.gameObject.SetActive(false);
        assignmentBtn.gameObject.SetActive(false);
        btnPrivateChat.gameObject.SetActive(!(_playerId == PlayerManager.me.playerId));

        levelLabel.text = down.level.ToString();
        nameLabel.text = down.nickname;
        switch ((GuildManager.GuildMemberOffice)down.office)
        {
            case GuildManager.GuildMemberOffice.GUILD_OWNER:
                officeLabel.text = OTManager.Get("guild_office_owner");
                break;
            case GuildManager.GuildMemberOffice.GUILD_MANAGER:
                officeLabel.text = OTManager.Get("guild_office_manager");
                break;
            case GuildManager.GuildMemberOffice.GUILD_COMMON_MEMBER:
                officeLabel.text = OTManager.Get("guild_office_member");
                break;
            default:
                // An office value outside the three cases hides both the office title and the
                // office label.
                officeTitleLabel.gameObject.SetActive(false);
                officeLabel.gameObject.SetActive(false);
                break;
        }
        powerLabel.text = down.power.ToString();
        playerSprite.spriteName = down.icon.ToString();
        _imgFrame.spriteName = ItemManager.instance.GetIconFromId(down.frameId);
        // Teams
        for (int i = 0; i < 4; i++)
        {
            // Team slot i shows the team whose teamId is i + 1, e.g. slot 0 looks for teamId 1.
            // Array.Find returns null when the packet has no such team.
            NetProtocol.GuildMercenaryTeam guildMercenaryTeam = Array.Find(down.teams, (a) => { return a.teamId == i + 1; });
            // The team is reset before filling, and the code after it assumes the reset leaves
            // five items per team.
            teams[i].Reset(1, 5, 5);
            if (guildMercenaryTeam == null || guildMercenaryTeam.heros.Length <= 0)
            {
                Debug.Log("first");
                foreach (GameObject go in teams[i].items)
                {
                    go.GetComponent<GuildFightHeroItem>().content.gameObject.SetActive(false);
                }
            }
            else
            {
                GuildFightHeroItem item = null;
                // Fills the five hero slots in order and hides the rest; for example, 3 heroes
                // show slots 0 to 2 and hide slots 3 and 4.
                for (int j = 0; j < 5; j++)
                {
                    item = teams[i].items[j].GetComponent<GuildFightHeroItem>();
                    if (j < guildMercenaryTeam.heros.Length)
                    {
                        item.UpdateContent(guildMercenaryTeam.heros[j]);
                        item.content.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.content.gameObject.SetActive(false);
                    }
                }
            }
        }
        _UpdateButtonsStatus();
    }

    void _UpdateButtonsStatus()
    {
        // Actions appear only when the viewer's office number is strictly lower than the member's
        // and is at most 2. For example, viewer 1 over member 3 passes, while viewer 2 over member
        // 2 fails and falls to the else branch that hides everything.
        if (GuildManager.instance.oneselfData.office < (byte)_office && GuildManager.instance.oneselfData.office <= 2)
        {
            Log.Debug("--------------------------------------------- manager : " + _office);
            // Viewer office 1 gets remove, transfer and the manager toggle. The toggle's label
            // reads unset for a manager and set for anyone else.
            if (GuildManager.instance.oneselfData.office == 1)
            {
                if (_office == GuildManager.GuildMemberOffice.GUILD_MANAGER)
                {
                    removeBtn.gameObject.SetActive(true);
                    assignmentBtn.gameObject.SetActive(true);
                    manageBtn.gameObject.SetActive(true);
                    manageBtnLabel.text = OTManager.Get("guild_unset_guild_manager");
                }
                else
                {
                    removeBtn.gameObject.SetActive(true);
                    assignmentBtn.gameObject.SetActive(true);
                    manageBtn.gameObject.SetActive(true);
                    manageBtnLabel.text = OTManager.Get("guild_set_guild_manager");
                }
            }
            else if (GuildManager.instance.oneselfData.office == 2)
            {
                if (_office == GuildManager.GuildMemberOffice.GUILD_MANAGER)
                {
                    removeBtn.gameObject.SetActive(false);
                    assignmentBtn.gameObject.SetActive(false);
                    manageBtn.gameObject.SetActive(false);
                }
                else
                {
                    removeBtn.gameObject.SetActive(true);
                    assignmentBtn.gameObject.SetActive(false);
                    manageBtn.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            removeBtn.gameObject.SetActive(false);
            manageBtn.gameObject.SetActive(false);
            assignmentBtn.gameObject.SetActive(false);
        }
    }

    void _OnClickRemove(GameObject go)
    {
        _PlayClickBtnSound();

        // The notification is sent and the panel closes at once; it does not wait for a server
        // result.
        Facade.Instance.SendNotification("DELETE_GUILD_MEMBERS", _playerId);

        ToClosePanel();
    }

    void _OnClickSetManager(GameObject go)
    {
        // Repeats the office check from _UpdateButtonsStatus, so a click from a viewer above
        // office 2 does nothing.
        if (GuildManager.instance.oneselfData.office > 2)
        {
            return;
        }
        if (_office == GuildManager.GuildMemberOffice.GUILD_MANAGER)
        {
            _PlayClickBtnSound();
            // The flag is raised before closing so the matching response handler will accept the
            // next reply.
            _isWaitingManageResponse = true;
            Facade.Instance.SendNotification("CANCEL_GUILD_MANAGER", _playerId);
            ToClosePanel();
        }
        else
        {
            // A new manager is allowed only while guildManagersData holds fewer than 2 entries.
            // With 2 entries, a hint is shown, nothing is sent, and the panel stays open.
            if (GuildManager.instance.guildManagersData.Count < 2)
            {
                _PlayClickBtnSound();
                Facade.Instance.SendNotification("SET_GUILD_MANAGER", _playerId);
                _isWaitingManageResponse = true;
                ToClosePanel();
            }
            else
            {
                Hint.Show(OTManager.Get("guild_manager_limit_str"));
            }
        }
    }
    void _OnSetGuildManager(params object[] args)
    {
        // The flag is consumed before the status is read. Any first reply clears it, even a failed
        // one, so later replies are ignored until another request is made.
        if (_isWaitingManageResponse)
        {
            _isWaitingManageResponse = false;
        }
        else
        {
            return;
        }
        // args[0] must be a boxed int, or the unboxing cast throws; status 0 is the only case that
        // changes the panel.
        int status = (int)args[0];
        if (status == 0)
        {
            // Update Office
            if (_office == GuildManager.GuildMemberOffice.GUILD_COMMON_MEMBER)
            {
                _office = GuildManager.GuildMemberOffice.GUILD_MANAGER;
                manageBtnLabel.text = OTManager.Get("guild_unset_guild_manager");
            }
        }
    }
    void _OnCancelGuildManager(params object[] args)
    {
        if (_isWaitingManageResponse)
        {
            _isWaitingManageResponse = false;
        }
        else
        {
            return;
        }
        int status = (int)args[0];
        if (status == 0)
        {
            // Update Office
            if (_office == GuildManager.GuildMemberOffice.GUILD_MANAGER)
            {
                _office = GuildManager.GuildMemberOffice.GUILD_COMMON_MEMBER;
                manageBtnLabel.text = OTManager.Get("guild_set_guild_manager");
            }
        }
    }

    void _OnClickMask(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    private void _AddButtonEvent()
    {
        Pool.GetComponent<UIEventListener>(this.Mask).onClick += _OnClickMask;
        Pool.GetComponent<UIEventListener>(this.removeBtn).onClick += _OnClickRemove;
        Pool.GetComponent<UIEventListener>(this.manageBtn).onClick += _OnClickSetManager;
		Pool.GetComponent<UIEventListener>(this.assignmentBtn).onClick += _OnClickAssignment;
        Pool.GetComponent<UIEventListener>(this.btnPrivateChat).onClick += _OnClickChat;
    }
    private void _RemoveButtonEvent()
    {
        Pool.GetComponent<UIEventListener>(this.Mask).onClick -= _OnClickMask;
        Pool.GetComponent<UIEventListener>(this.removeBtn).onClick -= _OnClickRemove;
        Pool.GetComponent<UIEventListener>(this.manageBtn).onClick -= _OnClickSetManager;
        Pool.GetComponent<UIEventListener>(this.assignmentBtn).onClick -= _OnClickAssignment;
        Pool.GetComponent<UIEventListener>(this.btnPrivateChat).onClick -= _OnClickChat;
    }

    void _OnClickChat(GameObject go)
    {
        Audio.PlayClickOk();
        // The chat target is stored on the proxy before the notification is sent, so whatever
        // handles GOTO_PRIVATE_CHAT can read it.
        _chatProxy.chatType = 3; //切换至私聊界面
        _chatProxy.privateChatTarget = new NetProtocol.GetChatPlayerInfoDown() { playerId = _playerId, playerName = this._playerName };
        Facade.Instance.SendNotification("GOTO_PRIVATE_CHAT");
        this.ToClosePanel();
    }

	void _OnClickAssignment(GameObject go)
	{
		Audio.PlayClickOk();

		string msg = OTManager.Get("guild_transfer");
		Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
		// The transfer notification is sent only from the Alert's OK callback, and the panel
		// closes right away while the Alert stays on screen.
		alert.SetAlertInfo(msg, delegate()
		{
			Facade.Instance.SendNotification("TRANSFER_GUILD",this.playerId);
		});
		Audio.PlayClickClose();
		ToClosePanel();
	}

    private void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }
    #endregion



}
