/*
 * Shows a fixed reward-rule text and closes itself on request. _Init clears the text list and
 * fills it with one localized string, then hooks both the background mask and the close button to
 * the same handler; _Dispose removes those same hooks. The handler plays the close sound and sends
 * a hide notification, leaving the panel's removal to whoever handles that notification.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;

public class ExpeditionRewardRulePanel : Panel
{
    
    private Layout_ExpeditionRewardRulePanel _mLayout;

    private Layout_ExpeditionRewardRulePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionRewardRulePanel>();
            }
            return _mLayout;
        }
    }

    public UITextList txtRule
    {
        get
        {
            return _layout.txtRule;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }


    protected override void _Init()
    {
        // Clearing first makes the list hold only the one rule entry, even if _Init runs again on
        // a reused panel.
        txtRule.Clear();
        txtRule.Add(OTManager.Get("Expedition_expedition_reward_rule"));
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnMaskClick;
    }

    /// <summary>
    /// Shared by the mask and the close button, so both close the panel the same way with the same
    /// sound.
    /// </summary>
    private void _OnMaskClick(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("HIDE_EXPEDTION_REWARD_RELE_PANEL");
    }
}
