/*
 * Reward panel layout with an AsynPhalanx and a UIButton close control.
 */
using UnityEngine;

public class Layout_NewLitegralRewardPanel : Layout_Panel {

    public AsynPhalanx phalanx;

    public UIButton btnClose;
}
