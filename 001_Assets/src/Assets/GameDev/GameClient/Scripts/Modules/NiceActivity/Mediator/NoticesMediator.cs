/*
 * Routes the notices notifications to one pooled notices panel. The two show notes take the panel
 * from the UI pool only when none is held, and the hide note returns it to the pool and clears the
 * reference. The refresh and move notes act only while a panel is held. The single _panel field is
 * the shared state, so a second show does nothing until a hide has run.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

class NoticesMediator : Mediator {
    public static string NAME = "InnerNoticesMediator";
    private int type;

    public NoticesMediator() : base(NAME) {

    }

    /// <summary>
    /// Null whenever no panel is shown. It is set by both show cases and cleared by the hide case.
    /// </summary>
    private NoticesPanel _panel;

    public override void OnRegister() {
        base.OnRegister();
    }

    public override void OnRemove() {
        base.OnRemove();
    }

    /// <summary>
    /// Only the names returned here reach HandleNotification, so a case added to the switch must
    /// also be listed here.
    /// </summary>
    public override IList<string> ListNotificationInterests() {
        List<string> noteList = new List<string>();
        noteList.Add(NoticesNotes.HIDE_NOTICES_PANEL);
        noteList.Add(NoticesNotes.SHOW_NOTICES_PANEL);
        noteList.Add(NoticesNotes.UPDATE_NOTICES);
        noteList.Add(NoticesNotes.PRE_NOTICES);
        noteList.Add(NoticesNotes.SHOW_NOTICES_PANEL_FORCE);
        return noteList;
    }
    public override void HandleNotification(INotification notification) {
        switch (notification.Name) {
            case NoticesNotes.PRE_NOTICES:
                if (_panel != null)_panel.updateNotices();
                break;
            case NoticesNotes.SHOW_NOTICES_PANEL:
                if(_panel == null){
                    var panel = Pool.GetUI("GUI_Notices");
                    _panel = panel.GetComponent<NoticesPanel>();
                    _panel.updateNotices();
                }
                break;
            // Body must be a boxed int index. It is applied only when the panel was just created,
            // so a forced show while the panel is open does not move it.
            case NoticesNotes.SHOW_NOTICES_PANEL_FORCE:
                if(_panel == null){
                    var panel = Pool.GetUI("GUI_Notices");
                    _panel = panel.GetComponent<NoticesPanel>();
                    _panel.updateNotices();
                    _panel.MoveTo((int)notification.Body);
                }
                break;
            case NoticesNotes.HIDE_NOTICES_PANEL:
                if (_panel != null){
                    Pool.Recycle(_panel.gameObject);
                    _panel = null;
                }
                break;
            case NoticesNotes.UPDATE_NOTICES:
                if (_panel != null) {
                    // The cast throws if Body is not a boxed int. MoveTo ignores indexes outside
                    // the panel's items.
                    int index = (int)notification.Body;
                    _panel.MoveTo(index);
                }
                break;
            default:
                break;
        }
    }
}
