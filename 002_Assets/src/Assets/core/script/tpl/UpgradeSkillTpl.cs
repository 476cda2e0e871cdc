/*
 * ScriptableObject asset storing skill upgrade rows per skill position and highest level, each
 * with a base cost and a variable; UpgradeSkillCostItem adds a lowest level.
 */
using UnityEngine;
using System;


public class UpgradeSkillTpl : ScriptableObject
{
    public UpgradeSkillTplItem[] tpls;
}

[Serializable]
public class UpgradeSkillTplItem
{
    public byte skill_position;
    public int skill_level_highest;
    public int base_cost;
    public int variable;
}

[Serializable]
public class UpgradeSkillCostItem : UpgradeSkillTplItem
{
    public int skill_level_lowest;
}
