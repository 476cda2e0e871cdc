/*
 * ScriptableObject asset storing the goods table: each GoodsEntity carries names, icon and
 * descriptions, type and subtype, sell price, quality, event id and value, a dungeon array,
 * forging materials with cost, enchanting exp, equipments and expiry data. GoodsSpec, a goodsId
 * with a num count, is the item-and-amount shape many other tables reuse.
 */
using UnityEngine;
using System;

public class GoodsTpl : ScriptableObject
{
    public GoodsEntity[] tpls;
}

[Serializable]
public class GoodsEntity
{
    public int id;
    public string goods_name;
    public string icon;
    public string desc1;
    public string desc2;
    public int type;
    public int subtype;    
    public int sell_price;
	public int quality;
    public int event_id;
    public int event_value;
    public string part;
    public int[] dungeon;
    public GoodsSpec[] forgingMaterials;
    public int forgingCost;
    public int enchantingExp;
    public int[] equipments;
    public byte expire_type;
    public int[] expire_time;
}

[Serializable]
public class StrengthenMaterials
{
    public int materialId;
    public int materialNum;
}

[Serializable]
public class GoodsSpec
{
    public int goodsId;
    public int num;
}
