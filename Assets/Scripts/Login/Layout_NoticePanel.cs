/*
 * Inspector references for a notice panel: a close button and the label for its text.
 */
using UnityEngine;

public class Layout_NoticePanel : Layout_Panel
{
    public UIButton btnClose;
    public UILabel txtContent;
}
