/*
 * Routes a click on an announcement icon to its follow-up action. The body is cast to an
 * announcement entry. For the six in-game types, the entry is forwarded unchanged as
 * SHOW_DESCVIEW_PANEL so the mediator can open the description view. The link type opens the
 * entry's effect string in the system browser instead.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;



public class AnnouncementCmd : SimpleCommand {

    public static string NAME = "AnnouncementCmd";

    override public void Execute(INotification notification) {
        // A null body ends the command with no effect; AnnouncementIcon sends its stored entry as
        // the body of ACTION_CLICK.
        if (notification.Body != null){
            AnnouncementTplItem entity = notification.Body as AnnouncementTplItem;
            switch(entity.type){
                case AnnouncementType.FREEHERO://1.途径免费英雄
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);

                    break;
                case AnnouncementType.FIREBATTLE://2.途径
                    
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.MONEYSHOP://3.进入钻石商店

                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.FREELOTTERY://4.进行免费招募
                   
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    
                    break;
                case AnnouncementType.ONLINEARENA://5.进入高端玩法
                   
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.GUILD://6.进入军团
                    
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.URL://7.进行关注微博
                    // For this type the effect field is the address that gets opened, and no panel
                    // is shown.
                    Application.OpenURL(entity.effect);

                    break;
                // Detail entries and unknown types fall through with no action.
                case AnnouncementType.DETAIL://8.软文
                   
                   break;
                default:
                   
                   break;
            }
           
        }
    }
}
