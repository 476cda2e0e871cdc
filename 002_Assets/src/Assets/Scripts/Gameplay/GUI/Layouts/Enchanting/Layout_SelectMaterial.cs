/*
 * Holds icon and frame sprites plus a TweenTransform reference.
 */
using UnityEngine;

public class Layout_SelectMaterial : MonoBehaviour {
    public UISprite imgIcon;
    public UISprite imgFrame;
    public TweenTransform tweenTs;
}
