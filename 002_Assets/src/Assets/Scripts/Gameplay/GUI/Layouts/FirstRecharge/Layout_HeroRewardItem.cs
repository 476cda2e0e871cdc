/*
 * Holds frame, icon and part sprites, a count label and a star container.
 */
using UnityEngine;

public class Layout_HeroRewardItem : MonoBehaviour {
    public UISprite frame;
    public UISprite icon;
    public UISprite part;
    public UILabel numLabel;

    public Phalanx stars;
}
