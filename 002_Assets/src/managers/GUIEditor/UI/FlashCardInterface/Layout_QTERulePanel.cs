/*
 * Rule panel layout with a close button and two labels.
 */
using UnityEngine;

public class Layout_QTERulePanel : Layout_Panel {
    public UIButton btnClose;
    public UILabel txtHelpContext;
    public UILabel txtRuleTitle;
}
