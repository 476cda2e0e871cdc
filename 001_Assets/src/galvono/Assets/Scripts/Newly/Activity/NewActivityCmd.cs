/*
 * Turns the two activity request notifications into server requests through NewActivityProxy,
 * which must already be registered.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;

public class NewActivityCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        NewActivityProxy _newActivityProxy = Facade.RetrieveProxy(NewActivityProxy.NAME) as NewActivityProxy;

        switch(notification.Name)
        {
        case NewActivityNotes.GET_NEW_ACTIVITY_LIST:
            _newActivityProxy.RequestNewActivityList();
            break;

        case NewActivityNotes.CLAIM_REWARDS:
            // The body must be an int array with at least two values: the activity id first, then
            // the progress.
            int[] data = notification.Body as int[];
            _newActivityProxy.RequestClaimRewards(data[0], data[1]);
            break;
        
        default:
            break;
        }
    }
}
