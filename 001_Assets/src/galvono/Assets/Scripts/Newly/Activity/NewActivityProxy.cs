/*
 * Sends activity requests to the server through ProtocolManager; replies are not handled in this
 * class.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;

            
public class NewActivityProxy : Proxy
{
    public static new string NAME = "NewActivityProxy";

    public NewActivityProxy(): base(NAME) {}

    /// <summary>
    /// Plain stored value; setting or reading it has no side effects.
    /// </summary>
    int _currentActivityId;
    public int currentActivityId
    {
        set
        {
            _currentActivityId = value;
        }
        get
        {
            return _currentActivityId;
        }
    }


    public void RequestNewActivityList()
    {
        // Sends request id 35001 with no body.
        ProtocolManager.instance.SendMessage(35001, null);
    }

    public void RequestClaimRewards(int id, int progress)
    {
        // Both values are sent to the server unchanged under request id 35003.
        ProtocolManager.instance.SendMessage(35003, new ClaimActivityRewardsUp(){id = id, progress = progress});
    }

}
