/*
 * ScriptableObject asset giving, per vipLevel, three GoodsSpec gift lists: novice, daily and
 * yearly extra.
 */
using System;
using UnityEngine;

public class YellowVipTpl : ScriptableObject
{
    public YellowVipTplItem[] tpls;
}

[Serializable]
public class YellowVipTplItem
{
    public int vipLevel;
    public GoodsSpec[] noviceGift;
    public GoodsSpec[] dailyGift;
    public GoodsSpec[] yearVipExtGift;
}
