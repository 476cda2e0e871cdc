/*
 * ScriptableObject asset mapping each VIP level to an introduction string.
 */
using System;
using UnityEngine;

public class VIPIntroductionTpl : ScriptableObject
{
    public VIPIntroduction[] tpls;
}

[Serializable]
public class VIPIntroduction
{
    public int Vip_Level;
    public string Vip_Introduction;
}
