/*
 * Reward panel with an OK button, a resource points label and a float showInterval.
 */
using UnityEngine;

using JaldeLio;
using JaldeLio.Table;

public class Layout_GuildFightRewardPanel : Layout_Panel
{
	public UIButton btnOK;
	
	public UILabel resourcePointsLabel;
	public float showInterval;
}
