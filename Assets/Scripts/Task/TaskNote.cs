// task notification names under the spelling EnchantingMediator uses
public static class TaskNote
{
    public const string HIDE_TARGET_PANEL = TaskNotes.TASK_HIDE_TARGET_PANEL;
}
