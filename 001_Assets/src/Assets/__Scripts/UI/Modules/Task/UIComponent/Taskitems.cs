/*
 * Renders one task row built by AsynPhalanx from an Update_achievementDown. Setting data runs
 * _UpdateTask, which fills the name, description, icon, horizontally packed rewards, progress text
 * or countdown, and the claim or goto button state. Clicking the button or background either
 * claims a status 2 task through TaskProxy and a GET_TASK notification, or sends TASK_GOTO for
 * tasks with unshow_type 1. A coroutine started in OnEnable refreshes the countdown label once a
 * second for event type 65 tasks that are not claimable.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using Basic.Managers;
using Basic;
using System;

public class Taskitems : MonoBehaviour, IAsynPhalanxItem<Update_achievementDown>
{


	private Layout_Taskitems _mLayout;


    public UILabel timerLabel { get { return _layout.timerLabel; } }
	public UISprite bg { get { return _layout.bg; } }
	public UILabel achName { get { return _layout.achName; } }
	public UILabel content { get { return _layout.content; } }
    public UILabel surplusSum { get { return _layout.surplusSum; } }
    public UILabel state { get { return _layout.state; } }
	public GameObject exp { get { return _layout.exp; } }
    public UILabel labelExpNum { get { return _layout.labelExpNum; } }
	public UILabel labelReadBtn { get { return _layout.labelReadBtn; } }
    public UILabel btn { get { return _layout.btn; } }
	public UIButton btnRead { get { return _layout.btnRead; } }
	public UISprite imgItem { get { return _layout.imgItem; } }

	public GameObject goRewardsList{ get {
			if(null == _goRewardsList)
			{
				_goRewardsList = UIUtil.GetChildByName<Transform>(gameObject, "rewardlist", true).gameObject;
			}
			return _goRewardsList;
		} }
	public PhalanxBox rewardsList{ get {
			if(null == _rewardsList)
			{
				_rewardsList = goRewardsList.GetComponent<PhalanxBox>();
			}
			return _rewardsList;
		} }

    private TaskProxy _proxyr { get { return Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy; } }
    /// <summary>
    /// Item id placed in the proxy's award list for a task's experience reward.
    /// </summary>
    public const int EXP_ID = 83;
    /// <summary>
    /// Copy of the task last rendered by _UpdateTask; the click handlers read status and id from
    /// it.
    /// </summary>
    private Update_achievementDown _achi;
    private GameObject _goRewardsList;
    private PhalanxBox _rewardsList;

    private Update_achievementDown _data;
    private Layout_Taskitems _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_Taskitems>();
            }
            return _mLayout;
        }
    }

    private Vector3 pos;

    /// <summary>
    /// The setter re-renders on every non-null assignment, even when the same object is assigned
    /// again.
    /// </summary>
    public Update_achievementDown data
    {
        get { return _data; }
        set
        {
            if(value != _data)
            {
                _data = value;
            }

            if(_data != null)
            {
                _UpdateTask(_data);
            }

        }
    }

    /// <summary>
    /// Unity stops a GameObject's coroutines when it is deactivated, so the countdown is restarted
    /// each time the row is enabled.
    /// </summary>
    void OnEnable()
    {
        _StartToCountDown();
    }

    void Awake()
    {
       

        Pool.GetComponent<UIEventListener>(btnRead.gameObject).onClick += _OnClickRead;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onClick += _OnClickBg;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onPress += _OnPressBg;

        // Layout position of the experience widget; _UpdateTask offsets it from here by the total
        // reward width.
        pos = exp.transform.localPosition; 
        
    }

    void _OnUpdateTaskCompelent() {
    }

    /// <summary>
    /// 模拟任务的“goto” 按钮
    /// </summary>
    public void OnClickRead()
    {
        _OnClickRead(gameObject);
    }

    /// <summary>
    /// Claims when status is 2, otherwise sends goto. Any other status on a task without
    /// unshow_type 1 does nothing.
    /// </summary>
    void _OnClickRead(GameObject go)
    {
        if(_achi.status == 2)
        {
            // A claim goes ahead only while the proxy name is empty; it is filled right away, so
            // another click before it is cleared sends nothing.
            if(_proxyr.name == string.Empty)
            {
				Tasklist task = TaskManager.instance.GetTaskEntity(_achi.id);
                List<KeyValuePair<int, int>> awardList =
                    new List<KeyValuePair<int, int>>();
                if (task.award_exp > 0)
                {
                    awardList.Add(new KeyValuePair<int, int>(EXP_ID, task.award_exp));
                }
				_proxyr.name = achName.text;
                _proxyr.awardList = awardList;
                Facade.Instance.SendNotification(TaskNotes.GET_TASK, _achi.id);
				FaceBookAppEvent.Instance.CallAppEventUnlockedAchievement(_achi.id,task.name,task.desc);
            }
        }
        else
        {
			Tasklist task = TaskManager.instance.GetTaskEntity(_achi.id);
			if(task.unshow_type == 1)
			{
                object[] message;
                if (task.goto_type[0] == 2 || task.goto_type[0] == 4)
                {
                    // Goto types 2 and 4 also carry the IsShow callback, which reads this row's
                    // status later.
                    message = new object[] { task.goto_type, task.event_params,new BattlePanel.IsShowAgain(IsShow) };
                }
                else
                {
                    message = new object[] { task.goto_type, task.event_params };
                }
				Facade.Instance.SendNotification(TaskNotes.TASK_GOTO, message);
				// Stores the task's type on the proxy after the goto is sent.
				_proxyr.isStart = task.type;
			}
        }
    }

    private bool IsShow()
    {
        Log.Debug("tasks status============>" + _achi.status);
        // False once the task has become claimable (status 2), true otherwise.
        return (_achi.status == 2) ? false : true;
    }

    /// <summary>
    /// Status 2 behaves like the button click, status 1 shows a not-finished hint, and other
    /// statuses do nothing.
    /// </summary>
    void _OnClickBg(GameObject go)
    {
        if(_achi.status == 2)
        {
            _OnClickRead(go);
        }
        else if(_achi.status == 1)
        {
            Hint.Show(OTManager.Get("task_not_finish"));
        }
    }

    /// <summary>
    /// Shrinks the row to 95% while pressed and restores it on release.
    /// </summary>
    void _OnPressBg(GameObject go, bool state)
    {
        if(state)
        {
            transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }


    private void _UpdateTask(Update_achievementDown task)
    {
        // Widgets hidden for an earlier task are shown again first, because rows can be reused for
        // different tasks.
        btnRead.gameObject.SetActive(true);
        surplusSum.gameObject.SetActive(true);
        if(_achi != task)
        {
            _achi = task;
        }

        if(task != null)
        {
            Tasklist t = TaskManager.instance.GetTaskEntity(task.id);
            if(t != null)
            {
                imgItem.spriteName = t.iocn.ToString();
                achName.text = t.name;
                content.text = t.desc;

                GoodsSpec[] rewards = TaskManager.instance.GetTaskRewards(t);
                // Rewards are laid out from left to right: each item's x is the sum of the widths
                // before it. Example: widths 80 and 90 put the items at x 0 and 80, and the
                // experience widget at pos.x + 170.
                rewardsList.Reset(1, rewards.Length, rewards.Length);
                float width = 0;
                for(int i = 0; i < rewardsList.items.Count; i++)
                {
                    rewardsList.items[i].transform.localPosition = new Vector3(width, rewardsList.items[i].transform.localPosition.y, rewardsList.items[i].transform.localPosition.z);
                    width += rewardsList.items[i].gameObject.GetComponent<TaskReward>().UpdateContent(rewards[i],task.id).width;
                }
                if(t.award_exp > 0)
                {
					exp.SetActive(true);
					labelExpNum.text = "x" + t.award_exp.ToString();
					exp.transform.localPosition = new Vector3(pos.x + width,pos.y,0);
				}
				else
				{
					exp.SetActive(false);
				}


                state.gameObject.SetActive(false);
                // Event type 26 shows a not-reached-time label instead of the progress count, and
                // hides that label too once the task is claimable.
                if (t.event_type == 26)
                {
                    state.gameObject.SetActive(true);
                    state.text = OTManager.Get("not_reach_time");
                    surplusSum.gameObject.SetActive(false);
                    if (task.status == 2)
                    {
                        state.gameObject.SetActive(false);
                    }
                }
                else if (t.task_id <= 150)
                {
                    surplusSum.text = string.Format("{0}/{1}", PlayerManager.me.playerLevel, t.event_value[0]);
                }
                else
                {
                    surplusSum.text = string.Format("{0}/{1}", task.progress, t.event_value[0]);
                }



                // unshow_type 1 tasks keep the button as either claim or goto. Other tasks hide
                // the button unless claimable.
                if (t.unshow_type == 1)
                {
					if(task.status == 2)
					{
						labelReadBtn.text = OTManager.Get("recevice");
						_SetBtnReadState (true);
					}else{
                        if (t.task_id == 3200)
                        {
                            surplusSum.text = string.Format(OTManager.Get("not_buy"));
                        }
						labelReadBtn.text = OTManager.Get("goto");
						_SetBtnReadState (false);
					}
                }
                else
                {
                    if (task.status == 2)
                    {
                        labelReadBtn.text = OTManager.Get("recevice");
						_SetBtnReadState (true);
                    }
                    else
                    {
                        btnRead.gameObject.SetActive(false);
						_SetBtnReadState (false);
                    }
                }

                // Event type 65 tasks that are not claimable show a countdown in place of the
                // progress count; in the else branch, types 65 and 26 keep the count hidden.
                if (t.event_type == 65 && data.status != 2)
                {
                    timerLabel.gameObject.SetActive(true);
                    surplusSum.gameObject.SetActive(false);
                    //倒计时

                    _UpdateTimer(data.progress, t.event_value[0]);
                }
                else
                {
                    timerLabel.gameObject.SetActive(false);
                    surplusSum.gameObject.SetActive((t.event_type == 65 || 26 == t.event_type) == false);
                }

            }
        }
    }

	private void _SetBtnReadState(bool canRead)
	{
		if (canRead)
		{
			btnRead.normalSprite = "an_lv_1";
			btnRead.pressedSprite = "an_lv_2";
            bg.spriteName = "bk_diban_2";
		}
		else
		{
			btnRead.normalSprite = "an_erji_1";
			btnRead.pressedSprite = "an_erji_2";
            bg.spriteName = "bk_cz_diban";
		}
	}

    void _StartToCountDown()
    {
        StartCoroutine("_CountDown");
    }

    /// <summary>
    /// Loops for as long as the coroutine runs, checking current data each second so the label
    /// follows data changes.
    /// </summary>
    IEnumerator _CountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            Tasklist task = data != null ? TaskManager.instance.GetTaskEntity(data.id) : null;
            if (data != null && task != null && task.event_type == 65 && data.status != 2)
            {
                timerLabel.gameObject.SetActive(true);
                _UpdateTimer(data.progress, task.event_value[0]);
            }
            else
            {
                timerLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Remaining seconds = need minus the time elapsed since timeStamp, clamped at 0. Example: need
    /// 3600, timeStamp 1000 and now 1600 leave 3000. Elements 1 to 3 of the array from
    /// CalculateCountDown fill the label.
    /// </summary>
    void _UpdateTimer(int timeStamp, int need)
    {
        int now = (int)TimeManager.instance.GetTimeInterval();
        int[] leftTimes = TimeManager.instance.CalculateCountDown(Math.Max(0, need - (now - timeStamp)));
        timerLabel.text = OTManager.Get("task_counting_down", leftTimes[1].ToString(), leftTimes[2].ToString(), leftTimes[3].ToString());
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(bg.gameObject).onClick -= _OnClickBg;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onPress -= _OnPressBg;
        Pool.GetComponent<UIEventListener>(btnRead.gameObject).onClick -= _OnClickRead;
        EventManager.RemoveListener<Action>(TaskManager.instance, "GET_TASK", _OnUpdateTaskCompelent);
        // Drops the reference so a later countdown tick treats the row as empty.
        _data = null;
    }




}
