/*
 * Holds one reward tier of one activity, with progress and claim state, as a list-row model.
 */
using UnityEngine;
using BytesProto;

public class SevenActivity
{
    public int activityId;
    public byte status;
    public NewActivityRewardSpec reward;
    public int leftSeconds;
    public int currentProgress;
    public bool isPicked;
    public int receivedSeconds;
}
