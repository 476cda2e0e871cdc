/*
 * New-hero panel layout. heroRotation reuses the field-less Layout_LotteryRotation component, and
 * objStarLevel is an array.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_GetNewHeroPanel : Layout_Panel
{
    public UITexture imgHeroAltas;
    public UISprite imgHeroType;
    public UILabel txtInfo;
    public Layout_LotteryRotation heroRotation;
	public GameObject[] objStarLevel;
    public List<UISprite> imgSkillList;

    public UILabel txtHeroName;
}
