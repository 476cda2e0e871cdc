/*
 * ScriptableObject asset storing one row per player level with its exp, add_ps, physical strength
 * cap and hero_max_lv.
 */
using UnityEngine;
using System;

public class PlayerLevelUpTpl : ScriptableObject
{
    public PlayerLevelUpTplItem[] tpls;
}
[Serializable]
public class PlayerLevelUpTplItem
{
    public int level;
    public int exp;
    public int add_ps;
    public int physical_strength_max;
    public int hero_max_lv;
}
