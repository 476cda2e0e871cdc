using UnityEngine;
using System;
using ClientServerCommon;
using WoW;

/// <summary>
/// Settings and widgets for dropped reward icons. The floats cover pickup interval, drop time and
/// pickup time, with a stay offset, Int32 padding and margin, and a dropCount. The widgets are
/// reward and goods sprites plus a light object.
/// </summary>
public class Layout_ItemRewardDroper : MonoBehaviour 
{		
	public float intervalBetweenPicker;
	
	public float dropTime;
	public float pickupTime;
	public Vector3 stayOffset;
	public Int32 paddingRight;
	public Int32 marginRight;
	
	public UISprite	rewardIcon;
	public UISprite imgRewaedGoodsIcon;
	public UISprite imgRewardGoodsBg;
	public UISprite imgRewardPart;
	public GameObject textureLightObj;
	public Int32 dropCount;
}
