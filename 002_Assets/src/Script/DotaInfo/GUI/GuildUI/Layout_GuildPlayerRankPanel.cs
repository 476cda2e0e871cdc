/*
 * Player rank panel with a Phalanx named constent and a close button.
 */
using UnityEngine;

public class Layout_GuildPlayerRankPanel : Layout_Panel
{
	public Phalanx constent;
	
	public UIButton closeBtn;
}
