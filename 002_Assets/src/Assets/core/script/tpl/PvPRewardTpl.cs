/*
 * ScriptableObject asset listing reward bands, each a maxRank to minRank range with RewardInfo
 * item ids and counts; its array is named rewardItemList, not tpls.
 */
using System;
using UnityEngine;

public class PvPRewardTpl : ScriptableObject
{
    public RewardItem[] rewardItemList;
}
[Serializable]
public class RewardItem{
    public int maxRank;
    public int minRank;
    public RewardInfo[] rewardInfo;
}

[Serializable]
public class RewardInfo
{
    public int rewardItemId;
    public int rewardItemCount;
}
