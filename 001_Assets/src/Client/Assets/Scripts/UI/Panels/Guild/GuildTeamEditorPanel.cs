/*
 * Lets guild members view and reorder their guild-fight defence teams. Widgets come lazily from
 * Layout_GuildTeamEditorPanel, and the GuildProxy is looked up on every access, so team data, the
 * selection list and maxEditorTeamCount all live in the proxy. UpdateGuildTeamEditorPanel fills
 * the AsynPhalanx with GuildTeamItem rows built from proxy.guildTeam. The change button toggles
 * swap mode across all rows. The editor button opens FormationModule, whose confirm sends the
 * teams through the proxy and whose cancel rebuilds this panel.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class GuildTeamEditorPanel : Panel
{
    private const int MAX_GUILD_TEAM_COUNT = 4;

    private Layout_GuildTeamEditorPanel _mLayout;

    private Layout_GuildTeamEditorPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildTeamEditorPanel>();
            }

            return _mLayout;
        }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    public UIButton btnChange
    {
        get { return _layout.btnChange; }
    }

    public UIButton btnEditor
    {
        get { return _layout.btnEditor; }
    }

    public AsynPhalanx asynPhalanx
    {
        get { return _layout.asynPhalanx; }
    }

    private GuildProxy _proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        }
    }

    public bool isChanging = false;
    private GuildFightPanel _parent;
    /// <summary>
    /// The setter calls DeActivateBuffEffects on the new parent at once, so the assigned value must
    /// not be null.
    /// </summary>
    public GuildFightPanel parent
    {
        get
        {
            return _parent;
        }
        set
        {
            _parent = value;
            _parent.DeActivateBuffEffects();
        }
    }

    protected override void _Init()
    {
        isChanging = false;
        UIUtil.GetChildByName<UILabel>(btnChange.gameObject, "Label").text = OTManager.Get("guild_change_team");

        // Sends message 30100 with no payload on open; the list itself is built only when
        // UpdateGuildTeamEditorPanel is called.
        ProtocolManager.instance.SendMessage(30100, null);

        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnChange).onClick += _OnBtnChangeClick;
        Pool.GetComponent<UIEventListener>(btnEditor).onClick += _OnBtnEditorClick;
    }


    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnChange).onClick -= _OnBtnChangeClick;
        Pool.GetComponent<UIEventListener>(btnEditor).onClick -= _OnBtnEditorClick;
    }
    private void _OnBtnCloseClick(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_EDITOR_GUILD_FIGHT_TEAM");
    }

    private void _OnBtnEditorClick(GameObject go)
    {
        Audio.PlayClickOk();
        MutualFormation data = new MutualFormation();
        data.maxTeamCount = _proxy.maxEditorTeamCount;
        data.type = NetProtocol.PVPFormationMsgType.GuildFightingDefence;
        data.onConfirm = _OnFormationPanelFightBtnClick;
        // Cancelling the formation editor rebuilds the list from proxy data, which drops any swap
        // state that was in progress.
        data.onCancel = () => { UpdateGuildTeamEditorPanel(); };
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), data);
    }

    private void _OnFormationPanelFightBtnClick () 
    {
        _proxy.SendGuildDefindTeam();
    }

    /// <summary>
    /// Toggles swap mode: the label flips and every row shows or hides its change button. On
    /// leaving swap mode each row is also redrawn, and that redraw clears the proxy's selected
    /// teams.
    /// </summary>
    private void _OnBtnChangeClick(GameObject go)
    {
        isChanging = !isChanging;
        UIUtil.GetChildByName<UILabel>(btnChange.gameObject, "Label").text = isChanging ? OTManager.Get("guild_cancle_change_team") : OTManager.Get("guild_change_team");
        for (int i = 0; i < asynPhalanx.items.Count; i++)
        {
            asynPhalanx.items[i].GetComponent<GuildTeamItem>().UpdateBtnChangeState(isChanging);
            if (!isChanging)
            {
                asynPhalanx.items[i].GetComponent<GuildTeamItem>().UpdateGuildTeamItem();
            }
        }
    }

    /// <summary>
    /// Refreshes each row's dimming and arrow after the proxy's selection list changes.
    /// </summary>
    public void UpdateGuildTeamEditorPanelEditor()
    {
        for (int i = 0; i < asynPhalanx.items.Count; i++)
        {
            asynPhalanx.items[i].GetComponent<GuildTeamItem>().UpdateGuildTeamItemSelectState();
        }
    }

    public void UpdateGuildTeamEditorPanel()
    {
        // Reset before the label line below, so after a rebuild the button always reads the plain
        // change-team text and every row's change button is hidden.
        isChanging = false;
        asynPhalanx.Build<GuildTeamItem, GuildTeam>((int)_proxy.maxEditorTeamCount, 1, _proxy.guildTeam.ToArray());
        UIUtil.GetChildByName<UILabel>(btnChange.gameObject, "Label").text = isChanging ? OTManager.Get("guild_cancle_change_team") : OTManager.Get("guild_change_team");
        for (int i = 0; i < asynPhalanx.items.Count; i++)
        {
            asynPhalanx.items[i].GetComponent<GuildTeamItem>().UpdateBtnChangeState(false);
        }
    }
}
