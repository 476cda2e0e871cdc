/*
 * ScriptableObject asset storing one row per turn, keyed by tplID and tied to a chapter by
 * chapter_id. Rows link through pre_turn, a string, and next_turn, an int. Rewards, backgrounds,
 * music, the three orders with their energy and most hero limits are kept as raw strings for
 * callers to parse.
 */
using System;
using UnityEngine;

public class TurnTpl : ScriptableObject
{
    public TurnTplItem[] tpls;
}

[Serializable]
public class TurnTplItem
{
    public int tplID;
    public int chapter_id;
    public string name;
    public string desc;
    public string icon;
    public string rewards;
    public string wipeRewards;
    public int otherRewards;
    public int maxTimes;
    public int canRepeat;
    public int vit;
    public int lose_vit;
    public int heroExp;
    public string bgs;
    public string musics;
    public string order0;
    public string order1;
    public string order2;
    public string order0Energy;
    public string order1Energy;
    public string order2Energy;
    public string pre_turn;
    public int next_turn;
    public int difficulty;
    public string heroTypeLimit;
    public int heroCountLimit;
    public int heroLevelLimit;
    public string heroLimit;
    public string playerEnergy;
}
