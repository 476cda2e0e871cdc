/*
 * Holds a Phalanx list, a close button, a scroll view and a centring helper.
 */
using UnityEngine;

public class Layout_ExpeditionWipeRewardPanel : Layout_Panel {
    public Phalanx phalanxwipe;

    public UIButton btnClose;
    public UIScrollView scrollview;
    public UICenterOnChild centerChild;
}
