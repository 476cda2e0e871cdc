/*
 * Groups a close button, one description-item layout and a scroll view.
 */
using UnityEngine;

//物品描述界面
public class Layout_GoodsDetailsDescriptionPanel : Layout_Panel {
    public UIButton closeBtn; //关闭按钮
    public Layout_GoodsDetailsDescriptionItem detailItem; // 物品详细
    public UIScrollView scrollView; // 滚动布局
}
