using System;
using UnityEngine;

// A building of the holl (town) scene: the clickable object and its picture.
[Serializable]
public class BtnSet
{
    /// <summary>
    /// Serializable so both objects can be set per building in the inspector.
    /// </summary>
    public GameObject goBtn;
    public GameObject goImg;
}
