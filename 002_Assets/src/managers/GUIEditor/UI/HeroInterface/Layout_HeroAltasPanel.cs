/*
 * Hero atlas panel layout with texture, sprites, star and skill sprite lists, a target position
 * and an effect object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_HeroAltasPanel : Layout_Panel
{
    public UITexture pngHeroAltas;
    public UISprite pngGrade;
    public UISprite pngMark;
    public UISprite imgHeroType;
    public List<UISprite> pngStar;
    public List<UISprite> imgSkillList;
    public UILabel txtHeroName;

    public Vector3 _targetPosition;
    public UISprite _bg02;



    public GameObject heroFx;
}
