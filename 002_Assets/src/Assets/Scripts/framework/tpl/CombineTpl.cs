/*
 * ScriptableObject asset storing rows that pair an id with an int array of equipments.
 */
using UnityEngine;
using System;

public class CombineTpl : ScriptableObject
{
    public CombineEntity[] tpls;
}

[Serializable]
public class CombineEntity
{
    public int id;
    public int[] equipments;
}
