/*
 * Enemy member info panel with name, icon, power, point, level and guild name widgets, plus a list
 * of Phalanx entries named teams.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_GuildEnemyMemberInfoPanel : Layout_Panel 
{
	public UILabel name;
	public UISprite iconSprite;
	
	public UILabel powerLabel;
	public UILabel pointLabel;
	public UILabel levelLabel;
	public UILabel guildNameLabel;
	
	public List<Phalanx> teams;
}
