/*
 * ScriptableObject asset pairing each litegral value with a GoodsSpec list.
 */
using UnityEngine;


public class LimitedRewardTpl : ScriptableObject
{
    public LimitedRewardTplItem[] tpls;
}


[System.Serializable]
public class LimitedRewardTplItem
{
    public int litegral;
    public GoodsSpec[] goods;
}
