using UnityEngine;

//宝箱展示界面
public class Layout_BoxLotteryPanel : Layout_Panel {
    /// <summary>
    /// 行间距
    /// </summary>
    public int spacing;

    /// <summary>
    /// 上下两个格子的间隔
    /// </summary>
    public int padding;
    
    /// <summary>
    /// Phalanx缩放系数
    /// </summary>
    public float scale;
}
