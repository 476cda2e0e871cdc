using UnityEngine;

public class Layout_GrowthFundInvestInfoItem : MonoBehaviour
{
    /// <summary>
    /// Nothing here enforces minHeight &lt;= maxHeight, so set them consistently in the inspector.
    /// </summary>
    public UILabel txtInfo;
    public PhalanxBox phxReward;
    public UISprite imgBg;

    /// <summary>
    /// 背景最大高度
    /// </summary>
    public int maxHeight;

    /// <summary>
    /// 背景最小高度
    /// </summary>
    public int minHeight;
}
