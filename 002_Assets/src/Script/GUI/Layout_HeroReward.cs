using System;
using UnityEngine;

/// <summary>
/// Hero reward entry with an Int32 MAX_LEVEL, photo, level, experience bar and labels, a level-up
/// label, grade sprite and label, and an experience-full label.
/// </summary>
public class Layout_HeroReward : MonoBehaviour
{
	public Int32 MAX_LEVEL;
	public UISprite imgPhoto;
	public UILabel txtLv;
	
	public UISlider barExp;
	public UILabel txtExp;
	public UILabel txtLvup;
	
	public UISprite imgGrade;
	public UILabel labelExpFull;
	public UILabel txtGradeLevel;
}
