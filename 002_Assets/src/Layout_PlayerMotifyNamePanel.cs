/*
 * Rename panel: cancel, OK and random buttons plus a name input.
 */
using UnityEngine;

public class Layout_PlayerMotifyNamePanel : Layout_Panel {

    public UIButton btnCancle;
    public UIButton btnOk;
    public UIButton btnRand;
    public UIInput inputName;
}
