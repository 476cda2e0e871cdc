/*
 * Reads the MutualDotaData from the first element of an object[] notification body and checks
 * whether the fight is PVP.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;

public class ExitChatCmd : SimpleCommand
{
    public ExitChatCmd()
        : base()
    {

    }

    public override void Execute(INotification notification)
    {
        var bodys = notification.Body as object[];
        var md = bodys[0] as MutualDotaData;

        if (md.type == DotaType.PVP)
        {
        }
    }
}
