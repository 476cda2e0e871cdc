/*
 * ScriptableObject asset storing task rows linked by prev_id and next_id: text, award points and
 * exp, GoodsSpec awards, VIP awards as progress-keyed NewActivityRewardSpec, event type, params
 * and values, min_level and goto types.
 */
using System;
using UnityEngine;
public class TaskTpl : ScriptableObject
{
    public Tasklist[] tpls;
}

[Serializable]
public class Tasklist
{
    public int task_id;
    public int type;
    public byte auto_trigger;
    public string name;
    public string desc;
    public string content_desc;
    public int award_points;
    public GoodsSpec[] awardsGoods;
    public NewActivityRewardSpec[] vipAwardsGoods;
    public int award_exp;
    public string iocn;
    public int event_type;
    public string event_params;
    public int[] event_value;
    public int prev_id;
    public int next_id;
    public int min_level;
    public int unshow_type;
    public int[] goto_type;
}
