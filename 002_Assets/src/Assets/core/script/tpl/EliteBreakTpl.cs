/*
 * ScriptableObject asset mapping each break_num to a diamond amount.
 */
using UnityEngine;

public class EliteBreakTpl : ScriptableObject
{
    public EliteBreakTplItem[] tpls;
}
[System.Serializable]
public class EliteBreakTplItem
{
    public int break_num;
    public int diamond;
}
