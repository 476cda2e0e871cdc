/*
 * Statistics panel with a close button and an AsynPhalanx for its content.
 */
using UnityEngine;

public class Layout_GuildFightStatisticsPanel : Layout_Panel
{
	public UIButton closeBtn;
	
	public AsynPhalanx content;
}
