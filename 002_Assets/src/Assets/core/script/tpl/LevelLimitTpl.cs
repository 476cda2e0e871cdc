/*
 * ScriptableObject asset mapping string ids to a level.
 */
using System;
using UnityEngine;


public class LevelLimitTpl : ScriptableObject
{
    public LevelLimitTplItem[] tpls;
}

[Serializable]
public class LevelLimitTplItem
{
    public string id;
    public int level;
}
