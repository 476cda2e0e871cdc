/*
 * A popup that shows either the flash-card rules or the lost-QTE rules, chosen by isFlashCard.
 * Opening it sends notifications to hide the QTE and flash-card effects and binds close to the
 * button and, if present, the mask. Disposing unbinds both and sends UPDATE_LOST_QTE_PANEL.
 * isFlashCard must be set before UpdateHelpPanel is called, because that call picks the title and
 * text keys from it.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;

public class QTERulePanel : Panel
{
    private Layout_QTERulePanel _mLayout;
    private Layout_QTERulePanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_QTERulePanel>();
            return _mLayout;
        }
    }

    public UIButton btnClose { get { return _layout.btnClose; } }
    public UILabel txtHelpContext { get { return _layout.txtHelpContext; } }
    public UILabel txtRuleTitle { get { return _layout.txtRuleTitle; } }

    private bool _isFlashCard = false;
    /// <summary>
    /// Write-only flag. It also decides whether closing sends SHOW_FLASH_CARD_FX.
    /// </summary>
    public bool isFlashCard { set { _isFlashCard = value; } }

    protected override void _Init()
    {
        Facade.Instance.SendNotification(LostQteNotes.HIDE_QTE_FX);
        Facade.Instance.SendNotification(LostQteNotes.HIDE_FLASH_CARD_FX);
        Pool.GetComponent<UIEventListener>(btnClose).onClick += this._OnClickClose;
        if (Mask != null)
            Pool.GetComponent<UIEventListener>(Mask).onClick += this._OnClickClose;
    }

    protected override void _Dispose()
    {
        Facade.Instance.SendNotification(LostQteNotes.UPDATE_LOST_QTE_PANEL);
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= this._OnClickClose;
        if (Mask != null)
            Pool.GetComponent<UIEventListener>(Mask).onClick -= this._OnClickClose;
    }

    #region 事件处理

    private void _OnClickClose(GameObject go)
    {
        // The flash-card effects are re-shown only when a HollySkillPanel is currently open.
        if (_isFlashCard && (UIUtil.GetPanel<HollySkillPanel>() != null)) Facade.Instance.SendNotification(LostQteNotes.SHOW_FLASH_CARD_FX);
        ToClosePanel();
    }

    #endregion

    public void UpdateHelpPanel()
    {
        if (_isFlashCard)
        {
            txtRuleTitle.text = OTManager.Get("FlashCardRule");
            txtHelpContext.text = OTManager.Get("FlashCardRuleContext");
        }
        else
        {
            txtRuleTitle.text = OTManager.Get("LostQTERule");
            txtHelpContext.text = OTManager.Get("LostQTERuleContext");
        }
    }
}
