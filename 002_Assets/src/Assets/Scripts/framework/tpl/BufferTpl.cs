/*
 * ScriptableObject asset storing rows that pair a name with a param string.
 */
using UnityEngine;

public class BufferTpl : ScriptableObject
{
    public BufferTplItem[] tpls;

}

[System.Serializable]
public class BufferTplItem
{
    public string name;
    public string param;
}
