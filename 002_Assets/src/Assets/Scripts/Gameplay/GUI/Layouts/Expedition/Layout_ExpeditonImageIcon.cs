/*
 * Holds a reward sprite, a count label and two more sprites; no methods.
 */
using UnityEngine;

public class Layout_ExpeditonImageIcon : MonoBehaviour {
    public UISprite pngReward;
    public UILabel txtRewardCount;
    public UISprite bgIocn;
    public UISprite sotne;
}
