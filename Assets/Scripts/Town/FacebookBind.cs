using PureMVC.Patterns;
using UnityEngine;

// GUI_BindFacebook: the town's notice asking to bind the account to Facebook; closing it hides it again.
public class FacebookBind : Panel
{
    public UIButton btnClose;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_FACEBOOK_BIND);
    }
}
