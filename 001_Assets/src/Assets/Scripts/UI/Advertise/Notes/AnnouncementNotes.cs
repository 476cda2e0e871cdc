/// <summary>
/// String keys shared by the announcement command, mediator, icon and panel; each value equals its
/// field name.
/// </summary>
public class AnnouncementNotes {

	public const string ACTION_CLICK = "ACTION_CLICK";
    public const string CREATE_DESC = "CREATE_DESC";

    public const string SHOW_ANNOUNCEMENT_PANEL = "SHOW_ANNOUNCEMENT_PANEL";//公告面板
    public const string HIDE_ANNOUNCEMENT_PANEL = "HIDE_ANNOUNCEMENT_PANEL";
    public const string SHOW_DESCVIEW_PANEL = "SHOW_DESCVIEW_PANEL";//点击后相对应的面板
   
}
