using UnityEngine;

public class Layout_GrowthFundPanel : Layout_Panel
{
    /// <summary>
    /// 等级投资
    /// </summary>
    public UIButton btnLevelInvest;
    /// <summary>
    /// 投资情况
    /// </summary>
    public UIButton btnInvestInfo;
    public UIButton btnClose;
    public UIButton btnHelp;
    /// <summary>
    /// Normal and advanced buy each have a button, a GameObject and a label further down; assign
    /// all three.
    /// </summary>
    public UIButton btnBuyNormal;
    public UIButton btnBuyAdvanced;

    public GameObject goLevelInvest;
    public GameObject goInvestInfo;

    public PhalanxBox phxReward;
    public PhalanxBox phxInvestInfo;

    /// <summary>
    /// 购买普通的按钮上的label
    /// </summary>
    public UILabel _txtBtnBuyNormal;

    /// <summary>
    /// 购买高级的按钮上的label
    /// </summary>
    public UILabel _txtBtnBuyAdvanced;

    public UIScrollView scrollView;

    public UICenterOnChild centerOnChild;

    /// <summary>
    /// 购买普通的按钮
    /// </summary>
    public GameObject goBuyNormal;

    /// <summary>
    /// 购买高级的按钮
    /// </summary>
    public GameObject goBuyAdvanced;

    /// <summary>
    /// A second scroll view for invest info, distinct from scrollView above.
    /// </summary>
    public UIScrollView scrollViewInvestInfo;

    /// <summary>
    /// 累计钻石数(高级投资面板总的光效)
    /// </summary>
    public UILabel txtAdvancedTotalDiamond;

    /// <summary>
    /// 累计钻石数(普通投资面板总的光效)
    /// </summary>
    public UILabel txtNormalTotalDiamond;

    /// <summary>
    /// 消费钻石数(普通投资面板)
    /// </summary>
    public UILabel txtNormalCost;

    /// <summary>
    /// 消费钻石数(高级投资面板)
    /// </summary>
    public UILabel txtAdvancedCost;

    /// <summary>
    /// An effect object for the advanced purchase, separate from goBuyAdvanced.
    /// </summary>
    public GameObject goFxBuyAdvanced;
}
