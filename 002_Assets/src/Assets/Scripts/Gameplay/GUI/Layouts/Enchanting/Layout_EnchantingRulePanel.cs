using UnityEngine;

//规则界面
public class Layout_EnchantingRulePanel : Layout_Panel {
    public UIButton btnClose; //关闭按钮
    /// <summary>
    /// A UITextList for rule lines plus a close button, assigned in the inspector.
    /// </summary>
    public UITextList txtRule; //规则列表
}
