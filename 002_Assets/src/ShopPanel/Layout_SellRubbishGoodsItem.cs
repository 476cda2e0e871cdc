using UnityEngine;

/// <summary>
/// A single rubbish item: one info label and one icon.
/// </summary>
public class Layout_SellRubbishGoodsItem : MonoBehaviour
{
    /// <summary>
    /// 杂物显示文本
    /// </summary>
    public UILabel m_labGoodsInfor;

    /// <summary>
    /// 杂物显示图标
    /// </summary>
    public UISprite m_spGoodsIcon;
}
