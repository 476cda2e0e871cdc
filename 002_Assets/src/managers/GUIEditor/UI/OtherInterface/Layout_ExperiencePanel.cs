/*
 * Experience panel layout with hero display widgets, goods and icon lists, and a
 * ProgressAnimationPlayer with its foreground sprite. It also holds two timing floats set in the
 * Inspector, longPressDelay and interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_ExperiencePanel : Layout_Panel
{
    public UISprite _powSlider;
    public List<GameObject> goods;
	public UILabel name;
	public UILabel level;
	public UILabel expFull;
    public UISprite icon;
    public UISprite heroKind;
    public UISprite select;
    public UIButton close;
    public Phalanx stars;
    public List<UISprite> icons;
    public List<UISprite> bgicons;
    public float longPressDelay;
    public float interval;
    public GameObject specialEffects;

    public ProgressAnimationPlayer progressPlayer;
    public UISprite sliderForegroundSprite;
	
	public UILabel txtGradeLevel;
	
}
