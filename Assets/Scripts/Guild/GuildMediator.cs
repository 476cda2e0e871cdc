/*
 * Routes the guild notes. Request notes become GuildProxy calls, and reply notes go to whichever
 * guild panel is open at that moment. Show notes take a panel from Pool, and hide notes recycle
 * it. Panels are looked up fresh on each note, so data arriving after its panel closed is dropped.
 * Two values carry between notes: the town panel captured at registration, shown again when the
 * guild view closes, and the player id of the last member-info request, matched with its reply. A
 * GuildManager own-info event drives the switch from the guild list to the main view.
 */
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

// The guild's mediator: passes the panels' requests to GuildProxy and its replies to the open guild panel; when the
// player's own guild info says he has a guild, the guild list gives way to the guild's main view (which hides the
// town; the town is shown again when the main view closes).
public class GuildMediator : Mediator
{
    /// <summary>
    /// GuildModule removes the mediator under this name.
    /// </summary>
    public static string NAME = "GuildMediator";

    /// <summary>
    /// Captured once in OnRegister. If no TownUI is open at that moment, closing the guild view has
    /// no town to show again.
    /// </summary>
    private TownUI _town;
    /// <summary>
    /// Set when GUILD_PLAYER_INFO is handled and read when GEI_GUILD_PLAYER_INFO arrives. A second
    /// request before the first reply replaces it, so the earlier reply is matched with the later
    /// id.
    /// </summary>
    private long _infoPlayerId;

    public GuildMediator() : base(NAME)
    {
    }

    /// <summary>
    /// The proxy is looked up on each use. GuildModule registers it before this mediator, so it
    /// exists once notes arrive.
    /// </summary>
    private GuildProxy _proxy
    {
        get { return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy; }
    }

    /// <summary>
    /// This property and _mainView are looked up on each use and are null whenever their panel
    /// isn't open, which is why every use checks them.
    /// </summary>
    private GuildEnterPanel _enterPanel
    {
        get { return UIUtil.GetPanel<GuildEnterPanel>(); }
    }

