/*
 * Hero showcase layout with icon, name, description, part and frame widgets and a star Phalanx.
 */
using UnityEngine;

public class Layout_LotteryHeroShow : MonoBehaviour {
    public UISprite heroIcon;
    public UILabel heroName;
    public UILabel heroDesc;
    public UISprite imgPart;
    public UISprite imgFrame;
    public Phalanx phxStar;
}
