/*
 * Holds an icon sprite, a name label and a foreground sprite reference.
 */
using UnityEngine;

public class Layout_GoodsItem : MonoBehaviour {
    public UISprite iconSprite;
    public UILabel nameLabel;
    public UISprite foregroundSprite;
}
