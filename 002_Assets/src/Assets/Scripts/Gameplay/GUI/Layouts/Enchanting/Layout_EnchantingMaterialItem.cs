/*
 * Holds icon, frame and part sprites, a count label, a reduce button and a widget.
 */
using UnityEngine;

public class Layout_EnchantingMaterialItem : MonoBehaviour {
    public UISprite imgIcon;
    public UISprite imgFrame;
    public UISprite imgPart;
    public UILabel txtCount;

    public UIButton btnReduce;

    public UIWidget uiWidge;
}
