/*
 * ScriptableObject asset mapping hero_id to a BG number, which GetBgType returns as HeroBgType
 * through a direct cast.
 */
using UnityEngine;
using System;

public class HeroBgTpl : ScriptableObject
{
    public HeroBgTplItem[] tpls;
}

[Serializable]
public class HeroBgTplItem
{
    public int hero_id;
    public int BG;
    public HeroBgType GetBgType
    {
        get
        {
            return (HeroBgType)BG;
        }
    }
}
