/*
 * ScriptableObject asset storing day rows with a QTE probability and flash card ids.
 */
using UnityEngine;
using System;

public class SevenDaysTpl : ScriptableObject
{
    public SevenDaysTplItem[] tpls;
}
[Serializable]
public class SevenDaysTplItem
{
    public int id;
    public int qteProbability;
    public int[] flashCardIds;
}
