/*
 * Holds the sell dialog's goods name, count, unit-price and total-price labels, its confirm and
 * cancel buttons and its icon sprites. It also holds the add, subtract and max quantity controls
 * with their long-press timing values.
 */
using UnityEngine;

public class Layout_SellGoodsPanel : Layout_Panel {
	public UILabel goodsName;
	public UILabel goodsNum;
	public UILabel sellPrice;
	public UILabel totalPrice;

	public UIButton btnConfirm;
	public UIButton btnCancel;

	public UISprite icon;
	public UISprite border;
    public UISprite partSprite;

	public UILabel sellNumLabel;
	public UIButton addNumBtn;
	public UIButton subNumBtn;
	public UIButton maxNumBtn;

    /// <summary>
    /// 长按时间
    /// </summary>
    public float longPressDelay;

    /// <summary>
    /// 频率
    /// </summary>
    public float frequency;
}
