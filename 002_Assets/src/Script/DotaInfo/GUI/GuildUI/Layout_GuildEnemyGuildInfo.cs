/*
 * Plain MonoBehaviour that carries an enemy guild's ID, name, owner name, member count, power,
 * rank and rate.
 */
using System;
using UnityEngine;

public class Layout_GuildEnemyGuildInfo : MonoBehaviour 
{
	public Int64 guildId;
	
	public String guildName;
	
	public String guildOwnerName;
	
	public Int32 guildMemberNum;
	
	public Int32 guildPower;
	
	public Int32 guildRank;
	
	public Int32 guildRate;
}
