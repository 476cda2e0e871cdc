/// <summary>
/// Notification names shared by HornMediator, HornProxy and their senders.
/// </summary>
public class HornNotes
{
	//系统公告
	public const string SYSTEM_NOTICE = "SYSTEM_NOTICE";
	//显示系统公告
	public const string SHOW_HORN_PANEL = "SHOW_HORN_PANEL";
	
	public const string UPDATE_NOTICE = "UPDATE_NOTICE";
}
