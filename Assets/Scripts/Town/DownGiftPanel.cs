using PureMVC.Patterns;
using UnityEngine;

// GUI_Moregift: the "download the full game" gift notice of the town; closing it hides it again.
public class DownGiftPanel : Panel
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
        Facade.Instance.SendNotification(TownNotes.HIDE_DOWN_GIFT_PANEL);
    }
}
