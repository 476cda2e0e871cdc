/*
 * Keeps the client's list of running activities as the server reports them, and answers the UI's
 * questions about which rewards can be claimed. Init registers three protocol handlers and Clear
 * removes the same three; both start from an empty list. The list handler replaces the whole list,
 * while the update handler inserts, replaces or drops single entries. After either change the list
 * is re-sorted and EVENT_UPDATE_NEW_ACTIVITY is dispatched. The query methods pair each entry with
 * its template row through GetActivityCfg and test it with IsAnyRewardsCanClaim.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

#endregion

public class NewActivityManager : IManager
{
    /// <summary>
    /// The static field initializer builds the first instance while _instance is still null, so
    /// that call succeeds; any later `new` throws, and callers must go through instance.
    /// </summary>
    public NewActivityManager()
    {
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get NewActivityManger.");
        }
    }

    /// <summary>
    /// Client copy of one server activity record; pickedRewards holds the progress thresholds
    /// already claimed, and receivedSeconds is the TimeManager clock reading taken when the record
    /// arrived, stored beside the server's leftSeconds.
    /// </summary>
    public class GoingActivity
    {
        public int id;
        public byte status;
        public int progress;
        public int leftSeconds;
        public List<int> pickedRewards;
        public int receivedSeconds;
    }

    public enum ActivityIfShowTips
    {
        ACTIVITY_IF_SHOW_TIPS_NOT_SHOW = 0,
        ACTIVITY_IF_SHOW_TIPS_SHOW = 1
    }

    /// <summary>
    /// Server-side activity states; FINISHED is the one this class acts on, dropping such entries
    /// on update and blocking claims for them.
    /// </summary>
    public enum ActivityStatus
    {
        INIT = 0,
        PRE_TRIGGER = 1,
        GOING = 2,
        ALL_CONTENT_FINISHED = 3,
        FINISHED = 4
    }


    /// <summary>
    /// Dispatched with the manager as sender after every successful list or update message, once
    /// the list has been re-sorted.
    /// </summary>
    public const string EVENT_UPDATE_NEW_ACTIVITY = "EVENT_UPDATE_NEW_ACTIVITY";

    #region fields

    /// <summary>
    /// Kept ordered by template sort value descending, then by id ascending.
    /// </summary>
    private List<GoingActivity> _activityList = new List<GoingActivity>();

    #endregion

    #region properties

    private static NewActivityManager _instance = new NewActivityManager();

    public List<GoingActivity> activityList
    {
        get { return _activityList; }
        set { _activityList = value; }
    }

    #endregion

    #region methods

    public static NewActivityManager instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// The list and claim handlers use different registration calls (static AddListener versus the
    /// instance's AddProtocolListent), and Clear mirrors each one with its matching remove call.
    /// </summary>
    public void Init()
    {
        activityList = new List<GoingActivity>();

        ProtocolManager.AddListener<PtAction<UpdateActivityDown[]>>((int) ProtocolConfig.Code.ACTIVITYACTIVITY_LIST, _OnActivityListDown);
        ProtocolManager.AddListener<PtAction<UpdateActivityDown[]>>((int)ProtocolConfig.Code.ACTIVITYACTIVITY_UPDATE, _OnUpdateActivityDown);
        ProtocolManager.instance.AddProtocolListent<PtAction<ClaimActivityRewardsDown>>((int) ProtocolConfig.Code.ACTIVITYCLAIM_REWARDS, _OnClaimRewardsDown);
    }

    public void Clear()
    {
        activityList = new List<GoingActivity>();

        ProtocolManager.RemoveListener<PtAction<UpdateActivityDown[]>>((int)ProtocolConfig.Code.ACTIVITYACTIVITY_LIST, _OnActivityListDown);
        ProtocolManager.RemoveListener<PtAction<UpdateActivityDown[]>>((int)ProtocolConfig.Code.ACTIVITYACTIVITY_UPDATE, _OnUpdateActivityDown);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<ClaimActivityRewardsDown>>((int) ProtocolConfig.Code.ACTIVITYCLAIM_REWARDS, _OnClaimRewardsDown);
    }

    /// <summary>
    /// Returns true on the first entry with an unclaimed reward; an empty list gives false.
    /// </summary>
    public bool IsAnyActivityCanClaim()
    {
        foreach (GoingActivity activity in activityList)
        {
            if (IsAnyRewardsCanClaim(activity))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsAnyNewActivityCanClaim()
    {
        foreach (GoingActivity activity in activityList)
        {
            Activity cfg = GetActivityCfg(activity.id);
            if (cfg.activityType == (int) Activity.ActivityType.NEW_ACTIVITY)
            {
                if (IsAnyRewardsCanClaim(activity))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts only seven-day activities whose 1-based start day has been reached: if OpenServerDay
    /// is 2, entries whose startTime[0] is 1, 2 or 3 qualify.
    /// </summary>
    public bool IsAnySevenActivityCanClaim()
    {
        foreach (GoingActivity activity in activityList)
        {
            Activity cfg = GetActivityCfg(activity.id);
            if (cfg.activityType == (int) Activity.ActivityType.SEVEN)
            {
                if (cfg.startTime[0] <= TimeManager.instance.OpenServerDay + 1)
                {
                    if (IsAnyRewardsCanClaim(activity))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// dayIndex is 0-based and startTime[0] is 1-based, so dayIndex 0 matches startTime[0] == 1.
    /// </summary>
    public bool IsSevenActivityCanClaimOfTheDay(int dayIndex)
    {
        foreach (GoingActivity activity in activityList)
        {
            Activity cfg = GetActivityCfg(activity.id);
            if (cfg.activityType == (int) Activity.ActivityType.SEVEN)
            {
                if (cfg.startTime[0] == dayIndex + 1)
                {
                    if (IsAnyRewardsCanClaim(activity))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Both indexes are shifted by one to match the 1-based config values: dayIndex 2 with
    /// typeIndex 0 matches startTime[0] == 3 and activityChildType == 1.
    /// </summary>
    public bool IsSevenActivityCanClaimOfTheDayAndType(int dayIndex, int typeIndex)
    {
        foreach (GoingActivity activity in activityList)
        {
            Activity cfg = GetActivityCfg(activity.id);
            if (cfg.activityType == (int) Activity.ActivityType.SEVEN && cfg.startTime[0] == dayIndex + 1 &&
                cfg.activityChildType == typeIndex + 1)
            {
                if (IsAnyRewardsCanClaim(activity))
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Counts NEW_ACTIVITY entries whether or not anything in them can be claimed.
    /// </summary>
    public int getNewActivitysCount()
    {
        int counts = 0;
        foreach (var activity in activityList)
        {
            Activity cfg = GetActivityCfg(activity.id);
            if (cfg.activityType == (int)Activity.ActivityType.NEW_ACTIVITY)
            {
                counts++;
            }
        }
        return counts;
    }

    /// <summary>
    /// Uses only the first seven-day entry in list order; rewardsEndTime is read as day, hour,
    /// minute, second with a 1-based day. With {7, 12, 0, 0}, seconds is 6 days plus 12 hours.
    /// currSeconds is the open-server time shifted by the time zone and reduced to its offset
    /// within one day. Returns 0 when the list has no seven-day entry.
    /// </summary>
    public int GetSevenDayFinishTime()
    {
        foreach (GoingActivity activity in activityList)
        {
            Activity cfg = GetActivityCfg(activity.id);
            if (cfg.activityType == (int) Activity.ActivityType.SEVEN)
            {
                int seconds = (cfg.rewardsEndTime[0]-1) * Activity.SECONDS_IN_1_DAY + cfg.rewardsEndTime[1] * Activity.SECONDS_IN_1_HOUR +
                              cfg.rewardsEndTime[2] * Activity.SECONDS_IN_1_MIN + cfg.rewardsEndTime[3];
                int currSeconds = (TimeManager.instance.OpenServerTime + TimeManager.instance.CurTimeZone * Activity.SECONDS_IN_1_HOUR) % Activity.SECONDS_IN_1_DAY;
                return seconds - currSeconds;
            }
        }
        return 0;
    }

    /// <summary>
    /// A reward counts when the activity is not FINISHED, progress is nonzero, the reward's
    /// threshold has been reached and is not in pickedRewards, and the reward type needs a manual
    /// claim. Example: progress 5, thresholds 3, 5 and 10, picked {3} gives true through the 5
    /// threshold. An unknown template id gives false.
    /// </summary>
    public bool IsAnyRewardsCanClaim(GoingActivity going)
    {
        Activity cfg = GetActivityCfg(going.id);
        if (cfg != null)
        {
            foreach (var reward in cfg.rewards)
            {
                if (going.status != (int) ActivityStatus.FINISHED && going.progress != 0 && reward.progress <= going.progress && !going.pickedRewards.Contains(reward.progress) && IsNeedHandRewards(cfg))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsNeedHandRewards(Activity activity)
    {
        return IsNeedHandRewards((int) activity.rewardsType);
    }

    /// <summary>
    /// Only reward types 1, 4 and 6 count here; rewards of any other type never make
    /// IsAnyRewardsCanClaim return true.
    /// </summary>
    public bool IsNeedHandRewards(int rewardsType)
    {
        return rewardsType == 1 ||
               rewardsType == 4 ||
               rewardsType == 6;
    }

    /// <summary>
    /// Linear search of the template table; returns null when no row has this activityId.
    /// </summary>
    public Activity GetActivityCfg(int id)
    {
        Activity cfg = Array.Find(TPLManager.instance.newActivityTplItems, (Activity e) => e.activityId == id);
        return cfg;
    }

    /// <summary>
    /// Returns null when the server has sent no entry with this id.
    /// </summary>
    public GoingActivity GetActivity(int id)
    {
        return activityList.Find(e => e.id == id);
    }

    /// <summary>
    /// Full replacement: the list is cleared first, every record is copied, including FINISHED
    /// ones, and all records share one receipt timestamp. On an error code the list is left
    /// unchanged and no event fires.
    /// </summary>
    private void _OnActivityListDown(int errCode, UpdateActivityDown[] downs)
    {
        if (errCode == (int)Protocol.GlobalError.NONE)
        {
            activityList.Clear();

            int currSeconds = (int)TimeManager.instance.GetTimeInterval((long)ProtocolConfig.TimeType.SECONDS);
            foreach (var down in downs)
            {
                List<int> list = new List<int>();
                foreach (int reward in down.pickedRewards)
                {
                    list.Add(reward);
                }
                activityList.Add(new GoingActivity{id = down.id, leftSeconds = down.leftSeconds, pickedRewards = list, progress = down.progress, status = down.status, receivedSeconds = currSeconds});
            }
            // Negating sort turns the ascending comparison into descending order. For example,
            // sort 3 comes before sort 1, and when sort values are equal, id 12 comes before id
            // 15.
            activityList.Sort(((e1, e2) =>
            {
                Activity cfg1 = GetActivityCfg(e1.id);
                Activity cfg2 = GetActivityCfg(e2.id);
                if (cfg1.sort != cfg2.sort)
                {
                    return (-GetActivityCfg(e1.id).sort).CompareTo(-GetActivityCfg(e2.id).sort);
                }
                else
                {
                    return e1.id.CompareTo(e2.id);
                }
            }));
            EventManager.instance.DispatchEvent(instance, EVENT_UPDATE_NEW_ACTIVITY);
        }
    }

    /// <summary>
    /// On a SUCCESS result a hint is shown. For any other result, the handler finds the template
    /// reward row whose progress equals down.proccess and shows its items as (goodsId, num) pairs
    /// in an alert panel. A non-NONE error code only logs.
    /// </summary>
    private void _OnClaimRewardsDown(int errCode, ClaimActivityRewardsDown down)
    {
        if (errCode == (int)Protocol.GlobalError.NONE)
        {
            Log.Debug("success to claimed rewards!");
            if (down.result == (int)Protocol.ClaimActivityResult.SUCCESS)
            {
                Hint.Show(OTManager.Get("new_activity_rewards_have_been_sent"));
            }
            else
            {
                GoodsSpec[] items = Array.Find(instance.GetActivityCfg(down.activityId).rewards, item => item.progress == down.proccess).items;
                List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
                for (int i = 0; i < items.Length; i++)
                {
                    list.Add(new KeyValuePair<int, int>(items[i].goodsId, items[i].num));
                }
                GameObject go = Pool.GetUI("GUI_AlertPanel");
                go.GetComponent<AlertPanel>().SetAlertInfo(OTManager.Get("new_activity_rewards_have_claimed"), list, null, null, null);
            }
            return;
        }
        Log.Debug("failed to claim rewards!");
    }

    /// <summary>
    /// Incremental merge: an existing entry is removed and appended again with the new data unless
    /// the update says FINISHED, in which case it simply disappears. Unknown ids are appended
    /// unless already FINISHED. The sort after the loop restores the order.
    /// </summary>
    private void _OnUpdateActivityDown(int errcode, UpdateActivityDown[] downs)
    {
        if (errcode == (int)Protocol.GlobalError.NONE)
        {
            int currSeconds = (int)TimeManager.instance.GetTimeInterval((long)ProtocolConfig.TimeType.SECONDS);
            foreach(UpdateActivityDown down in downs)
            {
                if (activityList.Exists(m => m.id == down.id))
                {
                    // RemoveAll also clears any duplicate entries with the same id before the
                    // single replacement is added.
                    activityList.RemoveAll(m => m.id == down.id);
                    if (down.status != (int) ActivityStatus.FINISHED)
                    {
                        List<int> list = new List<int>();
                        foreach (int reward in down.pickedRewards)
                        {
                            list.Add(reward);
                        }
                        activityList.Add(new GoingActivity { id = down.id, leftSeconds = down.leftSeconds, pickedRewards = list, progress = down.progress, status = down.status, receivedSeconds=currSeconds});
                    }
                }
                else
                {
                    if (down.status != (int)ActivityStatus.FINISHED)
                    {
                        List<int> list = new List<int>();
                        foreach (int reward in down.pickedRewards)
                        {
                            list.Add(reward);
                        }
                        activityList.Add(new GoingActivity { id = down.id, leftSeconds = down.leftSeconds, pickedRewards = list, progress = down.progress, status = down.status, receivedSeconds = currSeconds});
                    }
                }
            }

            activityList.Sort(((e1, e2) =>
            {
                Activity cfg1 = GetActivityCfg(e1.id);
                Activity cfg2 = GetActivityCfg(e2.id);
                if (cfg1.sort != cfg2.sort)
                {
                    return (-GetActivityCfg(e1.id).sort).CompareTo(-GetActivityCfg(e2.id).sort);
                }
                else
                {
                    return e1.id.CompareTo(e2.id);
                }
            }));
            EventManager.instance.DispatchEvent(instance, EVENT_UPDATE_NEW_ACTIVITY);
        }
    }

    #endregion
}
