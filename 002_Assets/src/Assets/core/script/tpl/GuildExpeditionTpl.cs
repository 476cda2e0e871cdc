/*
 * ScriptableObject asset pairing each bossName with an int array of referredHeroId values.
 */
using System;
using UnityEngine;


public class GuildExpeditionTpl : ScriptableObject
{
    public GuildExpeditionTplItem[] tpls;
}

[Serializable]
public class GuildExpeditionTplItem
{
    public string bossName;
    public int[] referredHeroId;
}
