/*
 * Holds a reward sprite, a count label and two more sprite references.
 */
using UnityEngine;

public class Layout_ExpeditionGetRewardItem : MonoBehaviour {
    public UISprite pngReward;
    public UILabel txtRewardCount;
    public UISprite bgIocn;
    public UISprite sotne;
}
