/*
 * ScriptableObject asset storing enemy rows: each names a turn_hero_id and hero_id with star,
 * grade and level, skill levels as a string, an isBoss value kept as an int, one flat add_ bonus
 * per combat stat, and a drop_item string.
 */
using System;
using UnityEngine;

public class TurnEnemyTpl : ScriptableObject
{
    public TurnEnemyTplItem[] tpls;
}

[Serializable]
public class TurnEnemyTplItem
{
    public int turn_hero_id;
    public int hero_id;
    public int star;
    public int grade;
    public int level;
    public string skillLvs;
    public int isBoss;
    public int add_maxMaxEnergy;
    public int add_maxHp;
    public int add_attack;
    public int add_magic;
    public int add_defense;
    public int add_antiMagic;
    public int add_phyCrit;
    public int add_magicCrit;
    public int add_dodge;
    public int add_phyPen;
    public int add_magicPen;
    public int add_vampire;
    public int add_cure;
    public int add_attackSpeed;
    public int add_energyCostDec;
    public int add_moveSpeed;
    public string drop_item;
}
