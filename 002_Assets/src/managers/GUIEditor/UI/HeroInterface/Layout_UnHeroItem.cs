/*
 * Item layout with a Phalanx, sprites, labels and a ProgressAnimationPlayer slider.
 */
using UnityEngine;


public class Layout_UnHeroItem : MonoBehaviour {

    public Phalanx ph;
    public UISprite bg;
    public UILabel sum_text;
    public ProgressAnimationPlayer _powSlider;
    public UILabel name;
    public UISprite imgItem;
    public UISprite herokind;
}
