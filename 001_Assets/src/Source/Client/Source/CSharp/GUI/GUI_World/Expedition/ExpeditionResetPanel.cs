/*
 * Lets the player pick a difficulty when resetting the expedition: Normal sends a reset with 1,
 * Hard with 2, and close sends nothing. Every button then returns this panel to the pool. _Init
 * first finds the three buttons by child name, then adds their click hooks; _Dispose removes those
 * hooks.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;

public class ExpeditionResetPanel : Panel
{
    
    private UIButton _btnClose;
    
    private UIButton _btnNormal;
    
    private UIButton _btnHard;

    public ExpeditionProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
        }
    }

    protected override void _PreStart()
    {
        // Set before _Init so the panel is shown with a background mask.
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    private void _InitReference()
    {
        _btnClose = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnClose");
        _btnNormal = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnNormal");
        _btnHard = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnHard");
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnNormal).onClick += _OnClickBtnNormal;
        Pool.GetComponent<UIEventListener>(_btnHard).onClick += _OnClickBtnHard;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        // Recycled straight to the pool, not closed through a notification.
        Pool.Recycle(base.gameObject);
    }

    private void _OnClickBtnNormal(GameObject go)
    {
        // The request is sent before the panel is recycled.
        proxy.SendResetExpedition(1);
        Pool.Recycle(base.gameObject);
    }

    private void _OnClickBtnHard(GameObject go)
    {
        proxy.SendResetExpedition(2);
        Pool.Recycle(base.gameObject);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnNormal).onClick -= _OnClickBtnNormal;
        Pool.GetComponent<UIEventListener>(_btnHard).onClick -= _OnClickBtnHard;
    }
}
