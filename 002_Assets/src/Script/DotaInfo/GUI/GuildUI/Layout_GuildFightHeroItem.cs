/*
 * Hero slot in a guild fight: icon, star phalanx, level label, grade sprite and label, an HP
 * sprite, a content object and an Int32 star width.
 */
using System;
using UnityEngine;

public class Layout_GuildFightHeroItem : MonoBehaviour 
{
	public UISprite pngHeroIcon;
	
	public Phalanx goStar;
	
	public UILabel txtHeroLevel;
	
	public UISprite pngHeroGrade;
	
	public UISprite hpSlider;
	
	public UILabel txtGradeLevel;
	
	public Int32 starWidth;
	
	public GameObject content;
}
