/*
 * ScriptableObject asset holding, for each Language, three string lists nameA, nameB and nameC.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerNameTpl : ScriptableObject
{
    public NameElement[] tpls;
}
[System.Serializable]
public class NameElement
{
    public Language language;
    public List<string> nameA;
    public List<string> nameB;
    public List<string> nameC;
}