    private GuildMainView _mainView
    {
        get { return UIUtil.GetPanel<GuildMainView>(); }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        _town = UIUtil.GetPanel<TownUI>();
        // Listening starts here and stops in OnRemove, so the list-to-main-view switch only
        // happens while the mediator is registered.
        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_UPDATE_ONESELF_INFO, _OnOneselfInfo);
    }

    /// <summary>
    /// Removes the listener before base.OnRemove, mirroring the order of OnRegister.
    /// </summary>
    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.GUILD_UPDATE_ONESELF_INFO, _OnOneselfInfo);
        base.OnRemove();
    }

    /// <summary>
    /// A note is only delivered if its name is in this list, so a case added to HandleNotification
    /// needs its name added here too.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            GuildNotes.GET_ALL_GUILD_LIST, GuildNotes.SHOW_ALL_GUILD_LIST, GuildNotes.APPLIED_GUILDS_DATA,
            GuildNotes.SEARCH_GUILD_BY_NAME, GuildNotes.CREAT_GUILD, GuildNotes.SET_GUILD_APPLY_MODE,
            GuildNotes.JOIN_GUILD, GuildNotes.JOIN_GUILD_SUCCESS, GuildNotes.JOIN_GUILD_FAILED,
            GuildNotes.CANEL_JOIN_GUILD, GuildNotes.CANEL_JOIN_GUILD_SUCCESS,
            GuildNotes.GET_GUILD_INFO, GuildNotes.GUILD_MEMEBERS, GuildNotes.GET_GUILD_FIGHT_TIME, GuildNotes.PUBLIC_NOTICE,
            GuildNotes.QUIT_GUILD, GuildNotes.QUIT_GUILD_SUCCESS, GuildNotes.HIDE_GUILD_MAIN_VIEW,
            GuildNotes.GUILD_PLAYER_INFO, GuildNotes.GEI_GUILD_PLAYER_INFO, GuildNotes.SET_GUILD_MANAGER,
            GuildNotes.CANCEL_GUILD_MANAGER, GuildNotes.DELETE_GUILD_MEMBERS, GuildNotes.ADD_GUILD_MEMBERS,
            GuildNotes.REFUSAL_GUILD_MEMBER, GuildNotes.TRANSFER_GUILD, GuildNotes.SHOW_GUILD_MANAGER_LIST,
            GuildNotes.SHOW_GUILD_SETTINGS, GuildNotes.UPDATE_GUILD_SETTINGS, GuildNotes.HIDE_GUILD_SETTINGS,
            GuildNotes.SHOW_GUILDMOTIFYNAME_PANEL, GuildNotes.HIDE_GUILDMOTIFYNAME_PANEL,
            GuildNotes.SHOW_MERCENARY_PANEL, GuildNotes.HIDE_MERCENARY_PANEL, GuildNotes.SHOW_SELECT_MERCENARY_PANEL,
            GuildNotes.HIDE_SELECT_MERCENARY_PANEL, GuildNotes.GUILD_ONESELF_INFO, GuildNotes.GUILD_FIGHT_INFO,
            GuildNotes.GUILD_FIGHT_INFO_DATA, GuildNotes.UPDATE_GUILD_FIGHT_PANEL_PAGES_INDEX, GuildNotes.FIGHT_STATISTICS,
            GuildNotes.FIGHT_STATISTICS_DATA, GuildNotes.GET_GUILD_FIGHT_VIDEO, DotaNotes.EXTERNAL_EXIT_DOTA, GuildNotes.SHOW_TEAM_BATTLE_ENTRY_PANEL,
            GuildNotes.UPDATE_TEAM_BATTLE_ENTRY_PANEL, GuildNotes.HIDE_TEAM_BATTLE_ENTRY_PANEL,
            GuildNotes.SHOW_MANUAL_ALLOCATION_PANEL, GuildNotes.UPDATE_MANUAL_ALLOCATION_PANEL, GuildNotes.HIDE_MANUAL_ALLOCATION_PANEL,
            GuildNotes.SHOW_EDITOR_GUILD_FIGHT_TEAM, GuildNotes.UPDATE_EDITOR_GUILD_FIGHT_TEAM, GuildNotes.HIDE_EDITOR_GUILD_FIGHT_TEAM,
            GuildNotes.CHANGE_EDITOR_GUILD_TEAM_STATE, GuildNotes.SHOW_DISTRIBUTION_RECORD_PANEL, GuildNotes.HIDE_DISTRIBUTION_RECORD_PANEL,
            GuildNotes.SHOW_MEMBER_MANAGER, GuildNotes.HIDE_MEMBER_MANAGER, GuildNotes.SHOW_APPLY_LIST, GuildNotes.GET_APPLIED_MEMBER,
            GuildNotes.APPLIED_MEMBER_DATA, GuildNotes.SHOW_GUILD_MOTIFY_ICON, GuildNotes.HIDE_MOTIFY_ICON,
            GuildNotes.SHOW_GUILD_MOTIFY_FRAME, GuildNotes.HIDE_GUILD_MOTIFY_FRAME,
        };
    }

    public override void HandleNotification(INotification notification)
    {
        // Read once per note and used only by the enter-panel cases.
        GuildEnterPanel enter = _enterPanel;
        switch (notification.Name)
        {
            case GuildNotes.GET_ALL_GUILD_LIST: _proxy.GetAllGuildList(); break;
            case GuildNotes.SHOW_ALL_GUILD_LIST: if (enter != null) enter.InitGuildList(); break;
            // The as cast means a body that isn't a List<long> reaches ApplayingGuild as null.
            case GuildNotes.APPLIED_GUILDS_DATA: if (enter != null) enter.ApplayingGuild(notification.Body as List<long>); break;
            case GuildNotes.SEARCH_GUILD_BY_NAME: _proxy.SearchGuildByName((string)notification.Body); break;
            case GuildNotes.CREAT_GUILD: _proxy.CreatGuild((string)notification.Body); break;
            // These casts unbox, so Body must hold exactly that type. A boxed int sent with
            // SET_GUILD_APPLY_MODE throws InvalidCastException rather than converting.
            case GuildNotes.SET_GUILD_APPLY_MODE: _proxy.SetGuildApplyMode((byte)notification.Body); break;
            case GuildNotes.JOIN_GUILD: _proxy.JoinGuild((long)notification.Body); break;
            case GuildNotes.JOIN_GUILD_SUCCESS: if (enter != null) enter.JoinComplete(); break;
            case GuildNotes.JOIN_GUILD_FAILED: if (enter != null) enter.JoinFailed(); break;
            case GuildNotes.CANEL_JOIN_GUILD: _proxy.CancelJoinGuild((long)notification.Body); break;
            case GuildNotes.CANEL_JOIN_GUILD_SUCCESS: if (enter != null) enter.CancelJoinComplete(); break;
            case GuildNotes.GET_GUILD_INFO: _proxy.GetGuildInfo((long)notification.Body); break;
            case GuildNotes.GUILD_MEMEBERS: _proxy.GuildMembers((long)notification.Body); break;
            case GuildNotes.GET_GUILD_FIGHT_TIME: _proxy.GetGuildFightTime(); break;
            case GuildNotes.PUBLIC_NOTICE: _proxy.PulibshNotice((string)notification.Body); break;
            case GuildNotes.QUIT_GUILD: _proxy.QuitGuild(); break;
            case GuildNotes.GUILD_PLAYER_INFO:
                // Body carries the player id first and a value sent on as a byte second, so it
                // needs at least two entries. For example, {1001, 2} asks about player 1001 with
                // 2.
                long[] ids = (long[])notification.Body;
                _infoPlayerId = ids[0];
                _proxy.GuildPlayerInfo(ids[0], (byte)ids[1]);
                break;
            case GuildNotes.GEI_GUILD_PLAYER_INFO: _ShowMemberInfo((NetProtocol.Guild_player_infoDown)notification.Body); break;
            case GuildNotes.SET_GUILD_MANAGER: _proxy.SetGuildManager((long)notification.Body); break;
            case GuildNotes.CANCEL_GUILD_MANAGER: _proxy.CancelGuildManager((long)notification.Body); break;
            case GuildNotes.DELETE_GUILD_MEMBERS: _proxy.DeleteGuildMember((long)notification.Body); break;
            case GuildNotes.ADD_GUILD_MEMBERS: _proxy.AddGuildMember((long)notification.Body); break;
            case GuildNotes.REFUSAL_GUILD_MEMBER: _proxy.RefusalGuildMember((long)notification.Body); break;
            case GuildNotes.TRANSFER_GUILD: _proxy.TransferOwer((long)notification.Body); break;
            // Show cases only take the panel from Pool. The matching hide cases recycle it if it
            // is open.
            case GuildNotes.SHOW_GUILD_MANAGER_LIST: Pool.GetUI(ResConfig.GUI_GuildManagerPanel); break;
            case GuildNotes.SHOW_GUILD_SETTINGS: Pool.GetUI(ResConfig.GUI_GuildSettingPanel); break;
            case GuildNotes.UPDATE_GUILD_SETTINGS:
                GuildSettingPanel setting = UIUtil.GetPanel<GuildSettingPanel>();
                if (setting != null) setting.UpdateContent();
                break;
            case GuildNotes.HIDE_GUILD_SETTINGS: _Recycle(UIUtil.GetPanel<GuildSettingPanel>()); break;
            case GuildNotes.SHOW_GUILD_MOTIFY_ICON: Pool.GetUI(ResConfig.GUI_GuildMotifyIconPanel); break;
            case GuildNotes.HIDE_MOTIFY_ICON: _Recycle(UIUtil.GetPanel<GuildMotifyIconPanel>()); break;
            case GuildNotes.SHOW_GUILD_MOTIFY_FRAME: Pool.GetUI("GUI_GuildMotifyFramePanel"); break;
            case GuildNotes.HIDE_GUILD_MOTIFY_FRAME:
                // a frame picked (GuildMotifyFrameItem) shows on the settings
                _Recycle(UIUtil.GetPanel<GuildMotifyFramePanel>());
                // goto case runs the settings refresh as well, which does nothing when the
                // settings panel is closed.
                goto case GuildNotes.UPDATE_GUILD_SETTINGS;
            case GuildNotes.SHOW_MEMBER_MANAGER: Pool.GetUI(ResConfig.GUI_MemberManage); break;
            case GuildNotes.HIDE_MEMBER_MANAGER: _Recycle(UIUtil.GetPanel<GuildMemberManagePanel>()); break;
            // The member panel is taken from Pool and switched straight to the applicant list.
            case GuildNotes.SHOW_APPLY_LIST: Pool.GetUI<GuildMemberPanel>(ResConfig.GUILD_MEMBER_PANEL).UpdateGuildApplierList(); break;
            case GuildNotes.GET_APPLIED_MEMBER: _proxy.GetAppliedMember(); break;
            case GuildNotes.APPLIED_MEMBER_DATA:
                // The applicant data go out as a GuildManager event, not a panel call, to whatever
                // listens for GUILD_APPLIED_MEMEBER_DATA.
                EventManager.instance.DispatchEvent(GuildManager.instance, GuildManager.GUILD_APPLIED_MEMEBER_DATA, notification.Body);
                break;
            case GuildNotes.SHOW_GUILDMOTIFYNAME_PANEL: Pool.GetUI(ResConfig.GUI_GuildMotifyNamePanel); break;
            case GuildNotes.HIDE_GUILDMOTIFYNAME_PANEL: _Recycle(UIUtil.GetPanel<GuildMotifyNamePanel>()); break;
            case GuildNotes.SHOW_MERCENARY_PANEL: Pool.GetUI(ResConfig.GUI_GuildMercenaryPanel); break;
            case GuildNotes.HIDE_MERCENARY_PANEL: _Recycle(UIUtil.GetPanel<GuildMercenaryPanel>()); break;
            case GuildNotes.SHOW_SELECT_MERCENARY_PANEL: Pool.GetUI<SelectMercenaryPanel>(ResConfig.GUI_SelectMercenaryPanel).UpdateSelectHeroPanel(); break;
            case GuildNotes.HIDE_SELECT_MERCENARY_PANEL: _Recycle(UIUtil.GetPanel<SelectMercenaryPanel>()); break;
            case GuildNotes.GUILD_ONESELF_INFO: _proxy.GuildOneselfInfo(); break;
            case GuildNotes.GUILD_FIGHT_INFO: _proxy.GuildFightInfo((byte)notification.Body); break;
            // Fight data, page index and statistics reach only an open main view; otherwise they
            // are dropped.
            case GuildNotes.GUILD_FIGHT_INFO_DATA: if (_mainView != null) _mainView.UpgradeGuildFight((NetProtocol.Guild_fight_infoDown)notification.Body); break;
            case GuildNotes.UPDATE_GUILD_FIGHT_PANEL_PAGES_INDEX: if (_mainView != null) _mainView.UpdateGuildFightPanelPagesIndex((int)notification.Body); break;
            case GuildNotes.FIGHT_STATISTICS: _proxy.FightStatistics(); break;
            case GuildNotes.FIGHT_STATISTICS_DATA: if (_mainView != null) _mainView.UpdateFightStatisticsContent((NetProtocol.Guild_fight_statistics[])notification.Body); break;
            case GuildNotes.GET_GUILD_FIGHT_VIDEO: _proxy.GuildFightVideo((long)notification.Body); break;
            case GuildNotes.SHOW_TEAM_BATTLE_ENTRY_PANEL:
                // asked again at a team-copy fight's end, while the fight hides the open one: that one is refreshed
                (UIUtil.GetPanel<TeamBattleEntryPanel>() ?? Pool.GetUI<TeamBattleEntryPanel>(ResConfig.GUI_TEAM_BATTLE_ENTRY_PANEL)).UpdateContent();
                break;
            case GuildNotes.UPDATE_TEAM_BATTLE_ENTRY_PANEL:
                // Update cases only refresh a panel that is already open; they never open one.
                TeamBattleEntryPanel entry = UIUtil.GetPanel<TeamBattleEntryPanel>();
                if (entry != null) entry.UpdateContent();
                break;
            case GuildNotes.HIDE_TEAM_BATTLE_ENTRY_PANEL: _Recycle(UIUtil.GetPanel<TeamBattleEntryPanel>()); break;
            case GuildNotes.SHOW_MANUAL_ALLOCATION_PANEL: Pool.GetUI(ResConfig.GUI_ManualAllocationPanel); break;
            case GuildNotes.UPDATE_MANUAL_ALLOCATION_PANEL:
                ManualAllocationPanel allocation = UIUtil.GetPanel<ManualAllocationPanel>();
                // The as cast means a body that isn't SpoilsData reaches UpdateView as null.
                if (allocation != null) allocation.UpdateView(notification.Body as NetProtocol.SpoilsData);
                break;
            case GuildNotes.HIDE_MANUAL_ALLOCATION_PANEL: _Recycle(UIUtil.GetPanel<ManualAllocationPanel>()); break;
            case GuildNotes.SHOW_EDITOR_GUILD_FIGHT_TEAM:
                // Body must be the GuildFightPanel that asked, and it becomes the editor's parent.
                Pool.GetUI<GuildTeamEditorPanel>(ResConfig.GUI_GUILD_TEAM_EDITOR_PANEL).parent = (GuildFightPanel)notification.Body;
                break;
            case GuildNotes.UPDATE_EDITOR_GUILD_FIGHT_TEAM:
                GuildTeamEditorPanel editor = UIUtil.GetPanel<GuildTeamEditorPanel>();
                if (editor != null) editor.UpdateGuildTeamEditorPanel();
                break;
            case GuildNotes.CHANGE_EDITOR_GUILD_TEAM_STATE:
                GuildTeamEditorPanel changing = UIUtil.GetPanel<GuildTeamEditorPanel>();
                if (changing != null) changing.UpdateGuildTeamEditorPanelEditor();
                break;
            case GuildNotes.HIDE_EDITOR_GUILD_FIGHT_TEAM: _Recycle(UIUtil.GetPanel<GuildTeamEditorPanel>()); break;
            case GuildNotes.SHOW_DISTRIBUTION_RECORD_PANEL:
                // Body must be the record array. The panel is opened and filled in one step.
                Pool.GetUI<DistributionRecordPanel>(ResConfig.GUI_DistributionRecordPanel).UpdateContent((NetProtocol.DistributionRecordDataDown[])notification.Body);
                break;
            case GuildNotes.HIDE_DISTRIBUTION_RECORD_PANEL: _Recycle(UIUtil.GetPanel<DistributionRecordPanel>()); break;
            case DotaNotes.EXTERNAL_EXIT_DOTA:
                // a guild fight's end: the fight gives way to the guild panels it hid, asked again, and the camera to
                // the town (as GuildFightRewardPanel's exit does)
                if (((MutualDotaData)((object[])notification.Body)[0]).type != DotaType.GuildDota) break;
                CameraControl.instance.Change(CameraData.Type.City);
                ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
                _proxy.GuildOneselfInfo();
                _proxy.GuildFightInfo(0);
                break;
            // Quitting falls through to closing. Both show the town again, recycle the main view
            // and the manager list, and remove GuildModule, the module that registered this
            // mediator.
            case GuildNotes.QUIT_GUILD_SUCCESS:
            case GuildNotes.HIDE_GUILD_MAIN_VIEW:
                if (_town != null) _town.gameObject.SetActive(true);
                if (_mainView != null) Pool.Recycle(_mainView.gameObject);
                _Recycle(UIUtil.GetPanel<GuildManagerListPanel>());
                ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
                break;
        }
    }

    // the reply holds no id, name or level (Guild_player_infoDown): they come from the member asked for
    private void _ShowMemberInfo(NetProtocol.Guild_player_infoDown down)
    {
        // The member is found in the loaded member list by the remembered id. If it isn't there,
        // the reply is shown without its id, name or level filled in.
        NetProtocol.Get_guild_memberDown member = GuildManager.instance.MemberData.Find(m => m.player_id == _infoPlayerId);
        if (member != null)
        {
            down.id = member.player_id;
            down.nickname = member.player_name;
            down.level = member.player_lv;
        }
        // The info panel is taken from Pool and filled from the reply on every reply.
        Pool.GetUI<GuildMemberInfoPanel>(ResConfig.GUI_GUILD_MEMBER_INFO).UpdateContent(down);
    }

    private void _Recycle(Panel panel)
    {
        // Tolerates null, so a hide note does nothing when its panel is already closed.
        if (panel != null) Pool.Recycle(panel.gameObject);
    }

    /// <summary>
    /// Runs on every own-info update but acts only when the player has a guild and the guild list
    /// is open. The list is then recycled, and the main view is opened unless one already is.
    /// </summary>
    private void _OnOneselfInfo()
    {
        GuildEnterPanel enter = _enterPanel;
        if (!GuildManager.instance.IsHaveGuild || enter == null) return;
        Pool.Recycle(enter.gameObject);
        if (_mainView == null) Pool.GetUI("GUI_GuildMainView");
    }
}
