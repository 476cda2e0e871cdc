/*
 * Guild member info panel with level, name, office title, office and power labels, a player
 * sprite, Phalanx teams, and remove, manage, assignment and private chat buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientServerCommon;

public class Layout_GuildMemberInfoPanel : Layout_Panel 
{
	public UILabel levelLabel;
	public UILabel nameLabel;
	public UILabel officeTitleLabel;
	public			UILabel officeLabel;
	public UILabel powerLabel;
	
	
	public UISprite playerSprite;
	
	public List<Phalanx> teams;
	public UIButton removeBtn;
	public UIButton manageBtn;
	public UIButton assignmentBtn;
	public UIButton btnPrivateChat;
	public UILabel manageBtnLabel;
	
	
}
