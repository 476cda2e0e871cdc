/*
 * Owns the seven-day activity panel. Show takes the panel from the pool once and fills it with the
 * first day and activity types of its content selector. Update passes a two-int array to the open
 * panel. Hide pops the Top_Center_Bar town UI state and recycles the panel. Show is a no-op while
 * the panel is open, and hide is a no-op while no panel exists.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Basic.Managers;
using Basic;
using Config;
using NetProtocol;

public class SevenDayActivityMediator : Mediator
{
    public static new string NAME = "SevenDayActivityMediator";
    private SevenDayPanel _UI;
    private static Dictionary<string, int> aup;
    public SevenDayActivityMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {       
        base.OnRegister();        
    }

    public override void OnRemove(){
        base.OnRemove();
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(SevenDayActivityNotes.SHOW_SEVENDAY_ACTIVITY_PANEL);
        list.Add(SevenDayActivityNotes.HIDE_SEVENDAY_ACTIVITY_PANEL);
        list.Add(SevenDayActivityNotes.UPDATE_SEVEN_ACTIVITY_PANEL);        
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SevenDayActivityNotes.SHOW_SEVENDAY_ACTIVITY_PANEL:
                _ShowSevenDayActivityPanel();
                break;
            case SevenDayActivityNotes.HIDE_SEVENDAY_ACTIVITY_PANEL:
                _HideSevenDayActivityPanel();
                break;
            case SevenDayActivityNotes.UPDATE_SEVEN_ACTIVITY_PANEL:
                _UpdateSevenDayActivityPanel(notification.Body);
                break;
        }
    }

    void _ShowSevenDayActivityPanel()
    {
        if (_UI == null)
        {
            _UI = Pool.GetUI<SevenDayPanel>("GUI_SevenDayActivity");
            _UI.UpdateActivity(_UI.m_ContentSelectControl.currentTypes[0], _UI.m_ContentSelectControl.currentTypes[1]);
        }
    }

    void _HideSevenDayActivityPanel()
    {
        if (_UI != null)
        {
            SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Top_Center_Bar);
            Pool.Recycle(_UI.gameObject);
            _UI = null;
        }
    }

    /// <summary>
    /// The body must be an int array with at least two items, day type then activity type; it is
    /// ignored while no panel is open.
    /// </summary>
    void _UpdateSevenDayActivityPanel(object obj)
    {
        var items = obj as int[];
        if(_UI != null)
        {
            _UI.UpdateActivity(items[0], items[1]);
        }
    }

}
