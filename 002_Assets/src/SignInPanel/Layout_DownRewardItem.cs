using UnityEngine;

/// <summary>
/// pngGrade and imgPart are extra sprites beside the goods icon, each set separately in the
/// Inspector.
/// </summary>
public class Layout_DownRewardItem : MonoBehaviour {
	     /// <summary>
    /// 商品图片对象
    /// </summary>
    public UISprite m_spGoodsItem;

    /// <summary>
    /// 商品个数文本
    /// </summary>
    public UILabel m_labGoodsInfor;

    /// <summary>
    /// 售价文本
    /// </summary>
    public UILabel m_labInfor;

    public UISprite pngGrade;     //显示商品档次

    /// <summary>
    /// 显示ipad中关于奖励物品的部位
    /// </summary>
    public UISprite imgPart;
}
