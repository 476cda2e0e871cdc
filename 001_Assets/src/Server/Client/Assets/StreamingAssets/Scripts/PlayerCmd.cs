/*
 * Handles the icon and name change notes alike by passing the note body, as a
 * Motify_Player_Info_Up, to PlayerProxy.MotifyPlayerInfo. Any other note is ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PlayerCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        PlayerProxy playerProxy = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
        switch (notification.Name)
        {
            case PlayerNote.MOTIFY_PLAYERICON:
            case PlayerNote.MOTIFY_PLAYERNAME:
                playerProxy.MotifyPlayerInfo(notification.Body as NetProtocol.Motify_Player_Info_Up);
                break;
            default:
                break;
        }
    }
}
