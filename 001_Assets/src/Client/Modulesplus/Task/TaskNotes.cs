/// <summary>
/// Holds the notification names the task module sends and listens for as string constants; each
/// value equals its own name, matching the literal strings that other code passes to
/// SendNotification and RegisterCommand.
/// </summary>
public class TaskNotes
{
    public const string SHOW_TASK_PANEL = "SHOW_TASK_PANEL";
    public const string HIDE_TASK_PANEL = "HIDE_TASK_PANEL";
    public const string SHOW_ACTION_PANEL = "SHOW_ACTION_PANEL";
    public const string HIDE_ACTION_PANEL = "HIDE_ACTION_PANEL";
    public const string UPDATE_TASK = "UPDATE_TASK";
    public const string GET_TASK = "GET_TASK";
    public const string GET_ALL_TASK = "GET_ALL_TASK";
    public const string GET_SUM = "GET_SUM";
    public const string TASK_GOTO = "TASK_GOTO"; // 任务页面统一跳转
    public const string TASK_GOTO_PVE = "TASK_GOTO_PVE";
    public const string TASK_HIDE_TARGET_PANEL = "TASK_HIDE_TARGET_PANEL";
}
