/*
 * ScriptableObject asset storing chapter rows; each row points to its neighbours through
 * preChapter and nextChapter and carries open limits, costs, hero and drop data, several kept as
 * unparsed strings.
 */
using UnityEngine;
using System;

public class ChapterTpl : ScriptableObject
{
    public ChapterTplItem[] tpls;
}

[Serializable]
public class ChapterTplItem
{
    public int tplID;
    public int type;
    public string chaptersName;
    public string name;
    public int levelLimit;
    public string openDay;
    public int acitvityType;
    public int preChapter;
    public int nextChapter;
    public string referHeros;
    public string dropGoods;
    public int bossIcon;
    public int open_cost;
    public int cross_ext_reward;
}
