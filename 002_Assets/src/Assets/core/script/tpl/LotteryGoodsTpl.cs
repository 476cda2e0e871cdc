/*
 * ScriptableObject asset storing lottery goods rows: type bytes, name and description, cost type
 * and amount, goods count, cooldown, icon, buy info, a reward id and two pool id arrays.
 */
using UnityEngine;
using System;

public class LotteryGoodsTpl : ScriptableObject
{
    public LotteryGoodsTplItem[] tpls;
}

[Serializable]
public class LotteryGoodsTplItem
{
    public int id;
    public byte superType;
    public byte type;
    public string name;
    public string desc;
    public byte costType;
    public int rewardId;
    public int costNum;
    public int goodsNum;
    public int cooldown;
    public string icon;
    public string buyInfo;
    public int[] poolIda;
    public int[] poolIdb;
}
