/*
 * Stores tutorial settings as serialized fields: a hint path and object, the current and next type
 * and step, flags for finishing on open or close, and flags for letting other touches through. It
 * also holds the sprites and labels shown and a list of data entries. GUI_ToturialType is
 * Serializable so the allType array can be edited in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GUI_Toturial : MonoBehaviour {
	public string hintGoPath = string.Empty;
	public GUI_ToturialType[] allType;

	public int type;
	
	public int step;
	
	public bool overToturialAtOpen;
	public bool overToturialAtClose;
	public bool canHitOther;
	public bool canHitOtherContinue;
	
	public int nextType;
	public int nextStep;
	
	public UISprite imgHitRect;
	public UISprite imgMask;
	public UISprite imgPhoto;
	public UILabel txtContent;
	public UILabel txtName;
	public UISprite imgNameBG;
	public UISprite imgContentBG;
	public UISprite imgHand;
	public UISprite imgDir;
	
	public GameObject hintGo;
	
	public List<GUI_ToturialData> toturialData;
}
	

[System.Serializable]
public class GUI_ToturialType
{
	public int id;
	public string desc;
}
