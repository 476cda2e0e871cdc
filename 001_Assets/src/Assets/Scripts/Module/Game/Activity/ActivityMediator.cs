/*
 * Drives the activity and guild-expedition screens from PureMVC notifications. Each panel field is
 * non-null only while that panel is open: a show note creates it from the UI pool when the field
 * is null, and a hide note closes or recycles it and clears the field. Update notes, and the
 * BookManager time-data event subscribed in OnRegister, refresh only the panels that are currently
 * open. When a battle of activity type ends, the mediator returns the camera to the main view and
 * re-sends the note that reopens the battle panel.
 */
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using UnityEngine;


public class ActivityMediator : Mediator
{
    /// <summary>
    /// Hides the base Mediator name with its own value. ActivityModule removes the mediator with
    /// this same string, so both must stay equal.
    /// </summary>
    public static new string NAME = "Mediator";
    /// <summary>
    /// Each panel reference doubles as an open flag; null means the panel is not on screen.
    /// </summary>
    ActivityBattlePanel _activityBattlePanel;
    ActivityDetailsPanel _activityDetailsPanel;
    BattleLevelPanel _activityLevelPanel;
    GuildExpeditionPanel _guildExpeditionPanel;
    GuildExpeditionDetailPanel _guildExpeditionDetailPanel;
    public ActivityMediator()
        : base(NAME)
    {
    }

	/// <summary>
	/// Subscribes to the BookManager time-data event. OnRemove must remove the same handler, or the
	/// event would keep calling a removed mediator.
	/// </summary>
	public override void OnRegister()
	{
        EventManager.AddListener(BookManager.instance, "UPDATE_ACTIVITY_TIME_DATA", _OnUpdateActivityChapter);
	}

	/// <summary>
	/// Runs on every time-data update and refreshes each open panel in turn; closed panels are
	/// skipped by their null checks.
	/// </summary>
	private void _OnUpdateActivityChapter(params object[] args)
	{
        if (_activityDetailsPanel != null)
        {
            _activityDetailsPanel.UpdateContent();
        }
        if (_guildExpeditionDetailPanel != null)
        {
            _guildExpeditionDetailPanel.UpdateContent();
        }
        if (_activityLevelPanel != null)
        {
            _activityLevelPanel.UpdateLevelPanel();
        }
        if (_guildExpeditionPanel != null)
        {
            _guildExpeditionPanel.UpdateGuildExpeditionPanel();
        }
	}

    public override void OnRemove()
    {
        EventManager.RemoveListener(BookManager.instance, "UPDATE_ACTIVITY_TIME_DATA", _OnUpdateActivityChapter);
    }

