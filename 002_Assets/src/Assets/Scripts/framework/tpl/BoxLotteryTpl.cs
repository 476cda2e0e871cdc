/*
 * ScriptableObject asset storing lottery box rows with id, byte type and content string.
 */
using UnityEngine;
using System;

public class BoxLotteryTpl : ScriptableObject
{
    public BoxLotteryTplItem[] tpls;
}

[System.Serializable]
public class BoxLotteryTplItem
{
    public int id;
    public byte type;
    public string content;
}
