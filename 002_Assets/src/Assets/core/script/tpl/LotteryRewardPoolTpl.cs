/*
 * ScriptableObject asset listing reward pools, each an id with an array of goods ids.
 */
using UnityEngine;
using System;

public class LotteryRewardPoolTpl : ScriptableObject
{
    public LotteryRewardPoolTplItem[] tpls;
}

[Serializable]
public class LotteryRewardPoolTplItem
{
    public int id;
    public int[] goodsId;
}
