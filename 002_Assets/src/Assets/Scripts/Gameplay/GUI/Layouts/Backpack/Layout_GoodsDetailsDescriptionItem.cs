/*
 * Holds icon, name and empty-description labels plus a PhalanxBox container.
 */
using UnityEngine;

public class Layout_GoodsDetailsDescriptionItem : MonoBehaviour {    
    public UISprite iconSprite;
    public UILabel nameLabel;
    public PhalanxBox ph;
    public UILabel labelEmpty; //叙述空了就显示这个
}
