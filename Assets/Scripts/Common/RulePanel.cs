using UnityEngine;

// The general rule/help window (GUI_RulePanel): a title and a text; the close button or the mask closes it.
// It has no layout component: it finds its children by name (btnClose, txtRuleTitle, txtHelpContext).
public class RulePanel : Panel
{
    private UIButton _btnClose;
    private UILabel _txtRuleTitle;
    private UILabel _txtHelpContext;

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose", true);
        _txtRuleTitle = UIUtil.GetChildByName<UILabel>(gameObject, "txtRuleTitle", true);
        _txtHelpContext = UIUtil.GetChildByName<UILabel>(gameObject, "txtHelpContext", true);
    }

    protected override void _Init()
    {
        if (_btnClose != null) Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        if (_btnClose != null) Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
    }

    public void UpdateContent(string title, string text)
    {
        if (_txtRuleTitle != null) _txtRuleTitle.text = title;
        if (_txtHelpContext != null) _txtHelpContext.text = text;
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        ToClosePanel();
    }
}
