using UnityEngine;

public class ActivityTpl : ScriptableObject
{
    public Activity[] tpls;
}

[System.Serializable]
public class Activity
{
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
