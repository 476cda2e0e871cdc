/*
 * Asset holding rows of level and next_exp values for hero levelling.
 */
using UnityEngine;

public class HeroLvupTpl : ScriptableObject
{ 
	public HeroLvupTplItem[] tpls;
}

[System.Serializable]
public class HeroLvupTplItem
{
	public int id;
	public int level;
	public int next_exp;
}
