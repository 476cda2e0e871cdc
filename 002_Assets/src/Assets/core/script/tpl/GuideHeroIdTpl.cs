/*
 * ScriptableObject asset holding a plain list of int hero ids.
 */
using System.Reflection.Emit;
using UnityEngine;
using System;

public class GuideHeroIdTPl : ScriptableObject
{
    public GuideHeroIdTPlItem[] tpls;
}
[Serializable]
public class GuideHeroIdTPlItem
{
    public int id;
}
