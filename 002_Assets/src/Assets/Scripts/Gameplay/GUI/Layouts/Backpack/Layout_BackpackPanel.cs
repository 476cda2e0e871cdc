using UnityEngine;

//背包界面
public class Layout_BackpackPanel : Layout_Panel {
    #region Inspector属性

    public AsynPhalanx phalanx;
    /// <summary>
    /// Five category filter buttons. offsetDepth, hoverColor, offsetSpriteName and offsetWidth
    /// below apply per button, and offsetDepth defaults to 0.
    /// </summary>
    public UIButton allBtn; //全部
    public UIButton materialsBtn; //材料
    public UIButton chipsBtn; //碎片
    public UIButton consumableBtn; //消耗品
    public UIButton equipmentBtn; //装备

    public UIButton btnClose; //关闭
    public UIButton btnWebClose; //关闭

    public UIScrollView mainScrollView;

    public UISprite bgSprite; //每个按钮独有的背景

    /// <summary>
    /// 点击按钮时图片的层级
    /// </summary>
    public int offsetDepth = 0;

    /// <summary>
    /// 点击按钮时的背景图片和最初背景图片的不同颜色处理，如果点击的按钮没有独有的背景则无需处理
    /// </summary>
    public Color hoverColor;

    /// <summary>
    /// 每个按钮图片名字偏移量
    /// </summary>
    public string offsetSpriteName;

    /// <summary>
    /// 按钮偏移量
    /// </summary>
    public int offsetWidth;
    
    #endregion
}
