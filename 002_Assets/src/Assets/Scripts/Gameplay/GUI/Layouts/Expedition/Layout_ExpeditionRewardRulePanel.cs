/*
 * Holds a UITextList for rule lines and a close button.
 */
using UnityEngine;

public class Layout_ExpeditionRewardRulePanel : Layout_Panel {
    //规则列表
    public UITextList txtRule;             //文本列表

    public UIButton btnClose;
}
