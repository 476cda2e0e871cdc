/*
 * Opens, closes and refreshes the task panel. SHOW_TASK_PANEL takes an int type body and gets the
 * panel through Pool.GetUI only if none is held. It stores the type so that UPDATE_TASK can redraw
 * with the last type shown. HIDE_TASK_PANEL recycles the panel and drops the reference.
 */
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TaskMediator : Mediator
{
    private TaskPanel _taskPanel;
    /// <summary>
    /// The last type passed with SHOW_TASK_PANEL; UPDATE_TASK reuses it, and it is kept after the
    /// panel is hidden.
    /// </summary>
    private int type;
    public static string NAME = "TaskMediator";

    public TaskMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("SHOW_TASK_PANEL");
        list.Add("HIDE_TASK_PANEL");
        list.Add("UPDATE_TASK");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "SHOW_TASK_PANEL":
                if (_taskPanel == null)
                {
                    Log.Debug("=======>进入活动任务");
                    GameObject panel = Pool.GetUI("GUI_TaskPanel");
                    _taskPanel = panel.GetComponent<TaskPanel>();
                }
                type = (int)notification.Body;
                _taskPanel.UpdateTask(type);
                break;
            case "HIDE_TASK_PANEL":
                if (_taskPanel != null)
                {
                    Pool.Recycle(_taskPanel.gameObject);
                    // Clearing the reference makes the next show fetch a fresh panel and makes
                    // UPDATE_TASK do nothing while the panel is hidden.
                    _taskPanel = null;
                }
                break;
            case "UPDATE_TASK":
                if (_taskPanel != null)
                {
                    _taskPanel.UpdateTask(type);
                }
                break;
        }
    }
}
