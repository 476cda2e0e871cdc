/*
 * ScriptableObject asset storing activity rows: names, icon and text, start, end and reward-end
 * times as int arrays, and a list of NewActivityRewardSpec entries, each pairing a progress value
 * with GoodsSpec items.
 */
using UnityEngine;

public class ActivityTpl : ScriptableObject
{
    public Activity[] tpls;
}

[System.Serializable]
public class Activity
{
    public enum ActivityType { NEW_ACTIVITY = 1, SEVEN = 2 } // NewActivityPanel lists type 1, SevenDayPanel type 2
    /// <summary>
    /// Seconds per minute, hour and day as ints for time arithmetic; a day is 24 × 3600 = 86400.
    /// </summary>
    public const int SECONDS_IN_1_MIN = 60;
    public const int SECONDS_IN_1_HOUR = 3600;
    public const int SECONDS_IN_1_DAY = 86400;
    public int activityId;
    public string activityName;
    public string activityIcon;
    public byte ifShowTips;
    public int[] startTime;
    public int[] endTime;
    public int[] rewardsEndTime;
    public byte rewardsType;
    public NewActivityRewardSpec[] rewards;
    public string activityDesc;
    public string conditionDesc;
    public string progressDesc;
    public string rewardsDesc;
    public int sort;
    public int gotoType;
    public int activityType;
    public int activityChildType;

}

[System.Serializable]
public class NewActivityRewardSpec
{
    public int progress;
    public GoodsSpec[] items;
}
