/*
 * Inspector references for an alert panel: its message label and its cancel and OK buttons.
 */
using UnityEngine;

public class Layout_Alert : Layout_Panel
{
    public UILabel label;
    public UIButton btnCancel;
    public UIButton btnOK;
    public bool isMaskEnableTouch;
}
