/*
 * Asset table of stamina exchange rows with diamond, phy_strength and vip values.
 */
using UnityEngine;
using Basic;

public class PhyStrengthExchange : ScriptableObject
{
    public PhyStrengthExchangeItem[] tpls;
}

[System.Serializable]
public class PhyStrengthExchangeItem
{
    public int id;

    public int diamond;

    public int phy_strength;

    public int vip;
}
