/*
 * Panel with one label for each value in Layout_GuildEnemyGuildInfo, in the same order: ID, name,
 * owner, member count, power, rank and rate.
 */
using UnityEngine;

using ClientServerCommon;
using JaldeLio.Table;
using JaldeLio;

public class Layout_GuildEnemyGuildInfoPanel : Layout_Panel 
{
	public UILabel guildIdLabel;
	public UILabel guildNameLabel;
	public UILabel guildOwnerNameLabel;
	public UILabel guildMemberNumLabel;
	public UILabel guildPowerLabel;
	public UILabel guildRankLabel;
	public UILabel guildRateLabel;
}
