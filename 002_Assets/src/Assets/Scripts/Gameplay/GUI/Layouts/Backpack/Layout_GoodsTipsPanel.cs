/*
 * Holds the Inspector references for an item tip panel: name, count, icon, part, property,
 * description and price widgets. It also holds a scroll view, close, sell and use-or-details
 * buttons, a background and a countdown label. It declares no methods.
 */
using UnityEngine;

public class Layout_GoodsTipsPanel : Layout_Panel {
	public UILabel nameLabel;
	public UILabel numLabel;
    public UISprite itemBgSprite;
	public UISprite iconSprite;
	public UISprite partSprite;
	public UILabel propertiesLabel;
	public UISprite propertiesSprite;
	public UILabel labelDescription;
	public UILabel priceLabel;

	public UIScrollView scrollView;
	/// <summary>
	/// 整体界面向下偏移的量，显示2个按钮时
	/// </summary>
	public int offset; 

	/// <summary>
	/// 界面HE转换节点
	/// </summary>
	public GameObject goTweenPosition;

	public UIButton btnClose;
	public UIButton btnSell;
    public UIButton useOrDetailsBtn; //使用修改详情
    public UILabel useOrDetailsBtnLabel; //使用修改详情

	public UISprite bgSprite;

	public UILabel txtTimeCount;
}
