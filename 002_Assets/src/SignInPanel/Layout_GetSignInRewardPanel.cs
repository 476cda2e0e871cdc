using UnityEngine;

/// <summary>
/// Both Vector2 fields start at (0,0) unless set in the Inspector.
/// </summary>
public class Layout_GetSignInRewardPanel : Layout_Panel
{
    /// <summary>
    /// 第一个格子相对容器的位置
    /// </summary>
    public Vector2 m_vec2InitPosition;

    /// <summary>
    /// 格子之间的间距
    /// </summary>
    public Vector2 m_vec2Spacing;

    /// <summary>
    /// 提示文本
    /// </summary>
    public UILabel m_labReminder;

	/// <summary>
    /// 装物品列表的盒子对象
    /// </summary>
    public PhalanxBox m_phalanxBox;
	
}
