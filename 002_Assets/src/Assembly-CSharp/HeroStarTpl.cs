/*
 * Asset holding per-hero star rows: stat growth per star and the soul stone and cost values.
 */
using UnityEngine;

public class HeroStarTpl : ScriptableObject
{
	public HeroStarTplItem[] tpls;
}

[System.Serializable]
public class HeroStarTplItem
{
	public int tplID;
	public int star;
	public int strengthGrowup;
	public int intelligenceGrowup;
	public int agilityGrowup;
	public int needSoulStone;
	public int stone_id;
	public int cost;
}
