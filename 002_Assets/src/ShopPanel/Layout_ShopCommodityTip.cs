using UnityEngine;

/// <summary>
/// commodityIntro is a UITextList, unlike the UILabel commodityName. AddBgSpacing is 0 unless set
/// in the Inspector.
/// </summary>
public class Layout_ShopCommodityTip : Layout_Panel {
    public UILabel commodityName;

    public UISprite commodityIcon;//item

    public UISprite commodityBorder;//item边框

    public UISprite commodityPart;//item部位图标

    public UISprite moneyIcon;//钱图标

    public UILabel moneyNum;//钱数量

    public UITextList commodityIntro;//商品介绍

    public UILabel OwnNum;//我的数量
    public UISprite descBackground;//文本背景

    //--------------btn----------------
    public UIButton btnBuy;//购买按钮

    public UIButton btnClose;//关闭按钮

    public int AddBgSpacing;//加的边距
}
