/*
 * Routes expedition notifications to the module's UI panels and keeps at most one live instance of
 * each panel in its own field. A SHOW note takes the panel's prefab from Pool only while that
 * field is null. Four of the panel types are then told to refresh from data that ExpeditionProxy
 * cached before sending the note. A HIDE note calls ToClosePanel and clears the field, so the next
 * SHOW builds a fresh panel. UPDATE and RESET notes reach the main panel only while it is open.
 * Leaving an Expedition-type battle reopens the main panel through a note this mediator handles
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using System;

public class ExpeditionMediator : Mediator
{
    /// <summary>
    /// Each field is null while its panel is closed, and HandleNotification uses that null check as
    /// the open or closed flag for its SHOW, HIDE, UPDATE and RESET cases.
    /// </summary>
    private ExpeditionPanel _expeditionPanel;
    private ExpeditionRewardRulePanel _expeditionRewardRulePanel;
    private ExpeditionRewardPanel _expeditionRewardPanel;
    private ExpeditionOtherHeroTeamPanel _expeditionOtherHeroTeamPanel;
    private ExpeditionGetRewardPanel _expeditionGetRewardPanel;
    private ExpeditionWipeRewardPanel _expeditionWipeGetRewardPanel;

	public ExpeditionMediator() : base(NAME) { }

	/// <summary>
	/// Passed to the base constructor; ExpeditionModule registers and removes this mediator by this
	/// name.
	/// </summary>
	public static new String NAME = "ExpeditionMediator";

    // =============================================================================

    public ExpeditionProxy proxy
    {
        get
        {
            // Looked up from the facade on every access rather than stored, so it returns whatever
            // proxy is registered under ExpeditionProxy.NAME at that moment.
            return Facade.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
        }
    }

    // =============================================================================

    public override void OnRegister()
    {
        base.OnRegister();
    }

    // =============================================================================

    public override void OnRemove()
    {
        // Drops the references without calling ToClosePanel on any of them.
        _expeditionPanel = null;
        _expeditionRewardRulePanel = null;
        _expeditionRewardPanel = null;
        _expeditionOtherHeroTeamPanel = null;
    }

    // =============================================================================

    public override IList<string> ListNotificationInterests()
    {
        List<string> interests = new List<string>();

        interests.Add(ExpeditionNote.SHOW_EXPEDITION_PANEL);
        interests.Add(ExpeditionNote.HIDE_EXPEDITION_PANEL);
        interests.Add(ExpeditionNote.UPDATE_EXPEDITION_PANEL);

        interests.Add(ExpeditionNote.SHOW_EXPEDTION_REWARD_RULE_PANEL);
        interests.Add(ExpeditionNote.HIDE_EXPEDTION_REWARD_RELE_PANEL);

        interests.Add(ExpeditionNote.SHOW_EXPEDITION_REWARD_PANEL);
        interests.Add(ExpeditionNote.HIDE_EXPEDITION_REWARD_PANEL);

        interests.Add(ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL);
        interests.Add(ExpeditionNote.HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL);

        interests.Add(ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL);
        interests.Add(ExpeditionNote.HIDE_GET_EXPEDITION_REWARD_PANEL);

        interests.Add(ExpeditionNote.SHOW_WIPE_EXPEDITION_REWARD_PANEL);
        interests.Add(ExpeditionNote.HIDE_WIPE_EXPEDITION_REWARD_PANEL);

        interests.Add(ExpeditionNote.RESET_EXPEDITIONPANEL_POS);

        // A plain string rather than an ExpeditionNote constant, so it must match the sender's
        // spelling exactly.
        interests.Add("EXTERNAL_EXIT_DOTA");
        return interests;
    }


    // =============================================================================

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case ExpeditionNote.SHOW_EXPEDITION_PANEL:
                if (_expeditionPanel == null)
                {
                    // Like the rule panel, the main panel gets no refresh call here; the proxy
                    // sends UPDATE_EXPEDITION_PANEL after its data replies.
                    _expeditionPanel = Pool.GetUI("GUI_ExpeditionPanel").GetComponent<ExpeditionPanel>();
                }
                break;

            case ExpeditionNote.HIDE_EXPEDITION_PANEL:
                if (_expeditionPanel != null)
                {
                    _expeditionPanel.ToClosePanel();
                    // Clearing the field after closing lets the next SHOW take a new instance from
                    // Pool instead of touching the closed one.
                    _expeditionPanel = null;
                }
                break;

            case ExpeditionNote.UPDATE_EXPEDITION_PANEL:
                if (_expeditionPanel != null)
                {
                    // The proxy sends this after each 26000 or 26001 reply; it is ignored while
                    // the panel is closed.
                    _expeditionPanel.UpdateExpeditionPanel();
                }
                break;

            case ExpeditionNote.SHOW_EXPEDTION_REWARD_RULE_PANEL:
                if (_expeditionRewardRulePanel == null)
                {
                    _expeditionRewardRulePanel = Pool.GetUI("GUI_ExpeditionRewardRulePanel").GetComponent<ExpeditionRewardRulePanel>();
                }
                break;

            case ExpeditionNote.HIDE_EXPEDTION_REWARD_RELE_PANEL:
                if (_expeditionRewardRulePanel != null)
                {
                    _expeditionRewardRulePanel.ToClosePanel();
                    _expeditionRewardRulePanel = null;
                }
                break;

            case ExpeditionNote.SHOW_EXPEDITION_REWARD_PANEL:
                if (_expeditionRewardPanel == null)
                {
                    _expeditionRewardPanel = Pool.GetUI("GUI_ExpeditionRewardPanel").GetComponent<ExpeditionRewardPanel>();
                    // The refresh straight after creation reads the proxy's cached rewards, so
                    // that cache must be filled before this note is sent; a repeated SHOW while
                    // the panel is open does not refresh it.
                    _expeditionRewardPanel.UpdateExpeditionRewardPanel();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDITION_REWARD_PANEL:
                if (_expeditionRewardPanel != null)
                {
                    _expeditionRewardPanel.ToClosePanel();
                    _expeditionRewardPanel = null;
                }
                break;
            case ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL:
                if (_expeditionOtherHeroTeamPanel == null)
                {
                    _expeditionOtherHeroTeamPanel = Pool.GetUI("GUI_ExpeditionOtherTeamPanel").GetComponent<ExpeditionOtherHeroTeamPanel>();
                    // Reads checkExpeditionHeroDateDown, which the proxy stores just before
                    // sending this note.
                    _expeditionOtherHeroTeamPanel.UpdateExpeditionOtherHeroTeamPanel();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL:
                if (_expeditionOtherHeroTeamPanel != null)
                {
                    _expeditionOtherHeroTeamPanel.ToClosePanel();
                    _expeditionOtherHeroTeamPanel = null;
                }
                break;
            case "EXTERNAL_EXIT_DOTA":
                // Body must be an object array whose first element is a MutualDotaData; battles of
                // other types change nothing here.
                object[] obj = notification.Body as object[];
                MutualDotaData data = obj[0] as MutualDotaData;
                if (data.type == DotaType.Expedition)
                {
                    // Routed back through the facade to the SHOW case above, so an already open
                    // main panel is kept as it is.
                    SendNotification(ExpeditionNote.SHOW_EXPEDITION_PANEL);
                    CameraControl.instance.Change(CameraData.Type.interpedition);
                }
                break;
            case ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL:
                if (_expeditionGetRewardPanel == null)
                {
                    _expeditionGetRewardPanel = Pool.GetUI("GUI_ExpeditionGetRewardPanel").GetComponent<ExpeditionGetRewardPanel>();
                    // Reads getExpeditionRewardDown, which the proxy sorts before sending this
                    // note.
                    _expeditionGetRewardPanel.UpdateExpeditionGetRewardPanel();
                }
                break;
            case ExpeditionNote.HIDE_GET_EXPEDITION_REWARD_PANEL:
                if (_expeditionGetRewardPanel != null)
                {
                    _expeditionGetRewardPanel.ToClosePanel();
                    _expeditionGetRewardPanel = null;
                }
                break;
            case ExpeditionNote.SHOW_WIPE_EXPEDITION_REWARD_PANEL:
                if (_expeditionWipeGetRewardPanel == null)
                {
                    // The generic Pool overload yields the panel type directly; UpdateContent then
                    // fills it from the proxy's sorted wipe results.
                    _expeditionWipeGetRewardPanel = Pool.GetUI<ExpeditionWipeRewardPanel>("GUI_ExpeditionWipeRewardPanel");
                    _expeditionWipeGetRewardPanel.UpdateContent();
                }
                break;
            case ExpeditionNote.HIDE_WIPE_EXPEDITION_REWARD_PANEL:
                if (_expeditionWipeGetRewardPanel != null)
                {
                    _expeditionWipeGetRewardPanel.ToClosePanel();
                    _expeditionWipeGetRewardPanel = null;
                }
                break;
            case ExpeditionNote.RESET_EXPEDITIONPANEL_POS:
                if (_expeditionPanel != null)
                {
                    // Follows a successful reset reply, after which the proxy has already set
                    // expeditionPanelPos back to zero.
                    _expeditionPanel.ResetPanelPosition();
                }
                break;

        }
    }


}
