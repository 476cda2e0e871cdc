using UnityEngine;

/// <summary>
/// Forward and backward each have a button and a label, and m_btnBuyGift and rewards cover the gift
/// offer.
/// </summary>
public class Layout_VIPInformationControl : MonoBehaviour {

    public UIButton m_btnForward;//上一个

    public UIButton m_btnBackward;//下一个

    public UILabel m_labInformation;//描述

    public UILabel m_labTitle;//（了解当前VIP）

    public UILabel m_labForward;//(了解前一个VIP)

    public UILabel m_labBackward;//(了解后一个VIP)
    public UIButton m_btnBuyGift;
    public UILabel m_labTitleIntroduction;//标题描述 随下面的文本话绑定
    public UILabel m_labOriginalValue;//原价
    public UILabel m_labCurrentValue;//现价
    public UILabel m_labBuyBtnText;//购买按钮“VIP0专享”
    public PhalanxBox rewards;//礼包物品
}
