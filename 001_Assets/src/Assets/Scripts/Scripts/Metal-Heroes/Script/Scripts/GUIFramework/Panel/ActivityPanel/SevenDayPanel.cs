/*
 * Shows the activity panel: a scrolling list of reward tiers for the chosen day and type, plus
 * countdown texts. _Init sets up ContentSelectControl, subscribes to NewActivityManager's update
 * event, builds the list, and starts a one-second coroutine that refreshes the times; _Dispose
 * undoes the subscription and stops the coroutine. UpdateActivity keeps the activities whose
 * configuration matches the day and type, turns each reward tier into a SevenActivity, and orders
 * the rows as claimable, then in progress, then already picked. The countdowns are read from the
 * first matched activity.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using BytesProto;
using PureMVC.Patterns;

public class SevenDayPanel : Panel
{
    private Layout_SevenDayPanel _mLayout;
    public ContentSelectControl m_ContentSelectControl
    {
        get
        {
            if(_selectControl == null) 
            {
                _selectControl = Pool.GetComponent<ContentSelectControl>(gameObject);
            }
            return _selectControl;
        }
    }
    private ContentSelectControl _selectControl;

    private Layout_SevenDayPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_SevenDayPanel>();
            return _mLayout;
        }
    }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public AsynPhalanx phalanx { get { return _layout.phalanx; } }
    private UIScrollView _scrollView { get { return _layout.scrollView; } }

    private UILabel _txtEndTime { get { return _layout.txtEndTime; } }
    private UILabel _txtFinishTime { get { return _layout.txtFinishTime; } }

    /// <summary>
    /// These are kept so that an update event rebuilds the same day and type that were last shown.
    /// </summary>
    private int _currentDay;
    private int _currentType;
    /// <summary>
    /// GetSevenActivitysData refills this list, and _UpdateActivityTime reads its first entry every
    /// second.
    /// </summary>
    private List<NewActivityManager.GoingActivity> activitys = new List<NewActivityManager.GoingActivity>();
    protected override void _Init()
    {
        m_ContentSelectControl.InitControlView();
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        EventManager.instance.AddEventListener<System.Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdated, false, false);
        UpdateActivity(m_ContentSelectControl.currentTypes[0], m_ContentSelectControl.currentTypes[1]);
        _UpdateActivityTime();
        StartCoroutine(_CountDown());
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        EventManager.instance.RemoveEventListener<System.Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdated);
        StopAllCoroutines();
    }

    void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
    }
    
    void _OnActivityUpdated()
    {
        UpdateActivity(_currentDay,_currentType);
    }

    public void UpdateActivity(int currentDay, int currentType)
    {
        _currentDay = currentDay;
        _currentType = currentType;
        GetSevenActivitysData(currentDay, currentType);
        // Each activity yields one row per configured reward tier. claimedActs collects the
        // claimable rows first, and the in-progress and picked rows are appended to it below. For
        // example, tiers A (claimable), B (picked) and C (in progress) are shown as A, C, B.
        List<SevenActivity> claimedActs = new List<SevenActivity>();
        List<SevenActivity> goingActs = new List<SevenActivity>();
        List<SevenActivity> pickedActs = new List<SevenActivity>();
        foreach (NewActivityManager.GoingActivity activity in activitys)
        {
            Activity activityConfig = NewActivityManager.instance.GetActivityCfg(activity.id);
            for (int i = 0; i < activityConfig.rewards.Length; i++)
            {
                SevenActivity sevenActivity = new SevenActivity();
                sevenActivity.activityId = activityConfig.activityId;
                sevenActivity.status = activity.status;
                sevenActivity.reward = activityConfig.rewards[i];
                sevenActivity.leftSeconds = activity.leftSeconds;
                sevenActivity.currentProgress = activity.progress;
                sevenActivity.receivedSeconds = activity.receivedSeconds;
                // A tier counts as picked when pickedRewards contains that tier's progress
                // threshold.
                sevenActivity.isPicked = activity.pickedRewards.Exists(e => e == sevenActivity.reward.progress);
                if (sevenActivity.isPicked)
                {
                    pickedActs.Add(sevenActivity);
                }
                else
                {
                    // This is the same special claim rule that SevenActivityItem uses for these
                    // ids.
                    if (activityConfig.activityId == 2000003 || activityConfig.activityId == 2000029)
                    {
                        if (Math.Abs(sevenActivity.currentProgress) <= Math.Abs(sevenActivity.reward.progress) && Math.Abs(sevenActivity.currentProgress) != 0)
                        {
                            claimedActs.Add(sevenActivity);
                        }
                        else
                        {
                            goingActs.Add(sevenActivity);
                        }
                    }
                    else if (Math.Abs(sevenActivity.currentProgress) >= Math.Abs(sevenActivity.reward.progress))
                    {
                        claimedActs.Add(sevenActivity);
                    }
                    else
                    {
                        goingActs.Add(sevenActivity);
                    }
                }
            }
        }
        
        foreach(SevenActivity goingAct in goingActs)
        {
            claimedActs.Add(goingAct);
        }
        foreach(SevenActivity pickedAct in pickedActs)
        {
            claimedActs.Add(pickedAct);
        }

        // The scroll view is reset after the rebuild, and the buttons are refreshed because the
        // claimable badges may have changed.
        phalanx.Build<SevenActivityItem, SevenActivity>(claimedActs.Count, 1, claimedActs.ToArray());
        _scrollView.ResetPosition();
        m_ContentSelectControl.UpdateAllButton();
    }
    private void GetSevenActivitysData(int currentDay, int currentType)
    {
        activitys.Clear();
        foreach (NewActivityManager.GoingActivity activity in NewActivityManager.instance.activityList)
        {
            Activity activityConfig = NewActivityManager.instance.GetActivityCfg(activity.id);
            // The day and type indexes are zero-based, while the configuration values are
            // one-based. For example, day 0 and type 1 match an activityType of 2, an
            // activityChildType of 2 and a startTime[0] of 1.
            if (activityConfig.activityType == 2 && activityConfig.activityChildType == currentType + 1 && activityConfig.startTime[0] == currentDay + 1)
            {
                activitys.Add(activity);
            }
        }
    }

    private void _UpdateActivityTime()
    {
        if (activitys.Count > 0)
        {
            Activity activityConfig = NewActivityManager.instance.GetActivityCfg(activitys[0].id);
            // endTime and rewardsEndTime are read as [day, hour, minute, second], with the day
            // counted from 1. For example, {3, 12, 0, 0} gives 2·86400 + 12·3600 = 216000 seconds.
            int endTimeSecond = (activityConfig.endTime[0] - 1) * 3600 * 24 + activityConfig.endTime[1] * 3600 + activityConfig.endTime[2] * 60 + activityConfig.endTime[3];
            int finishTime = (activityConfig.rewardsEndTime[0] - 1) * 3600 * 24 + activityConfig.rewardsEndTime[1] * 3600 + activityConfig.rewardsEndTime[2] * 60 + activityConfig.rewardsEndTime[3];
            // timeInterval is the number of seconds since the server opened. serverDayInterval is
            // the open time's offset into its day after shifting by CurTimeZone hours. Subtracting
            // both from the end offset gives the time left. For example, with an opening at 10:00
            // local and one day elapsed: 216000 − 86400 − 36000 = 93600.
            int timeInterval = TimeManager.instance.systemTime - TimeManager.instance.OpenServerTime;
            int serverDayInterval = (TimeManager.instance.OpenServerTime + TimeManager.instance.CurTimeZone * 3600) % 86400;
            int endLeftSeconds = endTimeSecond - timeInterval - serverDayInterval;
            int finishLeftSeconds = finishTime - timeInterval - serverDayInterval;
            if (endLeftSeconds > 0)
            {
                // The first countdown element is passed unchanged. The next three are padded to
                // two digits, so 5 becomes "05".
                int[] endLeftTime = TimeManager.instance.CalculateCountDown(endLeftSeconds);
                string[] sEndLeftTime = new string[3];
                for (int i = 0; i < 3; i++)
                {
                    if (endLeftTime[i + 1] < 10)
                    {
                        sEndLeftTime[i] = "0" + endLeftTime[i + 1].ToString();
                    }
                    else
                    {
                        sEndLeftTime[i] = endLeftTime[i + 1].ToString();
                    }
                }
                _txtEndTime.text = OTManager.Get("seven_activity_date_count_down", new string[] { endLeftTime[0].ToString(), sEndLeftTime[0], sEndLeftTime[1], sEndLeftTime[2] });
            }
            else
            {
                _txtEndTime.text = OTManager.Get("gui_tips_7_day_end");
            }
            // This branch has no else, so once the finish time passes, the finish label keeps the
            // last text it was given.
            if (finishLeftSeconds > 0)
            {
                int[] finishLeftTime = TimeManager.instance.CalculateCountDown(finishLeftSeconds);
                string[] sFinishLeftTime = new string[3];
                for (int i = 0; i < 3; i++)
                {
                    if (finishLeftTime[i + 1] < 10)
                    {
                        sFinishLeftTime[i] = "0" + finishLeftTime[i + 1].ToString();
                    }
                    else
                    {
                        sFinishLeftTime[i] = finishLeftTime[i + 1].ToString();
                    }
                }
                _txtFinishTime.text = OTManager.Get("seven_activity_date_count_down", new string[] { finishLeftTime[0].ToString(), sFinishLeftTime[0], sFinishLeftTime[1], sFinishLeftTime[2] });
            }
        }
    }

    /// <summary>
    /// Runs until StopAllCoroutines in _Dispose, and recomputes both labels from the current system
    /// time every second.
    /// </summary>
    IEnumerator _CountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            _UpdateActivityTime();
        }
    }
}
