/*
 * When isStart is 1 and the notification body's int equals the proxy's stored startType, reopens
 * the seven-day activity panel and clears isStart, so this happens once.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using Basic.Managers;

public class SevenExitPanel : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        var proxy = Facade.RetrieveProxy(SevenDayActivityProxy.NAME) as SevenDayActivityProxy;
        if(proxy.isStart == 1 && (int)notification.Body == (int)proxy.startType)
        {
            SendNotification("SHOW_SEVENDAY_ACTIVITY_PANEL");
            proxy.SetIsStart();
        }
    }

}
