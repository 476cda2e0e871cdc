/*
 * ScriptableObject asset storing activity reward rows of id, name and reward string.
 */
using UnityEngine;

public class ActivityReward : ScriptableObject
{
    public ActivityRewardItem[] tpls;
}

[System.Serializable]
public class ActivityRewardItem
{
    public int id;
    public string name;
    public string reward;
}
