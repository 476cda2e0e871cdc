using UnityEngine;

public class Layout_WipeItem : MonoBehaviour {
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel txtTitle;

    /// <summary>
    /// 内容
    /// </summary>
    public Phalanx phalanxItem;

    /// <summary>
    /// 内容背景
    /// </summary>
    public UISprite backgroundSprite;

    /// <summary>
    /// 经验
    /// </summary>
    public UILabel txtExp;

    /// <summary>
    /// 奖励
    /// </summary>
    public UILabel txtCoin;

    /// <summary>
    /// This is a separate object from txtExp and txtCoin, so it can be toggled without touching
    /// those labels.
    /// </summary>
    public GameObject goNoRewardNotice;     //无奖励提示
}
