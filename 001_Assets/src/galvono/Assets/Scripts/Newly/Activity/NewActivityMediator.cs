/*
 * Manages the special-activity panel's lifetime in response to three notifications. Show fetches
 * the panel from the pool once and then posts the update notification to fill it. Update refreshes
 * the panel only while it is open. Hide closes it and drops the reference, so the next show
 * fetches it again.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;

public class NewActivityMediator : Mediator {

    public static new string NAME = "NewActivityMediator";

    NewActivityPanel _newActivityPanel;

    public NewActivityMediator(): base(NAME) {}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override IList<string> ListNotificationInterests() {
		List<string> retList = new List<string>();

        retList.Add(NewActivityNotes.SHOW_NEW_ACTIVITY_PANEL);
        retList.Add(NewActivityNotes.HIDE_NEW_ACTIVITY_PANEL);
        retList.Add(NewActivityNotes.UPDATE_NEW_ACTIVITY_PANEL);
		return retList;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
        case NewActivityNotes.SHOW_NEW_ACTIVITY_PANEL:
            _ShowNewActivityPanel();
            break;

        case NewActivityNotes.HIDE_NEW_ACTIVITY_PANEL:
            _HideNewActivityPanel();
            break;

        case NewActivityNotes.UPDATE_NEW_ACTIVITY_PANEL:
            _UpdateNewActivityPanel();
            break;

		default:
			break;
		}
	}

    void _ShowNewActivityPanel()
    {
        if (null == _newActivityPanel)
        {
            GameObject go = Pool.GetUI("GUI_SpecialActivity");
            _newActivityPanel = go.GetComponent<NewActivityPanel>();

            // Content is filled through the same update notification other senders use. A show
            // while the panel is already open does nothing.
            PureMVC.Patterns.Facade.Instance.SendNotification(NewActivityNotes.UPDATE_NEW_ACTIVITY_PANEL);
        }
    }

    public bool ShowShineShow()
    {
        // True when the activity list holds an entry with id 1000, false otherwise.
        NewActivityManager.GoingActivity giftAc = NewActivityManager.instance.activityList.Find(h=>  h.id == 1000) ;
        if (giftAc == null)
            return false;
        return true;
    }

    void _UpdateNewActivityPanel()
    {
		if (null != _newActivityPanel)
		{
            _newActivityPanel.UpdateContent();
		}
    }

    void _HideNewActivityPanel()
    {
		if (null != _newActivityPanel)
		{
			_newActivityPanel.ToClosePanel();
			_newActivityPanel = null;
		}
    }
}
