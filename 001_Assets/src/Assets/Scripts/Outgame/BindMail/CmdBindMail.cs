/*
 * Takes an email string from the notification body and passes it to SetupProxy.BindMail for
 * binding.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class CmdBindMail : SimpleCommand
{

    public override void Execute(INotification notification)
    {
		SetupProxy setupProxy = Facade.RetrieveProxy(SetupProxy.NAME) as SetupProxy;
		string email = notification.Body as string;
		setupProxy.BindMail(email);
    }

}
