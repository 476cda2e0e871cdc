/*
 * Panel layout with two groups of button, sprite and GameObject, plus a close button.
 */
using UnityEngine;

public class Layout_HollySkillPanel : Layout_Panel {
    public UIButton btnFlashCard;
    public UISprite imgFlashCard;
    public UIButton btnHolly;
    public UISprite imgHolly;
    public UIButton btnClose;
    public GameObject FlashCard;
    public GameObject Holly;
}
