using UnityEngine;

using ClientServerCommon;

/// <summary>
/// Panel for a team's highest damage: player logo, frame, name and level, old and current damage,
/// diamond and coin amounts, a mask button and two reward sprites.
/// </summary>
public class Layout_TeamHighest : Layout_Panel {
	
	public UISprite playerLogo;
	
	public UISprite playerFrame;
	
	public UILabel plauerName;
	
	public UILabel playerLevel;
	
	public UILabel oldDamage;
	
	public UILabel curDamage;

	public UILabel diamondAmount;
	public UILabel coinAmount;
	public UIButton mask;
	public UISprite reward1;
	public UISprite reward2;
	
}
