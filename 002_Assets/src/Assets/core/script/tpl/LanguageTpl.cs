/*
 * ScriptableObject asset listing languages, each with id, name and icon.
 */
using UnityEngine;

public class LanguageTpl : ScriptableObject
{
    public LanguageTplItem[] tpls;
}
[System.Serializable]
public class LanguageTplItem
{
    public int id;
    public string name;
    public string icon;
}
