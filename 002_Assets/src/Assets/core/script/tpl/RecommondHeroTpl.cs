/*
 * ScriptableObject asset storing recommended hero rows: type, heroId, origin, ability, intro and
 * situation text, partner ids and a realOrigin int.
 */
using UnityEngine;
using System;

public class RecommondHeroTpl : ScriptableObject
{
    public RecommodHeroTplItem[] tpls;
}

[Serializable]
public class RecommodHeroTplItem
{
    public int id;
    public byte type;
    public int heroId;
    public string origin;
    public string ability;
    public string intro;
    public string situation;
    public int[] partner;
    public int realOrigin;
}
