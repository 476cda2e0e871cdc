/*
 * Holds task state shared by the task commands, and sends and answers the task claim protocol.
 * GetTask with an id array sends request 31002, and a successful response shows an alert listing
 * the returned goods plus awardList, titled with name. GotoCmd and ExitPanel write isStart and
 * startType to reopen the task panel after a jump.
 */
using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class TaskProxy : Proxy
{
    public new static string NAME = "TaskProxy";
    /// <summary>
    /// Appended to every successful claim's reward list, so it must be non-null before a response
    /// with errCode 0 arrives.
    /// </summary>
    public List<KeyValuePair<int, int>> awardList;
    public int heroWakeUpTaskId;
    public GotoCmd.Type startType;
    public int isStart;
    public string name = string.Empty;

    public TaskProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        //领取任务的回调
        ProtocolManager.instance.AddProtocolListent<Basic.Net.Protocol.PtAction<Ling_achievementDown[]>>(31002, _OnGetTaskComplete);
        EventManager.AddListener<System.Action>(TaskManager.instance, "UPDATE_TASK", _OnUpdateTask, false, false);
    }

    private void _OnUpdateTask()
    {
        SendNotification(TaskNotes.UPDATE_TASK);
        SendNotification("UPDATA_INVITE_REWARD_PANEL");
    }

    private void _OnGetTaskComplete(int errCode, Ling_achievementDown[] down)
    {
        if (errCode == 0)
        {
            List<KeyValuePair<int, int>> rewardList = new List<KeyValuePair<int, int>>();
            foreach (Ling_achievementDown item in down)
            {
                rewardList.Add(new KeyValuePair<int, int>(item.goods_id, item.num));
            }

            foreach (KeyValuePair<int, int> settleItem in awardList)
            {
                rewardList.Add(settleItem);
            }

            GameObject go = Pool.GetUI("GUI_AlertPanel");
            AlertPanel panel = go.GetComponent<AlertPanel>();

            // With no OK or cancel handler, AlertPanel hides its button and runs this callback
            // when the mask is tapped, which hides inner notices and dispatches
            // FINISH_GETTING_TASK_REWARD.
            panel.SetAlertInfo(OTManager.Get("finish") + name, rewardList, null, null, () =>
            {
                SendNotification("HIDE_INNER_NOTICES");
                EventManager.Dispatch(TaskManager.instance, "FINISH_GETTING_TASK_REWARD");
            });
            SendNotification("UPDATA_INVITE_REWARD_PANEL");
        }
        else
        {
            SendNotification("SHOW_ALERT", OTManager.Get("task_not_finish"));
        }
        // Runs on success and failure alike, so a title set for one claim does not carry over to
        // the next.
        name = string.Empty; // 清空
    }

    public void SetIsStart()
    {
        isStart = 0;
    }

    public void GetTask(int[] aid)
    {
        ProtocolManager.Send(31002, new Ling_achievementUp { id = aid });
    }

    public List<Tasklist> GetTask(int type)
    {
        // Copies the task templates and keeps those whose type matches; an unmatched type gives an
        // empty list.
        return new List<Tasklist>(TPLManager.instance.taskTplItems).FindAll(e => e.type == type);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent<Basic.Net.Protocol.PtAction<Ling_achievementDown[]>>(31002, _OnGetTaskComplete);
        EventManager.instance.RemoveEventListener<System.Action>(TaskManager.instance, "UPDATE_TASK", _OnUpdateTask);
    }
}
