/*
 * Opens and closes the player panels in answer to PlayerNote notes: the info panel, the icon,
 * name, name-charge and frame panels, a guild rename dialog, the account bind panel and the
 * GUI_ExchangeCoin UI. Each open panel is held in a field, and null means closed, so a repeated
 * show note reuses the open panel and a hide note on a closed one does nothing. The name dialogs
 * check input in their OK callbacks, then send MOTIFY_PLAYERNAME, open the charge panel, or send a
 * guild rename message to the server. A guild manager event also refreshes the open player panel.
 */
using Basic.Managers;
using Basic.Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// PlayerMediator
/// </summary>
public class PlayerMediator : Mediator
{
    /// <summary>
    /// new hides the base Mediator NAME. PlayerModule removes the mediator by this name.
    /// </summary>
    public static new string NAME = "PlayerMediator";

    private PlayerPanel _playerPanel;
    private PlayerMotifyIconPanel _playerMotifyIconPanel;
    private PlayerMotifyNamePanel _playerMotifyNamePanel;
    private PlayerMotifyNameChargePanel _playerMotifyNameChargePanel;
    private PlayerMotifyFramePanel _playerMotifyFramePanel;
    /// <summary>
    /// Kept apart from _playerMotifyNamePanel although it is built from the same
    /// GUI_PlayerMotifyNamePanel prefab, so the guild rename dialog has its own open or closed
    /// state.
    /// </summary>
    private PlayerMotifyNamePanel _guildModifyNamePanel;
    private BindAccountPanel _bindAccountPanel;

