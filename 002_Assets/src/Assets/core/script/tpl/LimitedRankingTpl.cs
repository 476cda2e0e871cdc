/*
 * ScriptableObject asset pairing each ranking with the GoodsSpec items listed for it.
 */
using UnityEngine;
using System;

public class LimitedRankingTpl : ScriptableObject
{
    public LimitedRankingTplItem[] tpls;
}

[Serializable]
public class LimitedRankingTplItem
{
    public int ranking;
    public GoodsSpec[] goodsSpecs;
}
