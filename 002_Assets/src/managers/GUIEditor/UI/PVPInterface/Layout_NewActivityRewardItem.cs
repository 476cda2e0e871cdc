/*
 * Reward item layout with foreground, icon and part sprites, a number label and a star Phalanx.
 */
using UnityEngine;

public class Layout_NewActivityRewardItem : MonoBehaviour
{
    public UISprite foreGroundSprite;
    public UISprite iconSprite;
    public UISprite iconPart;
    public UILabel numLabel;

    public Phalanx stars;
}