    public PlayerMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // Listens for the guild manager's own-info update so an open player panel can be
        // refreshed.
        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_UPDATE_ONESELF_INFO, OnUpdatePlayerPanel);
    }
    void OnUpdatePlayerPanel(params object[] args)
    {
        // Refreshes only when the player is in a guild and the player panel is open; otherwise the
        // event is ignored.
        if (GuildManager.instance.isHaveGuild && _playerPanel != null){
            _playerPanel.UpdatePlayerPanel();
        }
    }

    public override void OnRemove()
    {
        // Forgets the cached panel references when the mediator is removed.
        _playerPanel = null;
        _playerMotifyIconPanel = null;
        _playerMotifyNamePanel = null;
        _playerMotifyNameChargePanel = null;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notes = new List<string>();
        notes.Add(PlayerNote.SHOW_PLAYER_PANEL);
        notes.Add(PlayerNote.HIDE_PLAYER_PANEL);
        notes.Add(PlayerNote.UPDATE_PLAYER_PANEL);

        notes.Add(PlayerNote.SHOW_MOTIFY_PLAYERICON_PANEL);
        notes.Add(PlayerNote.HIDE_MOTIFY_PLAYERICON_PANEL);
        // The two MOTIFY notes are listed but have no case below. PlayerCmd, which PlayerModule
        // registers for them, does the work.
        notes.Add(PlayerNote.MOTIFY_PLAYERNAME);
        notes.Add(PlayerNote.MOTIFY_PLAYERICON);
        notes.Add(PlayerNote.SHOW_MOTIFY_PLAYERNAME_PANEL);
        notes.Add(PlayerNote.HIDE_MOTIFY_PLAYERNAME_PANEL);
        notes.Add(PlayerNote.SHOW_MOTIFY_PLAYERNAME_CHARGE_PANEL);
        notes.Add(PlayerNote.HIDE_MOTIFY_PLAYERNAME_CHARGE_PANEL);
        notes.Add(PlayerNote.SHOW_MOTIFY_PLAYERFRAME_PANEL);
        notes.Add(PlayerNote.HIDE_MOTIFY_PLAYERFRAME_PANEL);
        notes.Add(PlayerNote.SHOW_FORCE_MODIFYING_PLAYERNAME_PANEL);
        notes.Add(PlayerNote.SHOW_MODIFYING_GUILD_NAME_PANEL);
        notes.Add(PlayerNote.HIDE_MODIFYING_GUILD_NAME_PANEL);
        notes.Add(PlayerNote.SHOW_DIAMOND_EXCHANGE_COIN_PANEL);

        notes.Add(PlayerNote.SHOW_ACCOUNT_BIND_PANEL);
        notes.Add(PlayerNote.HIDE_ACCOUNT_BIND_PANEL);

        return notes;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case PlayerNote.SHOW_PLAYER_PANEL:
                // Only the first show note opens the panel and hides the town right bar; repeated
                // show notes are ignored while it is open.
                if (_playerPanel == null)
                {
                    this.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
                    _playerPanel = Pool.GetUI("GUI_PlayerPanel").GetComponent<PlayerPanel>();
                    _playerPanel.UpdatePlayerPanel();
                }
                break;
            case PlayerNote.HIDE_PLAYER_PANEL:
                if (_playerPanel != null)
                {
                    _playerPanel.ToClosePanel();
                    // Cleared so the next show note creates a fresh panel.
                    _playerPanel = null;
                }
                break;
            case PlayerNote.UPDATE_PLAYER_PANEL:
                if (_playerPanel != null)
                {
                    _playerPanel.UpdatePlayerPanel();
                }
                break;
            case PlayerNote.SHOW_MOTIFY_PLAYERICON_PANEL:
                if (_playerMotifyIconPanel == null)
                {
                    _playerMotifyIconPanel = Pool.GetUI("GUI_PlayerMotifyIconPanel").GetComponent<PlayerMotifyIconPanel>();
                }
                break;
            case PlayerNote.HIDE_MOTIFY_PLAYERICON_PANEL:
                if (_playerMotifyIconPanel != null)
                {
                    _playerMotifyIconPanel.ToClosePanel();
                    _playerMotifyIconPanel = null;
                }
                break;
            case PlayerNote.SHOW_MOTIFY_PLAYERNAME_PANEL:
                if (_playerMotifyNamePanel == null)
                {
                    _playerMotifyNamePanel = Pool.GetUI("GUI_PlayerMotifyNamePanel").GetComponent<PlayerMotifyNamePanel>();
                }
                // Checks the name before acting. Empty input shows the please_input_name hint and
                // keeps the dialog open.
                UIEventListener.VoidDelegate motifyOkCallBack = delegate(GameObject go) {
                    if (string.IsNullOrEmpty(_playerMotifyNamePanel.inputName.value))
                    {
                        Hint.Show(OTManager.Get("please_input_name"));
                        return;
                    }
                    int num = _playerMotifyNamePanel.inputName.value.StrLength();
                    // The bounds are inclusive: a StrLength of 3 or 13 is rejected, and 4 and 12
                    // pass.
                    if (num < 4 || num > 12)
                    {
                        Hint.Show(OTManager.Get("name_limit"));
                        return;
                    }
                    Log.Debug(_playerMotifyNamePanel.inputName.value);
                    // Stored on the proxy, where the confirm callback below reads it back.
                    _playerMotifyNamePanel.proxy.playerInputNewName = _playerMotifyNamePanel.inputName.value;
                    // A hadMotifyName of 0 takes the alert path. Once the alert is confirmed,
                    // MOTIFY_PLAYERNAME goes out with type 1, the new name and the current icon,
                    // and then the dialog is closed.
                    if (PlayerManager.me.hadMotifyName == 0)
                    {
                        Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("first_motifyname_free"), delegate {
                            SendNotification(PlayerNote.MOTIFY_PLAYERNAME, new NetProtocol.Motify_Player_Info_Up{
                                type = 1,
                                name = _playerMotifyNamePanel.proxy.playerInputNewName,
                                icon = PlayerManager.me.playerIcon
                            });
                            SendNotification(PlayerNote.HIDE_MOTIFY_PLAYERNAME_PANEL);
                        }, null);
                        return;
                    }
                    // Any other value opens the name-charge panel instead, and the name dialog
                    // stays open behind it.
                    SendNotification(PlayerNote.SHOW_MOTIFY_PLAYERNAME_CHARGE_PANEL);
                };
                UIEventListener.VoidDelegate cancelCallBack = delegate(GameObject go) {
                    SendNotification(PlayerNote.HIDE_MOTIFY_PLAYERNAME_PANEL);
                };
                // UpdateContent runs on every show note, so the callbacks are bound again even
                // when the panel already existed.
                _playerMotifyNamePanel.UpdateContent(OTManager.Get("please_input_name"), motifyOkCallBack, cancelCallBack, true);
                break;
            case PlayerNote.SHOW_FORCE_MODIFYING_PLAYERNAME_PANEL:
                if (_playerMotifyNamePanel == null)
                {
                    _playerMotifyNamePanel = Pool.GetUI("GUI_PlayerMotifyNamePanel").GetComponent<PlayerMotifyNamePanel>();
                }
                // Same checks as the normal rename, but a valid name is sent at once, with no
                // alert or charge step.
                UIEventListener.VoidDelegate forceMotifyOkCallBack = delegate(GameObject go) {
                    if (string.IsNullOrEmpty(_playerMotifyNamePanel.inputName.value))
                    {
                        Hint.Show(OTManager.Get("please_input_name"));
                        return;
                    }
                    int num = _playerMotifyNamePanel.inputName.value.StrLength();
                    if (num < 4 || num > 12)
                    {
                        Hint.Show(OTManager.Get("name_limit"));
                        return;
                    }
                    Log.Debug(_playerMotifyNamePanel.inputName.value);
                    _playerMotifyNamePanel.proxy.playerInputNewName = _playerMotifyNamePanel.inputName.value;
                    SendNotification(PlayerNote.MOTIFY_PLAYERNAME, new NetProtocol.Motify_Player_Info_Up{
                        type = 1,
                        name = _playerMotifyNamePanel.proxy.playerInputNewName,
                        icon = PlayerManager.me.playerIcon
                    });
                    SendNotification(PlayerNote.HIDE_MOTIFY_PLAYERNAME_PANEL);
                };
                // Cancel does not close the dialog; it only shows a hint.
                UIEventListener.VoidDelegate forceCancelCallBack = delegate(GameObject go) {
                    Hint.Show(OTManager.Get("refuse_to_enter_game_before_picking_a_name"));
                };
                _playerMotifyNamePanel.UpdateContent(OTManager.Get("please_input_name"), forceMotifyOkCallBack, forceCancelCallBack, false);
                break;
            case PlayerNote.HIDE_MOTIFY_PLAYERNAME_PANEL:
                if (_playerMotifyNamePanel != null)
                {
                    _playerMotifyNamePanel.ToClosePanel();
                    _playerMotifyNamePanel = null;
                }
                break;

            case PlayerNote.SHOW_MODIFYING_GUILD_NAME_PANEL:
                if (_guildModifyNamePanel == null) {
                    _guildModifyNamePanel = Pool.GetUI("GUI_PlayerMotifyNamePanel").GetComponent<PlayerMotifyNamePanel>();
                }
                // Same name checks as the player rename, then the new guild name goes to the
                // server as message 30106 with the player's guild id.
                UIEventListener.VoidDelegate forceGuildOkCallBack = delegate(GameObject go) {
                    if (string.IsNullOrEmpty(_guildModifyNamePanel.inputName.value)) {
                        Hint.Show(OTManager.Get("please_input_name"));
                        return;
                    }
                    int num = _guildModifyNamePanel.inputName.value.StrLength();
                    if (num < 4 || num > 12) {
                        Hint.Show(OTManager.Get("name_limit"));
                        return;
                    }
                    Log.Debug(_guildModifyNamePanel.inputName.value);
                    _guildModifyNamePanel.proxy.playerInputNewName = _guildModifyNamePanel.inputName.value;
                    // The dialog is not closed here; that waits for a
                    // HIDE_MODIFYING_GUILD_NAME_PANEL note.
                    ProtocolManager.instance.SendMessage(30106, new NetProtocol.GuildModifyNameUp {
                        guildId = GuildManager.instance.oneselfData.guildId,
                        guildName = _guildModifyNamePanel.inputName.value
                    });
                };
                // As in the forced player rename, cancelling leaves the dialog open and shows a
                // hint.
                UIEventListener.VoidDelegate forceGuildCancelCallBack = delegate(GameObject go) {
                    Hint.Show(OTManager.Get("refuse_to_enter_game_before_picking_a_name"));
                };
                _guildModifyNamePanel.UpdateContent(OTManager.Get("guild_pick_a_guild_name"), forceGuildOkCallBack, forceGuildCancelCallBack, false);
                break;
            case PlayerNote.HIDE_MODIFYING_GUILD_NAME_PANEL:
                if (null != _guildModifyNamePanel) {
                    _guildModifyNamePanel.ToClosePanel();
                    _guildModifyNamePanel = null;
                }
                break;

            case PlayerNote.SHOW_MOTIFY_PLAYERNAME_CHARGE_PANEL:
                if (_playerMotifyNameChargePanel == null)
                {
                    // Reached from the rename OK callback when hadMotifyName is not 0.
                    _playerMotifyNameChargePanel = Pool.GetUI("GUI_PlayerMotifyNameChargePanel").GetComponent<PlayerMotifyNameChargePanel>();
                }
                break;
            case PlayerNote.HIDE_MOTIFY_PLAYERNAME_CHARGE_PANEL:
                if (_playerMotifyNameChargePanel != null)
                {
                    _playerMotifyNameChargePanel.ToClosePanel();
                    _playerMotifyNameChargePanel = null;
                }
                break;
            case PlayerNote.SHOW_MOTIFY_PLAYERFRAME_PANEL:
                if (_playerMotifyFramePanel == null)
                {
                    // Built with the typed GetUI<T> overload, which hands back the panel component
                    // directly.
                    _playerMotifyFramePanel = Pool.GetUI<PlayerMotifyFramePanel>("GUI_PlayerMotifyFramePanel", true);
                }
                break;
            case PlayerNote.HIDE_MOTIFY_PLAYERFRAME_PANEL:
                if (_playerMotifyFramePanel != null)
                {
                    // Frame and bind panels are handed back with Pool.Recycle rather than
                    // ToClosePanel, and then the field is cleared.
                    Pool.Recycle(_playerMotifyFramePanel.gameObject);
                    _playerMotifyFramePanel = null;
                }
                break;
            case PlayerNote.SHOW_DIAMOND_EXCHANGE_COIN_PANEL:
                // Gated by player level: at 12 or above the exchange UI opens. At level 11 the
                // player gets the open-limit hint with 12 filled in.
                if (PlayerManager.me.playerLevel >= 12) {
                    var gameObject = Pool.GetUI("GUI_ExchangeCoin");
                }
                else {
                    Hint.Show(OTManager.Get("diamond_exchange_coin_open_limit", new string[] { 12.ToString() }));
                }
                break;

            case PlayerNote.SHOW_ACCOUNT_BIND_PANEL:
                if (_bindAccountPanel == null)
                {
                    // UpdateContent runs only when the panel is first created; a repeated show
                    // note leaves it as it is.
                    _bindAccountPanel = Pool.GetUI<BindAccountPanel>("GUI_BindAccountPanel", true);
                    _bindAccountPanel.UpdateContent();
                }
                break;
            case PlayerNote.HIDE_ACCOUNT_BIND_PANEL:
                if (_bindAccountPanel != null)
                {
                    Pool.Recycle(_bindAccountPanel.gameObject);
                    _bindAccountPanel = null;
                }
                break;

            default:
                break;
        }
    }
}
