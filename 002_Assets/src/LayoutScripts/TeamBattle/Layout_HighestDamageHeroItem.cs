/*
 * Hero entry: frame and icon sprites, a star phalanx and a level label.
 */
using UnityEngine;

public class Layout_HighestDamageHeroItem : MonoBehaviour {

    public UISprite frame; //英雄icon边框

    public Phalanx phxStar;      //starphalanx

    public UISprite icon;        //英雄icon

    public UILabel txtlevel;     //英雄等级
}
