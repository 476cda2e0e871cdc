/*
 * PureMVC command that turns expedition notification names into ExpeditionProxy calls. It looks up
 * the proxy by name on every run, so the proxy must already be registered. Unmatched names are
 * ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using Basic;
using Basic.Cmds;
using Basic.Managers;
using Basic.Logic;
using Basic.Net.Protocol;
using Config;

using NetProtocol;
using UnityEngine;

public class ExpeditionCmd : SimpleCommand {
    public static new string NAME = "ExpeditionCmd";

    public override void Execute(INotification notification)
    {
        ExpeditionProxy mExpeditionProxy = (Facade.RetrieveProxy(ExpeditionProxy.NAME)) as ExpeditionProxy;     
        switch (notification.Name)
        {
            case "SAVE_EXPEDITIONPANEL_POS":
                // The body must be a boxed Vector3; any other type makes the unboxing cast throw.
                mExpeditionProxy.SaveExpedionPanelPos((Vector3)notification.Body);      
                break;
            case "GET_EXPEDITION_DATA":
                mExpeditionProxy.GetExpeditionData();
                break;
            case "GET_EXPEDITION_HERODATA":
                // The notification body is ignored; the proxy's currentSelectLevel is narrowed to
                // short and used instead.
                mExpeditionProxy.CheckExpeditionHeroData((short)mExpeditionProxy.currentSelectLevel);                          
                break;
            case "GET_EXPEDITION_RESULT":
               
                break;
            case "GET_EXPEDITION_REWARD":
                mExpeditionProxy.GetExpeditionReward();
                break;
            case "RESET_EXPEDITION_DATA":
                // Resets using the difficulty from the last expedition data the proxy received.
                mExpeditionProxy.SendResetExpedition(mExpeditionProxy.getExpeditionDataDown.difficulty);             
                break; 
            case "EXPEDITIONFIGHT":              
                break;
            default:
                break;
        }
    }
}
