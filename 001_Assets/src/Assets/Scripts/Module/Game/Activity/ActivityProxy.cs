/*
 * Looks up activity reward lists from the reward templates, caching each raw reward string by
 * name, and sends the request for an activity type's level data.
 */
using System;
using System.Collections.Generic;
using Basic.Logic;
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class ActivityProxy : Proxy
{
    public static string NAME = "ActivityProxy";
    /// <summary>
    /// Caches the raw reward string per requested name; it is created fresh on every registration.
    /// </summary>
    Dictionary<string, string> _activityDic;
    public ActivityProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        _activityDic = new Dictionary<string, string>();
    }
    /// <summary>
    /// The name is matched to a template entry with case ignored, and that entry must exist. The
    /// reward string must be a bracketed, comma-separated integer list: "[10,20,30]" is trimmed to
    /// "10,20,30" and returned as 10, 20, 30. Any other token makes int.Parse throw. The cache key
    /// keeps the caller's casing.
    /// </summary>
    public List<int> GetActivityReward(string name)
    {
        if (!_activityDic.ContainsKey(name))
        {
            _activityDic.Add(name,
                Array.Find(TPLManager.instance.activityRewardTplItems, item => item.name.ToLower() == name.ToLower()).reward);
        }
        var strs = new List<string>(_activityDic[name].Trim(new[] { '[', ']' }).Split(','));
        return strs.ConvertAll(item => int.Parse(item));
    }
    public override void OnRemove() 
    { 
        base.OnRemove();
    }

    /// <summary>
    /// Sends protocol 27000 with the activity type id.
    /// </summary>
    public void SendToGetActivityLevelData(byte type)
    {
        ProtocolManager.Send(27000, new Get_copy_active_dataUp { type_id = type });
    }
}
