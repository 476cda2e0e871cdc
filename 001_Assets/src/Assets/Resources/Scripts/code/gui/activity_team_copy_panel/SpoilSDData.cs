/*
 * Plain data for one spoil's player application state and its per-item counts.
 */
using UnityEngine;
public class SpoilItemData {
    public int hasApplyID;
    public byte playerRank;
    public int goodID;
    public int spoilNum;
    public int applyNum;
}

public class SpoilData{
    public int goodID;
    public int spoilNum;
    public int applyNum;
}
