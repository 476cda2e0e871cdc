/*
 * Reward panel layout whose close control is a GameObject, not a button.
 */
using UnityEngine;

public class Layout_LitegralRewardPanel : Layout_Panel {
    public AsynPhalanx phalanx;
    public GameObject spClose;
}
