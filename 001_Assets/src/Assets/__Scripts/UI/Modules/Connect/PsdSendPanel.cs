/*
 * Panel whose OK button returns the panel's GameObject to the pool; the click listener is added in
 * _Init and removed in _Dispose.
 */
using UnityEngine;
using Basic.Managers;

public class PsdSendPanel : Panel
{
    public UIButton btnOK;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK.gameObject).onClick += _OnClickBtnOK;
    }
    void _OnClickBtnOK(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK.gameObject).onClick -= _OnClickBtnOK;
    }
}
