/*
 * ScriptableObject asset storing skin rows with price, expiry type and times, hero id and name.
 */
using System;
using UnityEngine;

public class SkinTpl : ScriptableObject
{
    public SkinCommodity[] tpls;
}
[Serializable]
public class SkinCommodity
{
    public int skin_id;
    public int price;
    public byte expire_type;
    public int[] expire_time;
    public int hero_id;
    public string skinName;
}
