/*
 * ScriptableObject asset storing mine rows: main resource id with a speed array, lastTime, name,
 * type, backgrounds string and icon.
 */
using UnityEngine;
using System;

public class MineTpl : ScriptableObject
{
    public MineTplItem[] tpls;
}


[Serializable]
public class MineTplItem
{
    public int id;
    public int mainResId;
    public int[] mainResSpeed;
    public int lastTime;
    public string name;
    public int type;
    public string bgs;
    public string icon;
}
