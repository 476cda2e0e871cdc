/*
 * Help panel layout with a close button, a scroll view and a content label.
 */
using UnityEngine;

public class Layout_LimitedTimeHelpPanel : Layout_Panel {

    public UIButton btnClose;
    public UIScrollView scrollView;
    public UILabel txtContent;
}
