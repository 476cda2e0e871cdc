/*
 * Panel layout with an enter button, a name label, a background and an animation parent Transform.
 */
using UnityEngine;

public class Layout_NewHeroAnimationPanel : Layout_Panel
{
    public UIButton btnEnter;
    public UILabel txtHeroName;
    public UITexture imgBg;
    public Transform animationParent;
}
