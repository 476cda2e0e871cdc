/*
 * Activity panel layout with a body, a close button, a menu PhalanxBox, an embedded details block
 * and a scroll view.
 */
using UnityEngine;

public class Layout_NewActivityPanel : Layout_Panel
{
    public GameObject body;
    public UIButton closeBtn;
    public PhalanxBox menus;
    public Layout_NewActivityDetails details;
    public UIScrollView mainView;
}
