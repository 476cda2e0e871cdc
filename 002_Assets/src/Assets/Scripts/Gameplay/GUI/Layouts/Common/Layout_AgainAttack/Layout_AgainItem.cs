/*
 * Holds two sprites, a level label, a Phalanx field and a hero photo layout.
 */
using UnityEngine;

public class Layout_AgainItem : MonoBehaviour {
    public UISprite imgItem;
    public UILabel level;
    public UISprite icon;
    public Phalanx ph; //每一个item里面都有一个ph成立的原因是每个item里面的人都是可以点击的，点击完后用来显示详情
    public Layout_HeroPhoto heroPhoto;
}
