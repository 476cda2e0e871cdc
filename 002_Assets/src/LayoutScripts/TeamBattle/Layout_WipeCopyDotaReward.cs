using UnityEngine;

/// <summary>
/// Sweep result panel. phalanxWipe and phalanxItem are two separate lists, each with its own
/// background or container.
/// </summary>
public class Layout_WipeCopyDotaReward : Layout_Panel {

    /// <summary>
    /// 扫荡列表里，其他部分背景精灵
    /// </summary>
    public UISprite otherBackgroundSprite;

    /// <summary>
    /// 扫荡列表方阵
    /// </summary>
    public Phalanx phalanxWipe;

    /// <summary>
    /// 其他部分方阵
    /// </summary>
    public Phalanx phalanxItem;

    /// <summary>
    /// 其他部分容器
    /// </summary>
    public Transform otherContainer;

    /// <summary>
    /// 扫荡完成Sprite
    /// </summary>
    public UISprite imgWipeComplete;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton btnClose;

    public UIScrollView uiScrollView;
    public UICenterOnChild uiCenterOnChild;

    /// <summary>
    /// 固定帧率下每个英雄显示的时间间隔
    /// </summary>
    public float showInterval;
}
