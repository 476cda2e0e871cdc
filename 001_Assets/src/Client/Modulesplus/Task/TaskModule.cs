/*
 * Sets up the task module on the shared facade. _Start registers TaskProxy before TaskMediator and
 * the three commands that look the proxy up, and _Dispose removes each of them by the same name.
 */
using Basic.Managers.Helper;

public class TaskModule : BaseModule
{
    public TaskModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new TaskProxy());
        facade.RegisterMediator(new TaskMediator());
        facade.RegisterCommand("GET_TASK", typeof(TaskCmd));
        facade.RegisterCommand("TASK_GOTO", typeof(GotoCmd));
        facade.RegisterCommand("TASK_HIDE_TARGET_PANEL", typeof(ExitPanel));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(TaskProxy.NAME);
        facade.RemoveMediator(TaskMediator.NAME);
        facade.RemoveCommand("GET_TASK");
        facade.RemoveCommand("TASK_GOTO");
        facade.RemoveCommand("TASK_HIDE_TARGET_PANEL");
    }
}
