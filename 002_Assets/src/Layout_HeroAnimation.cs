using UnityEngine;

/// <summary>
/// isLoopVictory = true is only the default for new components; a value saved in a prefab takes
/// precedence.
/// </summary>
public class Layout_HeroAnimation : MonoBehaviour {

    /// <summary>
    /// UnitHud的锚点
    /// </summary>
    public Transform unitHUDAnchor;

    /// <summary>
    /// 英雄头顶特效的锚点
    /// </summary>
    public Transform top;

    /// <summary>
    /// 英雄中央特效的锚点
    /// </summary>
    public Transform center;

    /// <summary>
    /// 是否循环播放胜利动画
    /// </summary>
    public bool isLoopVictory = true;
}
