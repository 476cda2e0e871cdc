/*
 * Handles SHARE_REWARD: a non-null body must be a Get_msgDown, which is passed to
 * ChatProxy.ShareReward to request that fight's data.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;

public class ChatCmd : SimpleCommand
{
    public ChatCmd() : base()
    {

    }

    public override void Execute(INotification notification)
    {
        var m = (this.Facade.RetrieveProxy(ChatProxy.NAME)) as ChatProxy;
        if (notification.Body != null)
        {
            m.ShareReward((NetProtocol.Get_msgDown)notification.Body);
        }
    }
}
