/*
 * Item layout holding an icon sprite and two effect GameObject references.
 */
using UnityEngine;

public class Layout_FlashCardItem : MonoBehaviour {
    public UISprite icon;
    public GameObject FlashCardFx;
    public GameObject showBuyCardFx;
}
