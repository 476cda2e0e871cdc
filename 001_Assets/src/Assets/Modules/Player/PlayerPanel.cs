/*
 * Shows the player's profile and routes its buttons. _Init finds three extra widgets by child
 * name, hooks every button and listens for the pm_Quit_guild reply. It also pushes the
 * Bar_Menu_DisableTask town UI state, which _Dispose pops with the same value, so the two must
 * stay paired. UpdatePlayerPanel fills the labels from PlayerManager, ItemManager and
 * GuildManager. Most buttons send facade notifications to open other panels. The guild button
 * confirms leaving, shows a level hint, or opens GuildModule.
 */
using Basic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using NetProtocol;

public class PlayerPanel : Panel
{
    Layout_PlayerPanel _mLayout;
    private Layout_PlayerPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PlayerPanel>();
            }
            return _mLayout;
        }
    }

    public UISprite playerIcon
    {
        get { return _layout.playerIcon; }
    }
    public UILabel txtPlayerName
    {
        get { return _layout.txtPlayerName; }
    }
    public UILabel txtPlayerLevel
    {
        get { return _layout.txtPlayerLevel; }
    }
    public UILabel txtPlayerExp
    {
        get { return _layout.txtPlayerExp; }
    }

    public UILabel txtHeroLevelLimit
    {
        get { return _layout.txtHeroLevelLimit; }
    }

    public UILabel txtPlayerId
    {
        get { return _layout.txtPlayerId; }
    }

    public UILabel txtPlayerGuild
    {
        get { return _layout.txtPlayerGuild; }
    }

    public UILabel txtPlayerGuildID
    {
        get { return _layout.txtPlayerGuildID; }
    }
    public UILabel txtGuild
    {
        get { return _layout.txtGuild; }
    }
    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }
    public UIButton btnMotifyName
    {
        get { return _layout.btnMotifyName; }
    }
    public UIButton btnMotifyPlayerIcon
    {
        get { return _layout.btnMotifyPlayerIcon; }
    }
    public UIButton btnExit
    {
        get { return _layout.btnExit; }
    }
    public UIButton btnExitGuild
    {
        get { return _layout.btnExitGuild; }
    }
    public UIButton btnBlindEmail
    {
        get { return _layout.btnBlindEmail; }
    }
    public UIButton btnSystemSeting
    {
        get { return _layout.btnSystemSeting; }
    }
    public GameObject objGuild
    {
        get { return _layout.objGuild; }
    }

    public UIAtlas uiAtlas
    {
        get { return _layout.uiAtlas; }
    }

    public UILabel txtExit
    {
        get { return _layout.txtExit; }
    }

    private UISprite _playerIconFrame;
    private UIButton _btnMotifyPlayerIconFrame;
    private PlayerProxy _proxy;
    private UIButton _btnBindAccount;

    protected override void _Init()
    {
        // These widgets are found by child name rather than through the layout, so renaming the
        // objects breaks these lookups.
        _btnMotifyPlayerIconFrame = UIUtil.GetChildByName<UIButton>(gameObject, "btnChangFrame", true);
        _playerIconFrame = UIUtil.GetChildByName<UISprite>(gameObject, "PlayerIcon_Frame", true);
        _btnBindAccount = UIUtil.GetChildByName<UIButton>(gameObject,"btnBindAccount", true);

        objGuild.SetActive(true);
        // The exit button is labelled with "gui_help", and its handler opens HelpShift.
        txtExit.text = OTManager.Get("gui_help");

        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnClose;
        Pool.GetComponent<UIEventListener>(btnMotifyName).onClick += _OnBtnMotifyName;
        Pool.GetComponent<UIEventListener>(btnMotifyPlayerIcon).onClick += _OnBtnMotifyPlayerIcon;
        Pool.GetComponent<UIEventListener>(_btnMotifyPlayerIconFrame).onClick += _OnBtnMotifyPlayerIconFrame;
        Pool.GetComponent<UIEventListener>(btnExit).onClick += _OnClickBtnExit;
        Pool.GetComponent<UIEventListener>(btnExitGuild).onClick += _OnClickExitGuide;
        Pool.GetComponent<UIEventListener>(btnBlindEmail).onClick += _OnClickBlindEmail;
        Pool.GetComponent<UIEventListener>(btnSystemSeting).onClick += _OnClickSystemSeting;
        Pool.GetComponent<UIEventListener>(_btnBindAccount).onClick += _OnClickBindAccount;



        // Replies to pm_Quit_guild reach _OnQuitGuild until _Dispose removes the listener.
        ProtocolManager.AddListener((int)Cmd.pm_Quit_guild, _OnQuitGuild);
        _proxy = Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
        // Mask may be null, so it is hooked only when present; _Dispose checks it the same way.
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    private void _OnBtnMotifyPlayerIconFrame(GameObject go)
    {
        // Only sends a request through the proxy; no sound plays and nothing here changes locally.
        _proxy.SendGetPlayerIconFrameUp();
    }

    private void _OnClickSystemSeting(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_SYSTEM_SETING");
    }

    private void _OnQuitGuild(params object[] args)
    {
        // The first argument is cast to int, and only 0 is acted on: the guild object is shown and
        // UPDATE_PLAYER_PANEL asks for the labels to be refreshed.
        int result = (int)args[0];
        if (result == 0)
        {
            objGuild.SetActive(true);
            Facade.Instance.SendNotification("UPDATE_PLAYER_PANEL");
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnClose;
        Pool.GetComponent<UIEventListener>(btnMotifyName).onClick -= _OnBtnMotifyName;
        Pool.GetComponent<UIEventListener>(btnMotifyPlayerIcon).onClick -= _OnBtnMotifyPlayerIcon;
        Pool.GetComponent<UIEventListener>(_btnMotifyPlayerIconFrame).onClick -= _OnBtnMotifyPlayerIconFrame;
        Pool.GetComponent<UIEventListener>(btnExit).onClick -= _OnClickBtnExit;
        Pool.GetComponent<UIEventListener>(btnExitGuild).onClick -= _OnClickExitGuide;
        Pool.GetComponent<UIEventListener>(btnBlindEmail).onClick -= _OnClickBlindEmail;
        Pool.GetComponent<UIEventListener>(btnSystemSeting).onClick -= _OnClickSystemSeting;
        Pool.GetComponent<UIEventListener>(_btnBindAccount).onClick -= _OnClickBindAccount;
        ProtocolManager.RemoveListener((int)Cmd.pm_Quit_guild, _OnQuitGuild);
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }

    private void _OnClickMask(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(PlayerNotes.HIDE_PLAYER_PANEL);
    }

    private void _OnClickBlindEmail(GameObject go)
    {
        Audio.PlayClickOk();
        // This button only shows the "not_open" hint.
        Hint.Show(OTManager.Get("not_open"));
    }

    private void SendQuitGuild()
    {
        // Sends the QUIT_GUILD request; the outcome arrives later at _OnQuitGuild.
        ProtocolManager.instance.SendMessage((int)NetProtocol.Cmd.pm_Quit_guild, new NetProtocol.Quit_guildCmd_Up((int)NetProtocol.Quit_guildCmd_Up.Purpose.QUIT_GUILD));
    }

    private void _OnClickExitGuide(GameObject go)
    {
        Audio.PlayClickOk();

        // With a guild, an alert asks for confirmation and its OK callback sends the quit request.
        // Without one, a player below showGuildLevel gets a hint naming that level; otherwise the
        // right bar is hidden and GuildModule is added.
        if (GuildManager.instance.IsHaveGuild)
        {
            Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
            alert.SetAlertInfo(OTManager.Get("sure_to_exit_guild"), () => { SendQuitGuild(); }, null);
        }
        else
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel)
            {
                Hint.Show(OTManager.Get("guild_open_limit", PlayerManager.instance.showGuildLevel.ToString()));
            }
            else
            {
                Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);
            }
        }
    }

    private void _OnClickBtnExit(GameObject go)
    {
        Audio.PlayClickOk();

        HelpShiftHelper.Instance.OpenHelpShift();
    }

    public void UpdatePlayerPanel()
    {
        UIUtil.SetPlayerIconSprite(playerIcon, PlayerManager.me.playerIcon.ToString());
        // The frame sprite is looked up again when the cached reference is null.
        if (_playerIconFrame == null) _playerIconFrame = UIUtil.GetChildByName<UISprite>(gameObject, "PlayerIcon_Frame", true);
        GoodsEntity entity = ItemManager.instance.GetGoodsEntity(PlayerManager.me.playerIconFrame);
        // When no goods entity exists for the frame id, the frame keeps its previous sprite.
        if (entity != null)
            _playerIconFrame.spriteName = entity.icon;

        txtPlayerName.text = PlayerManager.me.playerName;
        txtPlayerLevel.text = PlayerManager.me.playerLevel.ToString();
        // Level 1 shows the shown exp over level 1's exp value. Levels other than 1 and 90 show it
        // over the gap between the current and previous level values; with 1000 at level 5 and 700
        // at level 4, the text reads "x/300".
        if (PlayerManager.me.playerLevel > 1)
        {
            if (PlayerManager.me.playerLevel == 90)
            {
                // At level 90 the text is the gap between the level 89 and level 88 values
                // followed by "/ MAX".
                txtPlayerExp.text = PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel - 1).exp - PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel - 2).exp + "/ MAX";
            }
            else
            {
                txtPlayerExp.text = PlayerManager.me.playerShowExp.ToString() + "/" + (PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).exp - PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel - 1).exp);
            }
        }
        else
        {
            txtPlayerExp.text = PlayerManager.me.playerShowExp.ToString() + "/" + PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).exp;
        }


        // The hero level cap comes from the level-up data fetched with no argument.
        txtHeroLevelLimit.text = PlayerManager.instance.GetPlayerLevelUpData().hero_max_lv.ToString();

        txtPlayerId.text = PlayerManager.me.playerId.ToString();
        // In a guild, the button reads "quit_guild0" and the id and name come from oneselfData;
        // otherwise the button offers joining, the id label is blank and the name shows
        // "add_not_guild".
        if (GuildManager.instance.IsHaveGuild && GuildManager.instance != null)
        {
            txtGuild.text = OTManager.Get("quit_guild0");
            txtPlayerGuildID.text = GuildManager.instance.oneselfData.guildId.ToString();
            txtPlayerGuild.text = GuildManager.instance.oneselfData.guildName;
        }
        else
        {
            txtGuild.text = OTManager.Get("add_guild");
            txtPlayerGuildID.text = string.Empty;
            txtPlayerGuild.text = OTManager.Get("add_not_guild");
        }
    }

    private void _OnBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(PlayerNotes.HIDE_PLAYER_PANEL);
    }

    private void _OnBtnMotifyName(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_MOTIFY_PLAYERNAME_PANEL");
    }

    private void _OnBtnMotifyPlayerIcon(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_MOTIFY_PLAYERICON_PANEL");
    }

    private void _OnClickBindAccount(GameObject go)
    {
        // Only guest accounts open the bind panel; everyone else gets a hint.
        if (LoginHelper.instance.CheckPlatformIsGuest())
            Facade.Instance.SendNotification("SHOW_ACCOUNT_BIND_PANEL");
        else
            Hint.Show(OTManager.Get("only_guest_can_bind"));
    }
}
