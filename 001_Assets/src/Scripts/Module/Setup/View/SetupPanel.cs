/*
 * Main settings panel. Its bind-mail button hides this panel and then starts the mail binding
 * flow, in that order.
 */
using PureMVC.Patterns;
using UnityEngine;

public class SetupPanel:Panel
{
    public UIButton btnBindMail;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnBindMail).onClick += _OnClickBtnBindMail;
    }

    private void _OnClickBtnBindMail(GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.SETUP_HIDE);
        Facade.Instance.SendNotification(SetupNotes.SHOW_BIND_MAIL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnBindMail).onClick -= _OnClickBtnBindMail;
    }
}
