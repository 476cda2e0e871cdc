/*
 * Holds a close button, a box container, and initial position and spacing vectors.
 */
using UnityEngine;

public class Layout_ExpeditionGetRewardPanel : Layout_Panel {
    public UIButton btnClose;

    public PhalanxBox phalanxBox;

    public Vector2 vec2InitPosition;       //界面初始位置
    public Vector2 vec2Spacing;            //间隙
}
