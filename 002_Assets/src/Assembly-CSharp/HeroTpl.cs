/*
 * Asset listing each hero template's display text, atlas icon, starting star and soul stones, and
 * base distances.
 */
using UnityEngine;

public class HeroTpl : ScriptableObject 
{
	public HeroTplItem[] tpls;
}

[System.Serializable]
public class HeroTplItem
{
	public int tplID;
	public int icon;	//icon index in atlas
	public int heroAtlas; //atlas id
	public string name;
	public string desc;
	public int queue;
    public int birthSoulStone;
    public int baseStar;
    public string faceBookHeroDes;
    public string faceBookHeroPicUrl;
	public int type;
	public int soulStoneTplID;
    public int baseMoveDistance;
    public int baseSuperActionDistance; 
}
