/*
 * ScriptableObject asset with shared mine settings: open and hero level limits, energy recovery,
 * limit and price, assist team size and buy limits, most stored as bytes capped at 255.
 */
using UnityEngine;
using System;

public class MineCommonTpl : ScriptableObject
{
    public MineCommonTplItem[] tpls;
}

[Serializable]
public class MineCommonTplItem
{
    public int id;
    public byte openLevel;
    public byte heroLevelLimit;
    public int energyRecovery;
    public byte energyLimit;
    public byte atkEnergyRecovery;
    public byte assistTeamNum;
    public byte energyPrice;
    public byte earchBuyEnergyNum;
    public byte buyTimesLimit;
}
