/*
 * ScriptableObject asset storing flash card rows with display strings, a price, an idAfterBuy
 * value and a list of GoodsReward entries, each a goodsId with a num count.
 */
using UnityEngine;
using System;


public class FlashCardTpl : ScriptableObject
{
    public FlashCardTplItem[] tpls;
}

[Serializable]
public class FlashCardTplItem
{
    public int id;
    public int idAfterBuy;
    public string desc;
    public string name;
    public string func;
    public string bgId;
    public string fxName;
    public string iconId;
    public GoodsReward[] reward;
    public int price;
}

[Serializable]
public class GoodsReward
{
    public int goodsId;
    public int num;

}
