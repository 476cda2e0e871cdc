/*
 * Keeps the lottery's three pooled UI panels in step with PureMVC notifications: the main panel,
 * the rule panel and the result panel. Each show note takes a panel from Pool only when its field
 * is null, so a repeated show reuses the open instance. Each hide note recycles the object and
 * nulls the field. Update notes reach a panel only while its field is set, so an update sent while
 * that panel is closed is dropped. The proxy raises most of these notes from server replies, and
 * the panels raise their own show and hide notes from clicks.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class SuperLotteryMediator : Mediator
{
    /// <summary>
    /// Registration key; SuperLotteryModule removes the mediator by this same name.
    /// </summary>
    public static string NAME = "SuperLotteryMediator";

    private SuperLotteryPanel _superLotteryPanel;
    private SuperLotteryHelpPanel _superLotteryHelpPanel;
    private SuperLotteryResultPanel _superLotteryResultPanel;

    public SuperLotteryMediator()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        _superLotteryPanel = null;
        _superLotteryHelpPanel = null;
    }

    /// <summary>
    /// Only notes listed here reach HandleNotification; a note added to the switch but not to this
    /// list is never delivered.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> arrayList = new List<string>();
        arrayList.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_PANEL);
        arrayList.Add(SuperLotteryNotes.HIDE_SUPER_LOTTERY_PANEL);
        arrayList.Add(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_PANEL);
        arrayList.Add(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_DIAMOND);
        arrayList.Add(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_BET_LIST);
        arrayList.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_HELP_PANEL);
        arrayList.Add(SuperLotteryNotes.HIDE_SUPER_LOTTERY_HELP_PANEL);
        arrayList.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_BET_LIST);
        arrayList.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_ALL_BOUNS);
        arrayList.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_RESULT_PANEL);
        arrayList.Add(SuperLotteryNotes.HIDE_SUPER_LOTTERY_RESULT_PANEL);
        arrayList.Add(SuperLotteryNotes.CHANGE_SUPERLOTTERY_GET_REWARD_BTN);
        return arrayList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_PANEL:
                if (_superLotteryPanel == null)
                {
                    // No update call is made here because the panel fills itself in its own
                    // _Opened hook.
                    _superLotteryPanel = Pool.GetUI("GUI_SuperLotteryPanel").GetComponent<SuperLotteryPanel>();
                }
                break;
            case SuperLotteryNotes.HIDE_SUPER_LOTTERY_PANEL:
                if (_superLotteryPanel != null)
                {
                    Pool.Recycle(_superLotteryPanel.gameObject);
                    _superLotteryPanel = null;
                }
                break;
            case SuperLotteryNotes.UPDATE_SUPER_LOTTERY_PANEL:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.UpdateSuperLotteryPanel();
                }
                break;
            case SuperLotteryNotes.UPDATE_SUPER_LOTTERY_DIAMOND:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.UpdateSuperLotteryDiamond();
                }
                break;
            case SuperLotteryNotes.UPDATE_SUPER_LOTTERY_BET_LIST:
                if (_superLotteryPanel != null)
                {
                    // After a bet reply the bet rows are rebuilt and every hero icon drops its
                    // selection frame, matching the selection list the proxy has just emptied.
                    _superLotteryPanel.UpdateMyBetList();
                    _superLotteryPanel.ChangeLotteryIconState();
                }
                break;
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_HELP_PANEL:
                if (_superLotteryHelpPanel == null)
                {
                    // Unlike the main panel, the rule and result panels are filled right after
                    // they are taken from the pool.
                    _superLotteryHelpPanel = Pool.GetUI("GUI_SuperLotteryRulePanel").GetComponent<SuperLotteryHelpPanel>();
                    _superLotteryHelpPanel.UpdateSuperLotteryHelpPanel();
                }
                break;
            case SuperLotteryNotes.HIDE_SUPER_LOTTERY_HELP_PANEL:
                if (_superLotteryHelpPanel != null)
                {
                    Pool.Recycle(_superLotteryHelpPanel.gameObject);
                    _superLotteryHelpPanel = null;
                    // The main panel stops its particles when the rule panel opens (see
                    // _OnClickHelp), so closing the rule panel starts them again.
                    if (_superLotteryPanel != null)
                    {
                        _superLotteryPanel.ShowLotteryFx();
                    }
                }
                break;
            // Sent by every hero icon click, this switches the main panel to the bet view.
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_BET_LIST:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.ShowSuperLotteryBetList();
                }
                break;
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_ALL_BOUNS:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.ShowSuperLotteryAllBouns();
                }
                break;
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_RESULT_PANEL:
                if (_superLotteryResultPanel == null)
                {
                    _superLotteryResultPanel = Pool.GetUI("GUI_SuperLotteryResultPanel").GetComponent<SuperLotteryResultPanel>();
                    // Reads the result that the proxy stored just before it raised this note.
                    _superLotteryResultPanel.UpdateSuperLotteryResultPanel();
                }
                break;
            case SuperLotteryNotes.HIDE_SUPER_LOTTERY_RESULT_PANEL:
                if (_superLotteryResultPanel != null)
                {
                    Pool.Recycle(_superLotteryResultPanel.gameObject);
                    _superLotteryResultPanel = null;
                }
                break;
            case SuperLotteryNotes.CHANGE_SUPERLOTTERY_GET_REWARD_BTN:
                // Sent after a successful reward reply; the result panel's reward button is turned
                // off, and the note does nothing if that panel is closed.
                if (_superLotteryResultPanel != null)
                {
                    _superLotteryResultPanel.SetBetRewardBtnEnable(false);
                }
                break;
        }
    }
}
