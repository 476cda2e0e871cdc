/*
 * Routes enchanting notifications to three pooled UI panels: the main enchanting panel, the hero
 * selection panel and the rule panel. Each show note fetches its panel from the pool only if none
 * is held, and each hide note recycles it and clears the reference, so at most one instance of
 * each exists. Opening the main panel first hides every active fixed-depth panel and remembers
 * them, and closing it restores that set. Update notes carry an object array of an EnchantState
 * and an int, which is passed on to the main panel.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class EnchantingMediator : Mediator
{
    public static string NAME = "EnchantingMediator";
    private EnchantingPanel _enchantingPanel;
    private SelectHeroPanel _selectHeroPanel;
    private EnchantingRulePanel _enchantingRulePanel;
    /// <summary>
    /// Panels that were active when the main panel opened; _HideEnterPanels fills it and
    /// _ShowEnterPanels empties it.
    /// </summary>
    private List<Panel> _enterShownPanels;

    public EnchantingMediator()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();

        list.Add(EnchantingNote.SHOW_ENCHANTING_PANEL);
        list.Add(EnchantingNote.HIDE_ENCHANTING_PANEL);
        list.Add(EnchantingNote.UPDATE_ENCHANTING_PANEL);
        list.Add(EnchantingNote.SHOW_ENCHATING_SELECT_HERO_PANEL);
        list.Add(EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL);
        list.Add(EnchantingNote.SHOW_ENCHANTING_RULE_PANEL);
        list.Add(EnchantingNote.HIDE_ENCHANTING_RULE_PANEL);

        return list;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case EnchantingNote.SHOW_ENCHANTING_PANEL:
                if (_enchantingPanel == null)
                {
                    _HideEnterPanels();
                    _enchantingPanel = Pool.GetUI("GUI_EnchantingPanel").GetComponent<EnchantingPanel>();
                    _enchantingPanel.UpdateEnchantingPanel(EnchantingPanel.EnchantState.Not_Select_Hero, 0);
                }
                break;
            case EnchantingNote.HIDE_ENCHANTING_PANEL:
                if (_enchantingPanel != null)
                {
                    Pool.Recycle(_enchantingPanel.gameObject);
                    _enchantingPanel = null;
                    _ShowEnterPanels();
                }
                // Sent on every hide note, even when no main panel was open.
                this.SendNotification(TaskNote.HIDE_TARGET_PANEL, GotoCmd.Type.Enchanting);
                break;
            case EnchantingNote.UPDATE_ENCHANTING_PANEL:
                if (_enchantingPanel != null && notification.Body != null)
                {
                    // The body must be an object array whose first element is an EnchantState and
                    // whose second is a boxed int; any other shape throws when cast.
                    object[] param = notification.Body as object[];
                    _enchantingPanel.UpdateEnchantingPanel((EnchantingPanel.EnchantState)param[0], (int)param[1]);
                }
                break;

            case EnchantingNote.SHOW_ENCHATING_SELECT_HERO_PANEL:
                if (_selectHeroPanel == null)
                {
                    _selectHeroPanel = Pool.GetUI("GUI_SelectHeroPanel").GetComponent<SelectHeroPanel>();
                    _selectHeroPanel.UpdateSelectHeroPanel();
                }
                break;
            case EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL:
                if (_selectHeroPanel != null)
                {
                    Pool.Recycle(_selectHeroPanel.gameObject);
                    _selectHeroPanel = null;
                }
                break;
            case EnchantingNote.SHOW_ENCHANTING_RULE_PANEL:
                if (_enchantingRulePanel == null)
                {
                    _enchantingRulePanel = Pool.GetUI("GUI_EnchantingRulePanel").GetComponent<EnchantingRulePanel>();
                }

                // Runs on every show note, so a rule panel that is already open is refreshed
                // rather than fetched again.
                _enchantingRulePanel.UpdateEnchantingRulePanel();
                break;
            case EnchantingNote.HIDE_ENCHANTING_RULE_PANEL:
                if (_enchantingRulePanel != null)
                {
                    Pool.Recycle(_enchantingRulePanel.gameObject);
                    _enchantingRulePanel = null;
                }
                break;
        }
    }

    private void _HideEnterPanels()
    {
        _enterShownPanels = Panel.allPanelsWithFixDepth.FindAll(p => p.gameObject.activeSelf);
        // justHide is set on each panel before it is deactivated, and on restore it is cleared
        // only after reactivation, so the flag is in place during both activation changes.
        _enterShownPanels.ForEach(p => p.justHide = true);
        _enterShownPanels.ForEach(p => p.gameObject.SetActive(false));
    }

    private void _ShowEnterPanels()
    {
        _enterShownPanels.ForEach(p =>
        {
            if (p != null)
            {
                p.gameObject.SetActive(true);
            }
        });

        _enterShownPanels.ForEach(p =>
        {
            if (p != null)
            {
                p.justHide = false;
            }
        });

        _enterShownPanels = null;
    }
}
