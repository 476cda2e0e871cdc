/*
 * Serializable activity record: id, name, start and end time arrays, reward type and specs, plus
 * four display texts.
 */
using System;

[Serializable]
public class Activity{
	public int activityId;
    public string activityName;
    public int[] startTime;
    public int[] endTime;
    public byte rewardsType;
    public NewActivityRewardSpec[] rewards;
    public string activityDesc;
    public string conditionDesc;
    public string progressDesc;
    public string rewardsDesc;
}
