/*
 * Shows the super shop entry list as a masked, non-popup panel. _Init finds the child widgets,
 * hides the web close button, hooks the close button and loads the shop templates, and _Inited
 * then builds one entry per template.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SuperShopEntryPanel : Panel {
    UIButton _btnClose;

    UIButton _btnWebClose;

    AsynPhalanx _asynPhalanx;

    SuperShopTplItem[] _superShopTpl;

    #region implemented abstract members of Panel

    protected override void _PreStart() {
        isPopup = false;
        hasMask = true;
    }

    protected override void _Init() {
        // The null checks keep widgets found on an earlier init, so the lookups by name run only
        // the first time.
        if(null == _asynPhalanx) {
            _asynPhalanx = UIUtil.GetChildByName<AsynPhalanx>(gameObject, "Container", true);
        }
        if(null == _btnWebClose) {
            _btnWebClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnWebClose", true);
        }
        if(null == _btnClose) {
            _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose", true);
        }
        _btnWebClose.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
        _superShopTpl = Resourcer.Get<SuperShopTpl>("TPL", "SuperShopTpl").tpls;
    }

    protected override void _Inited() {
        UpdateSuperShopEntryPanel();
    }

    void _OnClickClose(GameObject go) {
        // Closing goes through the facade, so whatever handles this notification is what hides the
        // panel.
        Facade.Instance.SendNotification("HIDE_SUPER_SHOP_ENTRY_PANEL");
    }

    public void UpdateSuperShopEntryPanel() {
        _asynPhalanx.Build<SuperShopEntryItem, SuperShopTplItem>(1, _superShopTpl.Length, _superShopTpl);
    }

    #endregion

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;
    }
}
