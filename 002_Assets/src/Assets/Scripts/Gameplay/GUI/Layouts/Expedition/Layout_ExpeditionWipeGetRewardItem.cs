/*
 * Holds a reward sprite, count and chapter labels, two more sprites and a Phalanx container.
 */
using UnityEngine;

public class Layout_ExpeditionWipeGetRewardItem : MonoBehaviour {
    public UISprite pngReward;
    public UILabel txtRewardCount;
    public UISprite bgIocn;
    public UISprite sotne;
    public UILabel txtChapterCount;
    public Phalanx phalanx;
}
