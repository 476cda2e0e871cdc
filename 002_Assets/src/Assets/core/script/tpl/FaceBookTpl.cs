/*
 * ScriptableObject asset storing link rows by type: webLink, andriodLink, iosLink, a picture URL
 * and a description.
 */
using System;
using UnityEngine;

public class FaceBookConfigTpl : ScriptableObject
{
    public FaceBookConfigTplItem[] tpls;
}


[Serializable]
public class FaceBookConfigTplItem
{
    public int type;
    public string webLink;
    public string andriodLink;
    public string iosLink;
    public string picUrl;
    public string des;
}
