/*
 * Guild fight panel references. They cover plunder, rank, player and attack count labels; both
 * guilds' names and resources; offensive times and end distance; and the enemy buff and level
 * sprite and label pairs. The panel also holds rank, statistics, enemy info, rule and refresh
 * buttons, guild, revert and team editor objects, and a drag sprite with a UICenterOnChild and a
 * float tolerance.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientServerCommon;
using JaldeLio;

public class Layout_GuildFightPanel : Layout_Panel
{
	public UIButton btnClose;
	public UIButton btnWebClose;
	public UILabel plunder;
	public UILabel rank;
	public UILabel textPlayerName;
	public UILabel textAttackNum;
	public UILabel oneselfGuild;
	public UILabel enemyGuild;
	public UILabel oneselfGuildRes;
	public UILabel enemyGuildRes;
	public UILabel offensiveTimes;
	public UILabel endDistance;
	public UILabel labelBuff;//公会战对方公会buff等级说明
	public UISprite spriteBuff;
	public UILabel labelLevel;//公会战对方公会占领据点等级说明
	public UISprite labelIcon;
	
	public UIButton rankBtn;
	public UIButton fightStatisticsBtn;
	public UILabel  vactorLabel;
	public UIButton enemyGuildInfoBtn;
	public UIButton ruleBtn;
	
	public UIButton refreshBtn;
	
	public List<GameObject> buffEffects;
	
	public GameObject goGuild;
	public GameObject goRevert;
	public GameObject goEditorFightTeam;
	
	public UISprite dragPanel;
	public UICenterOnChild centerOnChild;
	public float tolerance;
}
