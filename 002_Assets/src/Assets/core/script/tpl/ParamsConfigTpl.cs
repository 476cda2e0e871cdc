/*
 * ScriptableObject asset storing config rows of numeric id, flag name and string value.
 */
using System;
using UnityEngine;

public class ParamsConfigTpl : ScriptableObject
{
    public ParamsConfigTplItem[] tpls;
}
[Serializable]
public class ParamsConfigTplItem
{
    public int id;
    public string flag;
    public string value;
}
