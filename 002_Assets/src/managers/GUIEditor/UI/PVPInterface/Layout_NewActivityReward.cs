/*
 * Reward row layout with a claim button, a claimed flag, a description and a rewards box.
 */
using UnityEngine;

public class Layout_NewActivityReward : MonoBehaviour
{
    public UIButton claimBtn;
    public UISprite claimedFlag;
    public UILabel descLabel;
    public PhalanxBox rewards;
}
