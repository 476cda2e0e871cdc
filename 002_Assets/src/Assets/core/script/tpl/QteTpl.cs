/*
 * ScriptableObject asset storing QTE rows; probability, hurt, effects, audio and rules are kept as
 * strings prefixed str_, while counts and times are ints prefixed num_, so callers parse the
 * strings themselves.
 */
using UnityEngine;
using System;

public class QteTpl : ScriptableObject
{
    public QteTplItem[] tpls;
}
[Serializable]
public class QteTplItem
{
    public int id;
    public string str_qte_name;
    public string str_probability;
    public int num_times;
    public string str_hurt;
    public string str_super_hurt;
    public string str_fx_idle;
    public string str_fx_qte;
    public string str_fx_hit;
    public int num_qte_time;
    public int num_hit_time;
    public string str_idle_audio;
    public string str_qte_audio;
    public string str_hit_audio;
    public string str_special_rule;
    public string str_gain_rule;
    public string str_desc;//描述
    public string str_icon; //图标编号
}
