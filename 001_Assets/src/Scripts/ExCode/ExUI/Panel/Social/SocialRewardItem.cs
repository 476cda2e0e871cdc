/*
 * Shows one social reward task in the reward grid: a description, an icon, and either a claim
 * button or a finished mark, chosen from the task's status in TaskManager. Setting data triggers
 * the refresh. When the task is finished, clicking the button empties or creates
 * TaskProxy.awardList and then sends a GET_TASK notification with the task id.
 */
using UnityEngine;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using Basic.Managers;
using NetProtocol;

public class SocialRewardItem : MonoBehaviour, IAsynPhalanxItem<Tasklist>
{
    UISprite _imgIcon;
    UISprite _imgFrame;
    UISprite _imgIsGetRewardFinish;
    UIButton _btnGetReward;
    UILabel _txtDes;
    
    /// <summary>
    /// Status record that _UpdateContent looks up by task id; the click handler reads its status.
    /// </summary>
    Update_achievementDown _achievementDown;

    Tasklist _data;

    void Awake()
    {
        if (null == _txtDes) { _txtDes = UIUtil.GetChildByName<UILabel>(gameObject, "txtDes", true); }
        if (null == _imgFrame) { _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgFrame", true); }
        if (null == _imgIcon) { _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon", true); }

        if (null == _btnGetReward) { _btnGetReward = UIUtil.GetChildByName<UIButton>(gameObject, "btnGetReward", true); }

        if (null == _imgIsGetRewardFinish) { _imgIsGetRewardFinish = UIUtil.GetChildByName<UISprite>(gameObject, "imgIsGetRewardFinish", true); }
    }
	void Start () 
    {
        // Subscribed in Start and removed in OnDestroy.
        Pool.GetComponent<UIEventListener>(_btnGetReward).onClick += _OnClickGetReward;
	}

    public Tasklist data { 
        get { return _data; } 
        // Refreshes on every non-null assignment, even of the same object, so setting data again
        // redraws status changes; assigning null clears _data but leaves the old display.
        set 
        {
            if (value != _data)
            {
                _data = value;
            }

            if (_data != null)
            {
                _UpdateContent(_data);
            }
        } 
    }

    void _OnClickGetReward(GameObject go)
    {
        // Claims only while the status is Finished; any other status, including a task missing
        // from TaskManager, shows the not-finished hint instead.
        if (_achievementDown != null && _achievementDown.status == (byte)TaskStatus.Finished)
        {
            TaskProxy task = Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;

            // 当前只有一种类型的任务在奖励界面
            if (task.awardList == null)
            {
                // awardList is created or emptied before GET_TASK is sent, so no entries from
                // earlier claims remain when the request goes out.
                task.awardList = new List<KeyValuePair<int, int>>();
            }
            else
            {
                task.awardList.Clear();
            }
            
            Facade.Instance.SendNotification(TaskNotes.GET_TASK, _data.task_id);
        }
        else
        {
            Hint.Show(OTManager.Get("task_not_finish"));
        }
    }

    void _UpdateContent(Tasklist item)
    {
        _achievementDown = TaskManager.instance.GetTaskById(item.task_id);

        // A task unknown to TaskManager is shown as already claimed: the button is hidden and the
        // finished mark is shown.
        if (_achievementDown == null)
        {
            Log.Debug("-------------------------- task id : " + _data.task_id);
            _achievementDown = new Update_achievementDown() { status = (byte)TaskStatus.ReceivedAward };
        }

        _txtDes.text = item.desc;
        _imgIcon.spriteName = item.iocn;

        switch (_achievementDown.status)
        {
            case (byte)TaskStatus.ReceivedAward:
                // 如果已经 领取  要隐藏按钮  显示图片
                _btnGetReward.gameObject.SetActive(false);
                _imgIsGetRewardFinish.gameObject.SetActive(true);
                break;
            case (byte)TaskStatus.Finished:
                _btnGetReward.gameObject.SetActive(true);
                _btnGetReward.enabled = true;
                UIUtil.SetButtonColor(_btnGetReward, Color.white);
                _imgIsGetRewardFinish.gameObject.SetActive(false);
                break;
            case (byte)TaskStatus.OnGoing:
                _btnGetReward.gameObject.SetActive(true);
                _btnGetReward.enabled = false;
                UIUtil.SetButtonColor(_btnGetReward, UIUtil.GrayColor);
                _imgIsGetRewardFinish.gameObject.SetActive(false);
                break;
            // Any other status shows an enabled button in gray; clicking it shows the not-finished
            // hint, because the handler checks for Finished.
            default:
                _btnGetReward.gameObject.SetActive(true);
                _btnGetReward.enabled = true;
                UIUtil.SetButtonColor(_btnGetReward, UIUtil.GrayColor);
                _imgIsGetRewardFinish.gameObject.SetActive(false);
                break;
        }
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(_btnGetReward).onClick -= _OnClickGetReward;

        // Runs after the listener is removed, so the handler can no longer read the cleared _data.
        _data = null;
    }

}
