/*
 * Rule panel that shows one localized help text. It closes through the mediator when its close
 * button is clicked, or its mask if present. Click handlers are added in _Init and removed the
 * same way in _Dispose.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class SuperLotteryHelpPanel : Panel
{
    private Layout_SuperLotteryHelpPanel _mLayout;
    /// <summary>
    /// Looks up the layout component on first access and caches it.
    /// </summary>
    private Layout_SuperLotteryHelpPanel _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_SuperLotteryHelpPanel>();
            return _mLayout;
        }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    public UITextList txtHelpContext
    {
        get { return _layout.txtHelpContext; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        }
    }

    private void _OnClickClose(GameObject go)
    {
        // The panel never recycles itself; the mediator does that and then restarts the main
        // panel's particles.
        PureMVC.Patterns.Facade.Instance.SendNotification(SuperLotteryNotes.HIDE_SUPER_LOTTERY_HELP_PANEL);
    }

    //规则积分说明
    public void UpdateSuperLotteryHelpPanel()
    {
        // Cleared first so that a reused pooled instance does not show the text twice.
        txtHelpContext.Clear();
        txtHelpContext.Add(OTManager.Get("super_lottery_help"));
    }
}
