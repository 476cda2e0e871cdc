using UnityEngine;

public class Layout_BackPackItemSlot : Layout_ItemSlot {
    public UILabel txtLabel;
    /// <summary>
    /// 入场的缩放值
    /// </summary>
    public float scale;
    /// <summary>
    /// delay and time are raw inspector floats; nothing here enforces a unit or range.
    /// </summary>
    public float delay;
    public float time;
    /// <summary>
    /// 动画类型
    /// </summary>
    public EaseType easeType;
}
