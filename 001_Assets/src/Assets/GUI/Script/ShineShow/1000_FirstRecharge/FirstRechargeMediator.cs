/*
 * Opens, refreshes and closes the first-recharge popup in response to three notifications, and
 * keeps at most one panel instance. Show creates the panel from the pool only when none exists and
 * the first-recharge activity is running, then sends the update notification so the new panel
 * fills itself. Hide recycles the panel and clears the field, so the next show builds a fresh one.
 * Update does nothing while no panel is open.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class FirstRechargeMediator : Mediator
{
    private FirstRechargePanel _firstRechargePanel;
    public static string NAME = "FirstRechargeMediator";
    public FirstRechargeMediator() : base(NAME) {}
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override  IList<string> ListNotificationInterests()
    {
        List<string> returnList = new List<string>();
        returnList.Add(FirstRechargeNotes.SHOW_FIRSTRECHARGE_PANEL);
        returnList.Add(FirstRechargeNotes.HIDE_FIRSTRECHARGE_PANEL);
        returnList.Add(FirstRechargeNotes.UPDATE_FIRSTRECHARGE_PANEL);
        return returnList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case FirstRechargeNotes.SHOW_FIRSTRECHARGE_PANEL:
                _ShowFirstRechargePanel();
                break;
            case FirstRechargeNotes.HIDE_FIRSTRECHARGE_PANEL:
                _HideFirstRechargePanel();
                break;
            case FirstRechargeNotes.UPDATE_FIRSTRECHARGE_PANEL:
                _UpdateFirstRechargePanel();
                break;
            default:
                break;
        }
    }
    private void _ShowFirstRechargePanel()
    {
        if (_firstRechargePanel == null&& ShowShineShow())
        {
            _firstRechargePanel = Pool.GetUI("GUI_FirstRecharge").GetComponent<FirstRechargePanel>();
            Facade.Instance.SendNotification(FirstRechargeNotes.UPDATE_FIRSTRECHARGE_PANEL);
        }    
    }

    /// <summary>
    /// Returns true only when the active-activity list contains an entry with the first-recharge
    /// id; an empty list gives false.
    /// </summary>
    public bool ShowShineShow()
    {
        NewActivityManager.GoingActivity goingActivity = NewActivityManager.instance.activityList.Find(h => h.id == NewActiveType.firstReCharge);
        if (goingActivity!=null)
        {
            return true;
        }
        return false;
    }

    private void _UpdateFirstRechargePanel()
    {
        if (_firstRechargePanel != null)
        {
            _firstRechargePanel.UpdateFirstRechargePanel();
        }
    }


    private void _HideFirstRechargePanel()
    {
        if (_firstRechargePanel != null)
        {
            Pool.Recycle(_firstRechargePanel.gameObject);
            // Clearing the reference is what lets _ShowFirstRechargePanel create the panel again.
            _firstRechargePanel = null;
        }
    }
}
