/*
 * Shows the enchanting rule text and closes through the notification system.
 * UpdateEnchantingRulePanel fills the text list. _Init attaches click handlers to the close button
 * and, if present, the mask, and _Dispose detaches them. Both clicks end in a hide notification
 * that is handled elsewhere.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class EnchantingRulePanel : Panel
{
    Layout_EnchantingRulePanel _mLayout;

    Layout_EnchantingRulePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_EnchantingRulePanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }

    public UITextList txtRule
    {
        get
        {
            return _layout.txtRule;
        }
    }

    public void UpdateEnchantingRulePanel()
    {
        // Clearing first stops repeated calls from stacking copies of the rule text.
        txtRule.Clear();
        txtRule.Add(OTManager.Get("enchanting_rule"));
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        }
    }

    /// <summary>
    /// This must remove exactly the handlers _Init added, with the same Mask null check.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        }
    }

    void _OnClickMask(GameObject go)
    {
        _OnClickClose(this.gameObject);
    }

    void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(EnchantingNote.HIDE_ENCHANTING_RULE_PANEL);
    }
}
