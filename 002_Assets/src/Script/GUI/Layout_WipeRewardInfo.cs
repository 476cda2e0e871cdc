/*
 * Item info panel with name, icon, grade, description and price widgets and a part sprite.
 */
using UnityEngine;
using WoW;

public class Layout_WipeRewardInfo : Layout_Panel 
{		
	public UILabel txtItemName;
	public UISprite pngItemIcon;
	public UISprite pngItemGrade;
	public UILabel txtItemDes;
	public UILabel txtItemPrice;
	public UISprite imgPart;

}
