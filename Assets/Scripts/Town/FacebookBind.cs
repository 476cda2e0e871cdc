using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

// GUI_BindFacebook: the town's notice asking to bind the account to Facebook (TownUIBase opens it while fb_BINDED is 0).
// Its bind button binds as the bind-account panel does: the Facebook SDK's bind view, then the bind server's answer;
// closing it hides it again.
public class FacebookBind : Panel
{
    public UIButton btnBind;
    public UIButton btnClose;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnBind).onClick += _OnClickBind;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnBind).onClick -= _OnClickBind;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
    }

    private void _OnClickBind(GameObject go)
    {
        Audio.PlayClickOk();
        SDKHelper.instance.RegisterBindSuccess(FaceBookHelper.instance.BindSuccess);
        SDKHelper.instance.RegistOnBindSuccess(() => _OnBindResult(FaceBookHelper.instance.GetFacebookBinding("bind_account")));
        SDKHelper.instance.ShowBindFBView();
    }

    // the bind server's answer: "6600000" bound, another code why not (BindAccountPanel._CheckResultFacebook)
    private void _OnBindResult(string result)
    {
        if (string.IsNullOrEmpty(result)) return;
        Hint.Show(OTManager.Get(result, "facebook"));
        if (result != "6600000") return;
        AccountManager.instance.fbBinded = 1;
        AccountManager.instance.fbBindedUserId = SDKHelper.instance.GetUserInfo().id;
        ProtocolManager.Send(13108, new SendBindMsgUp() { bindMsg = 1, BindPlatform = GameConfig.FACEBOOKID, BindUserId = FB.UserId });
        Facade.Instance.SendNotification(TownNotes.HIDE_FACEBOOK_BIND);
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_FACEBOOK_BIND);
    }
}
