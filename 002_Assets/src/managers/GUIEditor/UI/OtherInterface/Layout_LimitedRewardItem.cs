/*
 * Reward row layout with a rank label, a best sprite, and two reward objects with matching count
 * labels.
 */
using UnityEngine;

public class Layout_LimitedRewardItem : MonoBehaviour {

    public UISprite imgSpBest;
    public UILabel txtRank;
    public GameObject reward1;
    public GameObject reward2;
    public UILabel rewardNum1;
    public UILabel rewardNum2;
}
