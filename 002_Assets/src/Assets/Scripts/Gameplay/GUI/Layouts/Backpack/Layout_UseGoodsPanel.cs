/*
 * Holds name and count labels, confirm and cancel buttons, two sliders, an icon, and a flag with
 * its paired position.
 */
using UnityEngine;

public class Layout_UseGoodsPanel : Layout_Panel {
	public UILabel goodsName;
	public UILabel goodsNum;
	public UIButton btnConfirm;
	public UIButton btnCancel;
	public UISlider slider;
	public UISlider numSlider;
	public UISprite icon;
    public bool isFromt = false;
    public Vector3 isFromtPos;
}
