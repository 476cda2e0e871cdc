/*
 * ScriptableObject asset giving the stone amount for each hero id and star.
 */
using UnityEngine;

public class HeroToStoneTpl : ScriptableObject
{
    public HeroToStone[] tpls;

}
[System.Serializable]
public class HeroToStone
{
    public int id;
    public int star;
    public int stone;
}
