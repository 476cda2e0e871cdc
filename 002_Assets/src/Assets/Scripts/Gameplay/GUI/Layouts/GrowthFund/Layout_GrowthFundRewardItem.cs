/*
 * Holds a reward entry's normal and advanced claim buttons with their labels, a reward label, two
 * box containers and two percentage labels; no methods.
 */
using UnityEngine;

public class Layout_GrowthFundRewardItem : MonoBehaviour
{
    public UIButton btnGetNormal;
    public UILabel txtGetNormal;

    public UIButton btnGetAdvanced;
    public UILabel txtGetAdvanced;

    public UILabel txtReward;

    public PhalanxBox phxNormal;
    public PhalanxBox phxAdvanced;

    /// <summary>
    /// 奖励的倍数(%)
    /// </summary>
    public UILabel txtRewardPercent;

    /// <summary>
    /// 额外奖励的倍数(%)
    /// </summary>
    public UILabel txtRewardExtraPercent;
}
