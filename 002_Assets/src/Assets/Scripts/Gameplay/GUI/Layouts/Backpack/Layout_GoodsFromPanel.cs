/*
 * Holds a list container, a close button, and the goods' name, count, icon, border, stone and show
 * widgets.
 */
using UnityEngine;

public class Layout_GoodsFromPanel : Layout_Panel {
	public Phalanx phalanx;
	public UIButton btnClose;
    public UILabel goodsNameLabel;
	public UILabel goodsNumLabel;
	public UISprite goodsIconSprite;
	public UISprite goodsBorderSprite;
    public UISprite stoneIcon;
	public UILabel show;
}
