/*
 * Transfer panel with a title label, a close button and a Phalanx content.
 */
using UnityEngine;
using ClientServerCommon;
public class Layout_GuildTransferPanel : Layout_Panel 
{
	public UILabel title;
	public UIButton closeBtn;
	public Phalanx content;
}