    /// <summary>
    /// Only names in this list reach HandleNotification; a new case there also needs its name added
    /// here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> rs = new List<string>();
        rs.Add(ActivityNotes.SHOW_ACTIVITY_BATTLE_PANEL);
        rs.Add(ActivityNotes.HIDE_ACTIVITY_BATTLE_PANEL);
        rs.Add(ActivityNotes.UPDATE_ACTIVITY_BATTLE_PANEL);
        rs.Add(ActivityNotes.SHOW_ACTIVITY_LEVEL_NOTICE);
        rs.Add(ActivityNotes.SHOW_ACTIVITY_DETAILS_PANEL);
        rs.Add(ActivityNotes.HIDE_ACTIVITY_DETAILS_PANEL);
        rs.Add(ActivityNotes.UPDATE_ACTIVITY_DETAILS_PANEL);
        rs.Add(ActivityNotes.SHOW_ACTIVITY_LEVEL_PANEL);
        rs.Add(ActivityNotes.HIDE_ACTIVITY_LEVEL_PANEL);
        rs.Add(ActivityNotes.UPDATE_ACTIVITY_LEVEL_PANEL);
        rs.Add("EXTERNAL_EXIT_DOTA");
        rs.Add(ActivityNotes.SHOW_GUILD_EXPEDITION);
        rs.Add(ActivityNotes.HIDE_GUILD_EXPEDITION);
        rs.Add(ActivityNotes.SHOW_GUILD_EXPEDITION_DETAIL_PANEL);
        rs.Add(ActivityNotes.HIDE_GUILD_EXPEDITION_DETAIL_PANEL);
        return rs;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ActivityNotes.SHOW_ACTIVITY_BATTLE_PANEL:
                // A day value of 0 is taken to mean the day has not been fetched yet, so it is
                // requested before the panel opens.
                if (BookManager.instance.today == 0)
                {
                    BookManager.instance.SendToGetToday();
                }
                // The null guard makes a repeated show note a no-op instead of opening a second
                // panel.
                if (_activityBattlePanel == null)
                {
                    _activityBattlePanel = Pool.GetUI<ActivityBattlePanel>("GUI_ActivityBattlePanel");
                }
                break;
            case ActivityNotes.HIDE_ACTIVITY_BATTLE_PANEL:
                if (_activityBattlePanel != null)
                {
                    _activityBattlePanel.ToClosePanel();
                    _activityBattlePanel = null;
                }
                break;
            case ActivityNotes.UPDATE_ACTIVITY_BATTLE_PANEL:
                if (_activityBattlePanel != null)
                {
                    _activityBattlePanel.UpdateActivityBattlePanel();
                }
                break;
            case ActivityNotes.SHOW_ACTIVITY_DETAILS_PANEL:
                // The chapter in the body is used only when the panel is first created; a show
                // note while it is already open leaves its content unchanged.
                if (_activityDetailsPanel == null)
                {
                    _activityDetailsPanel = Pool.GetUI<ActivityDetailsPanel>("GUI_ActivityDetailsPanel");
                    _activityDetailsPanel.InitContent(notification.Body as BookChapter);
                    _activityDetailsPanel.UpdateContent();
                }
                break;
            case ActivityNotes.UPDATE_ACTIVITY_DETAILS_PANEL:
                if (_activityDetailsPanel != null)
                {
                    _activityDetailsPanel.UpdateContent();
                    // Other listeners on BookManager hear about the change only when the details
                    // panel is open.
                    EventManager.Dispatch(BookManager.instance, "BOOK_ACTIVITY_UPDATE");
                }
                break;
            case ActivityNotes.HIDE_ACTIVITY_DETAILS_PANEL:
                if (_activityDetailsPanel != null)
                {
                    _activityDetailsPanel.ToClosePanel();
                    _activityDetailsPanel = null;
                }
                break;
            case ActivityNotes.SHOW_ACTIVITY_LEVEL_PANEL:
                if (_activityLevelPanel == null)
                {
                    _activityLevelPanel = Pool.GetUI<BattleLevelPanel>("GUI_BattleLevelPanel");
                    // The first call passes the turn from the note body, and the second call then
                    // refreshes the panel without an argument.
                    _activityLevelPanel.UpdateLevelPanel(notification.Body as BookTurn);
                    _activityLevelPanel.UpdateLevelPanel();
                }
                break;
            case ActivityNotes.UPDATE_ACTIVITY_LEVEL_PANEL:
                if (_activityLevelPanel != null)
                {
                    _activityLevelPanel.UpdateLevelPanel();
                }
                // A level update also refreshes the guild expedition panel, since both read the
                // same level data.
                if (_guildExpeditionPanel != null)
                {
                    _guildExpeditionPanel.UpdateGuildExpeditionPanel();
                }
                break;
            case ActivityNotes.HIDE_ACTIVITY_LEVEL_PANEL:
                if (_activityLevelPanel != null)
                {
                    _activityLevelPanel.ToClosePanel();
                    _activityLevelPanel = null;
                }
                break;
            case "EXTERNAL_EXIT_DOTA":
                // The body is expected to be an object array whose first element is the
                // MutualDotaData of the battle that ended; other battle types are ignored.
                object[] exitObject = (object[])notification.Body;
                MutualDotaData md = (MutualDotaData)exitObject[0];
                if (md.type == DotaType.Activity)
                {
                    CameraControl.instance.Change(CameraData.Type.main);
                    SendNotification(ActivityNotes.SHOW_ACTIVITY_BATTLE_PANEL);
                }
                break;
            case ActivityNotes.SHOW_GUILD_EXPEDITION:
                // A number of 0 is treated as not yet loaded and triggers a request.
                if (BookManager.instance.number == 0)
                {
                    BookManager.instance.SendToGetNumber();
                }
                // The panel opens only while the player's activityTag is set. Clearing it
                // afterwards means a later show note does nothing until something sets the tag
                // again.
                if (_guildExpeditionPanel == null && PlayerManager.instance.activityTag)
                {
                    _guildExpeditionPanel = Pool.GetUI<GuildExpeditionPanel>("GUI_GuildExpedition");
                    PlayerManager.instance.activityTag = false;
                }
                break;
            case ActivityNotes.HIDE_GUILD_EXPEDITION:
                if (_guildExpeditionPanel != null)
                {
                    // The expedition panels are returned to the pool directly, whereas the
                    // activity panels are closed through ToClosePanel.
                    Pool.Recycle(_guildExpeditionPanel.gameObject);
                    _guildExpeditionPanel = null;
                    // After the panel is closed, a task-target hide note is sent with the
                    // GuildExpedition goto type.
                    SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.GuildExpedition);
                }
                break;
            case ActivityNotes.SHOW_GUILD_EXPEDITION_DETAIL_PANEL:
                if (_guildExpeditionDetailPanel == null)
                {
                    _guildExpeditionDetailPanel = Pool.GetUI<GuildExpeditionDetailPanel>("GUI_GuildExpeditionDetailsPanel");
                }
                // Unlike the activity details panel, InitContent runs on every show note, so a new
                // chapter replaces the content of a panel that is already open.
                _guildExpeditionDetailPanel.InitContent(notification.Body as BookChapter);
                break;
            case ActivityNotes.HIDE_GUILD_EXPEDITION_DETAIL_PANEL:
                if (_guildExpeditionDetailPanel != null)
                {
                    Pool.Recycle(_guildExpeditionDetailPanel.gameObject); 
                    _guildExpeditionDetailPanel = null;
                }
                break;
            default:
                break;
        }
    }
}
