/*
 * Turns UI notes into pooled UI objects. SHOW_OFFLINE opens an alert with the offline text and
 * calls SocketManager's Reconnect when that alert closes. SHOW_PSD_SEND opens the PsdSend panel.
 * SHOW_ALERT shows the notification body as alert text.
 */
using System.Collections.Generic;
using Basic.Managers;
using Basic;
using PureMVC.Interfaces;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC;

public class UIMediator : Mediator
{
	public static string NAME = "UIMediator";

	public UIMediator() : base(NAME) 
	{
		
	}

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        
        list.Add(UINotes.SHOW_OFFLINE);
        list.Add(UINotes.SHOW_PSD_SEND);
        list.Add(UINotes.SHOW_ALERT);

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch(notification.Name)
        {
            case UINotes.SHOW_OFFLINE:
                GameObject con = Pool.GetUI("GUI_Alert");
				con.GetComponent<Alert>().content = OTManager.Get("net_offline");
                con.GetComponent<Alert>().RegisterOnClose(()=>{
                    SocketManager.instance.Reconnect();
                });
                break;
            case UINotes.SHOW_PSD_SEND:
                Pool.GetUI("GUI_PsdSend");
                break;
            case UINotes.SHOW_ALERT:
                con = Pool.GetUI("GUI_Alert");
				// The as cast gives null content when the body is not a string.
				con.GetComponent<Alert>().content =  notification.Body as string;
                break;

        }
    }

}
