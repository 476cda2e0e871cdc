/*
 * Notices panel layout with image and point Phalanx rows, each with its own UICenterOnChild, plus
 * a scroll view.
 */
using UnityEngine;

public class Layout_NoticesPanel : Layout_Panel
{
    public Phalanx phalanx;
    public UIButton CancelBtn;
    public UIScrollView scrollView;
    public Phalanx points;
    public UICenterOnChild imgCenterOnChild;
    public UICenterOnChild pointCenterOnChild;
}
