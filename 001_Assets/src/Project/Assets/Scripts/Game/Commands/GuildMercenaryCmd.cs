/*
 * Turns mercenary notifications into network requests. Each recognised name sends one message
 * through ProtocolManager under its own numeric id, with the notification body cast to that
 * request's payload. Names not listed match no case and send nothing.
 */
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Managers;

public class GuildMercenaryCmd : PureMVC.Patterns.SimpleCommand
{
    public static string NAME = "GuildMercenaryCmd";
    public override void Execute(INotification notification)
    {
        GuildProxy proxy = (GuildProxy)Facade.RetrieveProxy(GuildProxy.NAME);
        switch (notification.Name)
        {
            case "GET_ALL_MERCENARIES":
                {
                    // This request carries no payload, so the notification body is not read.
                    ProtocolManager.instance.SendMessage(30201, null);
                    break;
                }
            case "GET_MERCENARY_DETAIL_INFO":
                {
                    ProtocolManager.instance.SendMessage(30202, (GuildMercenaryDetailInfoUp)notification.Body);
                    break;
                }
            case "DISPATCH_MERCENARY":
                {
                    // Dispatch and recall both expect a boxed int body; a body of any other boxed
                    // type makes the cast throw.
                    ProtocolManager.instance.SendMessage(30203, (int)notification.Body);
                    break;
                }
            case "RECALL_MERCENARY":
                {
                    ProtocolManager.instance.SendMessage(30204, (int)notification.Body);
                    break;
                }
        }
    }
}
