/*
 * Turns sign-in notifications into server requests: each run looks up the registered SignInProxy
 * and calls the request method that matches the notification name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SignInCmd : SimpleCommand
{
    public static string Name = "SignInCmd";
    #region implemented abstract members of Command

    public override void Execute(INotification notification)
    {
        SignInProxy proxy = null;

        proxy = Facade.RetrieveProxy(SignInProxy.NAME) as SignInProxy;

        switch (notification.Name)
        {
            case SignInNote.GET_SIGNIN_DATA:
                proxy.GetDailySignTpl();
                break;
            case SignInNote.GET_SIGNIN_REWARD:
                proxy.GetDailySignReward();
                break;
            case SignInNote.UPDATE_SIGNIN_DATA:
                proxy.UpdateDailySignData();
                break;
            // Names without a case are ignored, so registering another name for this command does
            // nothing until a case is added here.
            default:
                break;

        }
    }

    #endregion
}
