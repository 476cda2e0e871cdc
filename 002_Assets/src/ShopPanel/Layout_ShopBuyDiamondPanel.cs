using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// VIP and diamond purchase panel. m_HideGameObjectList is filled only in the Inspector, and
/// nothing here adds to it, so any object to hide at full VIP level must be listed there by hand.
/// </summary>
public class Layout_ShopBuyDiamondPanel : Layout_Panel {

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton m_btnClose;

    /// <summary>
    /// 兑换按钮(对应：VIP特权按钮)
    /// </summary>
    public UIButton m_btnChange;

    /// <summary>
    /// 盒子
    /// </summary>
    public PhalanxBox m_PhalanxBox;

    /// <summary>
    /// vip经验条
    /// </summary>
    public UISlider m_VipSlider;

    /// <summary>
    /// vip经验条前景(两边有蓝色亮光)
    /// </summary>
    public UISprite m_VipSliderForeground;

    /// <summary>
    /// VIP升级按钮文本(对应：“更换显示”)
    /// </summary>
    public UILabel m_labChangeBtn;

    /// <summary>
    /// 现在的VIP等级(对应：“VIP0”)
    /// </summary>
    public UILabel m_labNowVipLevel;

    /// <summary>
    /// 下一个VIP等级(对应：“VIP1”)
    /// </summary>
    public UILabel m_labNextVipLevel;

    /// <summary>
    /// VIP升级所需钻石数量(对应：“1000”)
    /// </summary>
    public UILabel m_labNeedDiamondNum;

    /// <summary>
    /// VIP经验值(对应：“0/100”)
    /// </summary>
    public UILabel m_labVipExp;

    /// <summary>
    /// VIP满级标签
    /// </summary>
    public UILabel m_labVipFull;

    /// <summary>
    /// 除表示VIP等级，VIP经验条和其显示文本外界面，方便满级后对界面进行隐藏
    /// </summary>
    public List<GameObject> m_HideGameObjectList;

    /// <summary>
    /// ScrollView
    /// </summary>
    public UIScrollView m_scrollView;

    /// <summary>
    /// 购买钻石界面
    /// </summary>
    public GameObject m_UIBuy;

    /// <summary>
    /// Vip信息界面
    /// </summary>
    public GameObject m_UIInformation;

    /// <summary>
    /// NeedInformation界面
    /// </summary>
    public GameObject m_objNeedInfor;

    /// <summary>
    /// 滚动条对象
    /// </summary>
    public GameObject m_objScrollBar;

    /// <summary>
    /// Not part of m_HideGameObjectList unless it is added there in the Inspector.
    /// </summary>
    public GameObject goRightsHint;
}
