/*
 * ScriptableObject asset storing announcement rows: picture id and position, an AnnouncementType,
 * effect, isOpen as int, and begin and end times as strings.
 */
using UnityEngine;

public class AnnouncementTpl : ScriptableObject
{
    public AnnouncementTplItem[] tpls;
}

[System.Serializable]
public class AnnouncementTplItem
{
    public int id;
    public string pic_id;
    public int pic_position;
    public AnnouncementType type;
    public string effect;
    public int isOpen;
    public string begintime;
    public string endtime;
}
