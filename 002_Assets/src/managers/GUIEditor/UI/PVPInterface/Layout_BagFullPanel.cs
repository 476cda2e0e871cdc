/*
 * Panel layout that exposes only OK and cancel buttons.
 */
using UnityEngine;

public class Layout_BagFullPanel : Layout_Panel
{
    public UIButton btnOK;
    public UIButton btnCancel;

}
