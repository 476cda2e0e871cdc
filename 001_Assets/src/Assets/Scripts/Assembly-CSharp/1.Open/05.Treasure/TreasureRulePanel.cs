/*
 * Masked panel that fills its rule label with the localized "mine_rule" text once, during init.
 * The close button and the mask both send the hide notification.
 */
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class TreasureRulePanel : Panel
{
    #region 界面对象
    private UIButton _btnClose;
    private UILabel _txtRule;
    #endregion

    public TreasureRulePanel()
    {
    }

    protected override void _PreStart()
    {
        // Only the mask is requested here; unlike the other treasure panels, isPopup is not set.
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
        // The text is set once at init and is not refreshed while the panel stays open.
        _UpdateRule();
    }

    private void _InitReference()
    {
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        UILabel[] uiLabels = GetComponentsInChildren<UILabel>(true);
        _txtRule = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtRule");
        
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick = _OnClickBtnClose;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TREASURERULEPANEL");
    }

    private void _UpdateRule()
    {
        _txtRule.text = OTManager.Get("mine_rule");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickBtnClose;
    }
}
