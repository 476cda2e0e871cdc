/*
 * ScriptableObject asset pairing each level with the GoodsSpec items of its upgrade extra gift.
 */
using System;
using UnityEngine;

public class YellowVipUpgradeLvGiftTpl : ScriptableObject
{
    public YellowVipUpgradeLvGiftTplItem[] tpls;
}

[Serializable]
public class YellowVipUpgradeLvGiftTplItem
{
    public int level;
    public GoodsSpec[] upgradeExtGift;
}
