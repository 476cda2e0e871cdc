/*
 * Holds a box container for entries and a close button.
 */
using UnityEngine;

public class Layout_HeroChosePanel : Layout_Panel {
    public PhalanxBox heros;
    public UIButton closeBtn;
}
