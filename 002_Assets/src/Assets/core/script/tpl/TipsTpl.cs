/*
 * ScriptableObject asset storing tip rows as an id with sender and content keys.
 */
using UnityEngine;
using System;

public class TipsTpl : ScriptableObject
{
    public TipsTplItem[] tpls;
}
[Serializable]
public class TipsTplItem
{
    public int id;
    public string senderKey;
    public string contentKey;
}
