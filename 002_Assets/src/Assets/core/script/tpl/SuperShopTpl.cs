/*
 * ScriptableObject asset storing an icon and info string per shopType byte.
 */
using System;
using UnityEngine;

public class SuperShopTpl : ScriptableObject
{
    public SuperShopTplItem[] tpls;
}

[Serializable]
public class SuperShopTplItem
{
    public byte shopType;
    public string icon;
    public string info;
}
