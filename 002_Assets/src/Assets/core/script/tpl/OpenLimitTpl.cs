/*
 * ScriptableObject asset storing function-open rows keyed by string id, with type, description,
 * open level, icon and a canShowFunctionOpen byte.
 */
using System;
using UnityEngine;

public class OpenLimitTpl : ScriptableObject
{
    public OpenLimitTplItem[] tpls;
}

[Serializable]
public class OpenLimitTplItem
{
    public string id;
    public int type;
    public string des;
    public int openlevel;
    public string icon;
    public byte canShowFunctionOpen;
}
