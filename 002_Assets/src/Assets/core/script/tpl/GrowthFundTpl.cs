/*
 * ScriptableObject asset storing growth fund rows linked by pre_id, each with level, VIP and
 * diamond requirements and per-level GoodsSpec rewards.
 */
using UnityEngine;
using System;

public class GrowthFundTpl : ScriptableObject {
	

	public GrowthFundTplItem[] tpls;
}

[Serializable]
public class GrowthFundTplItem
{
    public int id;
	public int pre_id;
	public int maximum_level;
	public int need_vip;
	public int need_diamonds;
	
    public GrowthFundRewardTplItem[] rewards;
}

[Serializable]
public class GrowthFundRewardTplItem
{
	public int level;
	public GoodsSpec[] items;
}
