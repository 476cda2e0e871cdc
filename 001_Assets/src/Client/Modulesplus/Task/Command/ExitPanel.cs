/*
 * Only when isStart is 1 or 2 and the int body equals the stored startType, it reopens the task
 * panel with isStart as its type and then resets isStart to 0.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ExitPanel : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        TaskProxy proxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        if (proxy.isStart == 1 || proxy.isStart == 2)
        {
            if ((int)notification.Body == (int)proxy.startType)
            {
                SendNotification("SHOW_TASK_PANEL", proxy.isStart);
                proxy.SetIsStart();
            }
        }
    }
}
