/*
 * Asset holding hero base stats per grade, plus six equip values, as a flat array of rows.
 */
using UnityEngine;

public class HeroGradeTpl : ScriptableObject 
{
	public HeroGradeTplItem[] tpls;
}

[System.Serializable]
public class HeroGradeTplItem
{
	/// <summary>
	/// Each row pairs a hero template id with a grade; the array itself does not stop two rows from
	/// sharing the same pair.
	/// </summary>
	public int tplID;
	public int grade;
	public int baseStrength;
    public int baseIntelligence;
    public int baseAgility;
    public int baseMaxHealth;
    public int baseMaxEnergy;
    public int baseAttack;
    public int baseDefense;
    public int baseMagic;
    public int baseAntiMagic;
    public int basePhyCrit;
    public int baseMagicCrit;
    public int baseHpSpeed;
    public int baseMpSpeed;
    public int basePhyPen;
    public int baseMagicPen;
    public int baseVampire;
    public int baseCure;
    public int baseDodge;
    public int baseEnergyCostDec;
    public int baseAttackDistance;
    public int baseAttackSpeed;
    public int baseMoveSpeed;
    public int equip_1;
    public int equip_2;
    public int equip_3;
    public int equip_4;
    public int equip_5;
    public int equip_6;
}
