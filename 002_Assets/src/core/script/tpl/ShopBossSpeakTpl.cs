/*
 * ScriptableObject asset storing speak lines keyed by commodity id, shop type and speak type.
 */
using System;
using UnityEngine;

public class ShopBossSpeakTpl : ScriptableObject
{
    public ShopBossSpeakTplItem[] tpls;
}
[Serializable]
public class ShopBossSpeakTplItem
{
    public int commodity_id;
    public int shop_type;
    public int speak_type;
    public string speak;
}
