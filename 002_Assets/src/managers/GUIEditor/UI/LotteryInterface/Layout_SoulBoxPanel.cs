/*
 * Soul box panel layout with a PhalanxBox, its initial position, spacing, offset and rotation
 * time, and two buttons.
 */
using UnityEngine;

public class Layout_SoulBoxPanel : Layout_Panel {
    public PhalanxBox phalanxBox;
    public UIButton btnAgain;
    public UIButton btnEnter;
    public GameObject m_objAllButton;
    public Vector2 vec2InitPosition;
    public Vector2 vec2Spacing;
    public float fOffset;
    public float fRotationTime;
}
