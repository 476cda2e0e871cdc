/*
 * Routes LostQte notifications to the skill panel and the views built from it, creating each view
 * on demand. The skill panel from the "GUI_Hollyskill" pool entry is the root, and the flash-card
 * and lost-QTE panels are found as layout children of it. Because of that, SHOW_HOLLY_SKILL_PANEL
 * must be handled before any note that builds those child panels. The flash-card, rule and detail
 * panels are cached in fields after their first lookup, and the update and effect notes act only
 * when the matching cache is set. The rule and detail panels read the note body only when they are
 * first built.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;
class LostQteMediator : Mediator
{
    /// <summary>
    /// The module registers and removes this mediator under this key; `new` hides the base class
    /// field of the same name.
    /// </summary>
    public new static string NAME = "LostQteMediator";
    public LostQteMediator()
        : base(NAME)
    {
    }

    /// <summary>
    /// Root skill panel; each of the child-panel lookups below searches under its game object, so
    /// it must be set first.
    /// </summary>
    private HollySkillPanel _panel;
    private LostQtePanel _lostQtePanel;
    private FlashCardPanel _flashCardPanel;
    private QTERulePanel _QTERulePanel;
    private FlashCardDetailPanel _flashCardDetailPanel;

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// PureMVC delivers only the notes listed here to HandleNotification, so a note added to the
    /// switch must also be added to this list.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        var interests = new List<string>();
        interests.Add(LostQteNotes.SHOW_LOST_QTE_PANEL);
        interests.Add(LostQteNotes.SHOW_HOLLY_SKILL_PANEL);
        interests.Add(LostQteNotes.HIDE_HOLLY_SKILL_PANEL);
        interests.Add(LostQteNotes.SHOW_FLASH_CARD_PANEL);
        interests.Add(LostQteNotes.INIT_FLASH_CARD_PANEL);
        interests.Add(LostQteNotes.UPDATE_FLASH_CARD_PANEL);
        interests.Add(LostQteNotes.SHOW_HELP_PANEL);
        interests.Add(LostQteNotes.SHOW_DETAIL_FLASH_CARD);
        interests.Add(LostQteNotes.UPDATE_LOST_QTE_PANEL);
        interests.Add(LostQteNotes.HIDE_QTE_FX);
        interests.Add(LostQteNotes.CHANGE_TIME_UPDATE_PANEL);
        interests.Add(LostQteNotes.HIDE_FLASH_CARD_FX);
        interests.Add(LostQteNotes.SHOW_FLASH_CARD_FX);
        interests.Add(LostQteNotes.SHOW_FX_AFTER_BUY_SUCCESS);
        return interests;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case LostQteNotes.SHOW_HOLLY_SKILL_PANEL:
                // Each show takes a panel from the pool and replaces the cached reference, even if
                // one is already held.
                GameObject goHollySkillPanel = Pool.GetUI("GUI_Hollyskill");
                _panel = goHollySkillPanel.GetComponent<HollySkillPanel>();
                break;
            case LostQteNotes.HIDE_HOLLY_SKILL_PANEL:
                if (_panel != null)
                {
                    Pool.Recycle(_panel.gameObject);
                }
                break;
            case LostQteNotes.SHOW_FLASH_CARD_PANEL:
                if (_flashCardPanel == null)
                {
                    // The FlashCardPanel component is taken from the Layout_FlashCardPanel child
                    // of the skill panel. It is looked up once and then reused by the SHOW, INIT
                    // and UPDATE cases.
                    _flashCardPanel = Pool.GetComponent<FlashCardPanel>(_panel.gameObject.GetComponentInChildren<Layout_FlashCardPanel>());
                }
                _flashCardPanel.ShowFlashCard();
                break;
            case LostQteNotes.INIT_FLASH_CARD_PANEL:
                if (_flashCardPanel == null)
                {
                    _flashCardPanel = Pool.GetComponent<FlashCardPanel>(_panel.gameObject.GetComponentInChildren<Layout_FlashCardPanel>());
                }
                // The body must be a boxed int card id; any other type makes the cast throw
                // InvalidCastException.
                _flashCardPanel.InitFlashCard((int)notification.Body);
                break;
            case LostQteNotes.UPDATE_FLASH_CARD_PANEL:
                if (_flashCardPanel == null)
                {
                    _flashCardPanel = Pool.GetComponent<FlashCardPanel>(_panel.gameObject.GetComponentInChildren<Layout_FlashCardPanel>());
                }
                _flashCardPanel.UpdateFlashCardPanel((int)notification.Body);
                break;
            case LostQteNotes.SHOW_LOST_QTE_PANEL:
                // Unlike the flash-card panel, the lost-QTE panel is looked up again on every show
                // before ReOpen is called.
                _lostQtePanel = Pool.GetComponent<LostQtePanel>(_panel.gameObject.GetComponentInChildren<Layout_LostQtePanel>());
                _lostQtePanel.ReOpen();
                break;
            case LostQteNotes.SHOW_HELP_PANEL:
                if (_QTERulePanel == null)
                {
                    _QTERulePanel = Pool.GetUI("GUI_QTERulePanel").GetComponent<QTERulePanel>();
                    // The body is a bool. It is applied only when the rule panel is first created;
                    // later notes skip this block and leave the flag as it was.
                    _QTERulePanel.isFlashCard = (bool)notification.Body;
                    _QTERulePanel.UpdateHelpPanel();
                }
                break;
            case LostQteNotes.SHOW_DETAIL_FLASH_CARD:
                if (_flashCardDetailPanel == null)
                {
                    // The detail panel is taken from the pool under the scene's 3D UI layer. The
                    // card id in the body is used only at creation; while a panel is cached, later
                    // notes do nothing.
                    _flashCardDetailPanel = Pool.GetComponent<FlashCardDetailPanel>(Pool.Get("GUI_FlashCardDetail", Scene.Instance.uiLayer3D));
                    _flashCardDetailPanel.UpdateDetailFlashCard((int)notification.Body);
                }
                break;
            case LostQteNotes.UPDATE_LOST_QTE_PANEL:
                if (_lostQtePanel != null)
                {
                    _lostQtePanel.UpdateQTEPanel();
                }

                break;
            case LostQteNotes.HIDE_QTE_FX:
                if (_lostQtePanel != null)
                {
                    _lostQtePanel.HideQTEFX();
                }

                break;
            case LostQteNotes.CHANGE_TIME_UPDATE_PANEL:
                if (_panel != null)
                {
                }
                break;
            case LostQteNotes.HIDE_FLASH_CARD_FX:
                if (_flashCardPanel != null)
                {
                    _flashCardPanel.HideAllCardFX();
                }

                break;
            case LostQteNotes.SHOW_FLASH_CARD_FX:
                if (_flashCardPanel != null)
                {
                    // This calls the parameterless UpdateFlashCardPanel overload, unlike
                    // UPDATE_FLASH_CARD_PANEL, which passes a card id.
                    _flashCardPanel.UpdateFlashCardPanel();
                }

                break;
            case LostQteNotes.SHOW_FX_AFTER_BUY_SUCCESS:
                if (_flashCardPanel != null)
                {
                    // The body is the card id from the proxy's successful receive/buy reply.
                    _flashCardPanel.ShowFxAfterBuyCard((int)notification.Body);
                }
                break;
        }
    }

}
