/*
 * Name-change charge prompt: a notice label with OK and close buttons.
 */
using UnityEngine;

public class Layout_PlayerMotifyNameChargePanel : Layout_Panel {

	public UILabel txtChargeNotice;	//收费提示内容
    public UIButton btnOk;
    public UIButton btnClose;
}
