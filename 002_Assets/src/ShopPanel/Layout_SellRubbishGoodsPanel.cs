using UnityEngine;

/// <summary>
/// Both Vector2 fields are (0,0) unless set in the Inspector. upper and lower are plain GameObjects
/// beside the three background sprites.
/// </summary>
public class Layout_SellRubbishGoodsPanel : Layout_Panel
{
    /// <summary>
    /// 关闭界面按钮
    /// </summary>
    public UIButton m_btnClose;

    /// <summary>
    /// 确认按钮
    /// </summary>
    public UIButton m_btnEnter;

    /// <summary>
    /// 盒子
    /// </summary>
    public PhalanxBox m_PhalanxBox;

    /// <summary>
    /// 售出杂物获得的钞票数
    /// </summary>
    public UILabel m_labMoneyNum;

    /// <summary>
    /// 第一个格子的初始位置
    /// </summary>
    public Vector2 m_Vec2InitPosition;

    /// <summary>
    /// 格子之间的间距
    /// </summary>
    public Vector2 m_Vec2Spacing;

    public UISprite middleBg;
    public UISprite bg;
    public UISprite borderSprite;
    public GameObject upper;
    public GameObject lower;
}
