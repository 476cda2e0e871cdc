/*
 * Help panel holding a close button and a UITextList for the help content.
 */
using UnityEngine;

public class Layout_SuperLotteryHelpPanel : Layout_Panel {

	public UIButton btnClose;//关闭按钮

    public UITextList txtHelpContext; //帮助信息内容
}
