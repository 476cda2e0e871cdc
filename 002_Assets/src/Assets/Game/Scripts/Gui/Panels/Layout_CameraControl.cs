/*
 * Holds serializable camera presets per view type, each with field of view, clip planes,
 * placement, and objects to switch on or off. The component also keeps scene-wide lists of such
 * objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Layout_CameraControl : MonoBehaviour
{
    public List<GameObject> activeObjects;

    public List<GameObject> inactiveObjects;

    public List<CameraData>  cameraData;
}

[Serializable]
public class CameraData
{
    /// <summary>
    /// Many names are aliases of the four base values. For example, UI and MAP both equal Town (0)
    /// and BattleView equals None (1), so these names cannot be told apart once serialized.
    /// </summary>
    public enum Type
    {
        Town = 0,
        None = 1,
        Dota = 2,
        Login = 3,
        City = Town, MAP = Town, Normal = Town, TownNormal = Town, Townui = Town, DontKnow = Town, NoHero = Town, main = Town,
        interpedition = Town, UI = Town, DEFALUT = Town, BattleView = None, DOTA = Dota, STATIC = Login,
    }

    public Type type;

    /// <summary>
    /// 视野范围
    /// </summary>
    public float fieldOfView;

    /// <summary>
    /// 近裁剪范围
    /// </summary>
    public float nearClipPlane;

    /// <summary>
    /// 远裁剪范围
    /// </summary>
    public float farClipPlane;

    /// <summary>
    /// 位置
    /// </summary>
    public Vector3 position;

    /// <summary>
    /// 角度
    /// </summary>
    public Vector3 rotation;

    public List<GameObject> activeObjects;

    public List<GameObject> inactiveObjects;

}
