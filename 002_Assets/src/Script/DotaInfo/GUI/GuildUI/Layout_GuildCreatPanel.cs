/*
 * Guild creation panel references: a close button, a create button and a name label.
 */
using UnityEngine;

public class Layout_GuildCreatPanel : Layout_Panel
{
	public UIButton closeBtn;
	
	public UIButton createGuildBtn;
	
	public UILabel nameLabel;
}
