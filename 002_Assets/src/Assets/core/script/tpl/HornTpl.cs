/*
 * ScriptableObject asset storing horn rows with id, type, value, content text and description.
 */
using UnityEngine;
using System;

public class HornTpl : ScriptableObject
{
    public HornList[] tpls;
}

[Serializable]
public class HornList
{
    public int id;
    public int type;
    public int value;
    public string content;
    public string desc;
}
