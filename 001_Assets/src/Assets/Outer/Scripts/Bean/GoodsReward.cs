/*
 * Serializable pair of a goods id and a num value.
 */
using System;

[Serializable]
public class GoodsReward {
    public int goodsId;
    public int num;
}
