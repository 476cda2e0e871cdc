/*
 * ScriptableObject asset storing key and value string pairs.
 */
using UnityEngine;

public class ParamsTpl : ScriptableObject
{
    public ParamsTplItem[] tpls;
}
[System.Serializable]
public class ParamsTplItem
{
    public string key;
    public string value;

}
