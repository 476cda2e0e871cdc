/*
 * Declares the message shapes for guild war, guild teams and mercenaries, the guild warehouse,
 * team dungeons, achievements, tutorial progress, activities, flash cards, a lottery, QQ
 * yellow-diamond data and treasure raids. Each command is an empty Command subclass. Its Cmd
 * attribute ties a ProtocolCmd code, cast to Int32, to a label string and, for most commands, to a
 * payload type. That type is sometimes a single class, sometimes an array, and in one case a bare
 * Byte. The payload classes hold only public fields and no methods. Many refer to one another or
 * share field names and types, so a value read from one message can be copied straight into
 * another.
 */
using System;
using Basic.Net.Protocol;
using PureMVC.Interfaces;



namespace NetProtocol
{
	/// <summary>
	/// No Cmd attribute in this file names GuildFightOverDown; it holds a single Int32
	/// resource-point figure.
	/// </summary>
	public class GuildFightOverDown
	{
		/// <summary>
		/// 资源点
		/// </summary>
		public Int32 resourcePoints;
	}
	/// <summary>
	/// The only attribute here that passes a fourth argument, false, after the label; its payload
	/// type is a single Guild_oneself_infoDown rather than an array.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GUILD_ONESELF_INFO, typeof(Guild_oneself_infoDown), "GUILD_ONESELF_INFO", false)]
	public class Guild_oneself_infoCmd : Command
	{
		public Guild_oneself_infoCmd()
		{
		}
	}
	/// <summary>
	/// Field widths vary: atkTimes is an Int16 (up to 32767), guildId is the only Int64, and the
	/// rest are Int32. robPoint and robPointLastRound keep the current and previous round's plunder
	/// as separate fields.
	/// </summary>
	public class Guild_oneself_infoDown
	{
		/// <summary>
		/// 公会ID
		/// </summary>
		public Int64 guildId;
		/// <summary>
		/// 公会名称
		/// </summary>
		public String guildName;
		/// <summary>
		/// 官职
		/// </summary>
		public Int32 office;
		/// <summary>
		/// 资源点总数
		/// </summary>
		public Int32 point;
		/// <summary>
		/// 资源点当前掠夺值
		/// </summary>
		public Int32 robPoint;
		/// <summary>
		/// 攻击次数
		/// </summary>
		public Int16 atkTimes;
		/// <summary>
		/// 下次战斗间隔时间
		/// </summary>
		public Int32 atkTime;
		/// <summary>
		/// Buff状态
		/// </summary>
		public Int32 buffAdd;
		/// <summary>
		/// 上一轮掠夺值
		/// </summary>
		public Int32 robPointLastRound;
	}
	/// <summary>
	/// Only the code and a label are given, with no payload type; the playerId of the unlocked
	/// player sits in Guild_fight_cancel_locking just below.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GUILD_FIGHT_CANCEL_LOCKING, (String)"GUILD_FIGHT_CANCEL_LOCKING")]
	public class Guild_fight_cancel_lockingCmd : Command
	{
		public Guild_fight_cancel_lockingCmd()
		{
		}
	}
	public class Guild_fight_cancel_locking
	{
		/// <summary>
		/// 被解锁玩家ID
		/// </summary>
		public Int64 playerId;
	}
	/// <summary>
	/// The payload type is an array, so one message under this code carries a list of
	/// Guild_fight_statistics entries rather than a single record.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GUILD_FIGHT_STATISTICS, typeof(Guild_fight_statistics[]), "GUILD_FIGHT_STATISTICS")]
	public class Guild_fight_statisticsCmd : Command
	{
		public Guild_fight_statisticsCmd()
		{
		}
	}
	/// <summary>
	/// One fight-log entry. Its Int64 video_time_stamp has the same type as
	/// GuildFightVideoUp.videoTimeStamp, so a stamp taken from an entry fits there unchanged.
	/// </summary>
	public class Guild_fight_statistics
	{
		/// <summary>
		/// A Byte, so entry ids range from 0 to 255.
		/// </summary>
		public Byte id;
		/// <summary>
		/// 进攻玩家的名字
		/// </summary>
		public String offensiveName;
		/// <summary>
		/// 防守玩家的名字
		/// </summary>
		public String defendName;
		/// <summary>
		/// 掠夺结果1.winOffensive=1;//进攻玩家胜利      2.winDefend=2;//防守玩家胜利
		/// </summary>
		public Byte result;
		/// <summary>
		/// 资源点增减值
		/// </summary>
		public Int32 plunderRes;
		/// <summary>
		/// 挑战的时间
		/// </summary>
		public Int64 video_time_stamp;
	}
	/// <summary>
	/// The attribute names Guild_FightDown; no attribute in this file names Guild_FightUp.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GUILD_FIGHT, typeof(Guild_FightDown), "GUILD_FIGHT")]
	public class Guild_fight_cmd : Command
	{
		public Guild_fight_cmd()
		{
		}
	}
	/// <summary>
	/// Holds an Int64 player id and one entry per round, each entry pairing a round number with the
	/// hero ids chosen for it.
	/// </summary>
	public class Guild_FightUp
	{
		public Int64 playerId;
		public Guild_FightRoundItem[] rounds;
	}
	public class Guild_FightRoundItem
	{
		/// <summary>
		/// A Byte round number, from 0 to 255, matching the round byte in Guild_FightOppRound.
		/// </summary>
		public Byte round;
		/// <summary>
		/// Hero ids are Int32, the same width as the heroId fields elsewhere in this file.
		/// </summary>
		public Int32[] heroIds;
	}
	/// <summary>
	/// factor is an Int16, which holds the -1 loss value. rounds mirrors Guild_FightUp.rounds but
	/// lists the opponent's heroes for each round instead of the player's hero ids.
	/// </summary>
	public class Guild_FightDown
	{
		/// <summary>
		/// 0：胜利  -1：失败
		/// </summary>
		public Int16 factor;
		/// <summary>
		/// Each entry keys a set of opponent heroes by the same Byte round number used in
		/// Guild_FightRoundItem.
		/// </summary>
		public Guild_FightOppRound[] rounds;
		public Expedition_reward[] expedition_reward;
	}
	public class Guild_FightOppRound
	{
		public Byte round;
		public Opp_heroes[] opp_heroes;
	}
	[Cmd((Int32)ProtocolCmd.GuildFightTime, typeof(Guild_FightTimeDown), "GUILD_FIGHT_TIME")]
	public class GuildFightTimeCmd : Command
	{
		public GuildFightTimeCmd()
		{
		}
	}
	/// <summary>
	/// The countdowns here are Int64, while GuildFightStatusDown carries start and end countdowns
	/// as Int32. The two classes share rewardsIndex and rewardsRemain with identical types.
	/// </summary>
	public class Guild_FightTimeDown
	{
		/// <summary>
		/// 公会战开始的倒数
		/// </summary>
		public Int64 RemainStart;
		/// <summary>
		/// 公会战结束的倒数
		/// </summary>
		public Int64 RemainOver;
		/// <summary>
		/// 当前展示的资源点奖励，服务器根据资源点数判断
		/// </summary>
		public Byte rewardsIndex;
		/// <summary>
		/// 展示资源点的倒数
		/// </summary>
		public Int32 rewardsRemain;
	}
	/// <summary>
	/// 得到公会战视屏
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildFightVideo, typeof(GuildFightVideoDown), "获取公会战录相")]
	public class GuildFightVideoCmd : Command
	{
		public GuildFightVideoCmd()
		{
		}
	}
	/// <summary>
	/// videoTimeStamp is the Int64 that selects a recording, the same type as
	/// Guild_fight_statistics.video_time_stamp.
	/// </summary>
	public class GuildFightVideoUp
	{
		public Int64 videoTimeStamp;
	}
	/// <summary>
	/// The recording arrives as a raw Byte array; nothing in this file reads its layout.
	/// </summary>
	public class GuildFightVideoDown
	{
		/// <summary>
		/// 录相数据
		/// </summary>
		public Byte[] video;
	}
	/// <summary>
	/// 更新公会战力
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildUpdatePower, typeof(GuildUpdatePowreDown), "更新公会战力")]
	public class GuildUpdatePowerCmd : Command
	{
		public GuildUpdatePowerCmd()
		{
		}
	}
	/// <summary>
	/// Holds a single Int32 power total for the update-power code.
	/// </summary>
	public class GuildUpdatePowreDown
	{
		public Int32 power;
	}
	/// <summary>
	/// 公会战查看敌对公会物资点
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildUpdateOppGuildSources, typeof(GuildUpdateOppGuildResourcesDown), "更新敌对公会资源")]
	public class GuildUpdateOppGuildSourcesCmd : Command
	{
		public GuildUpdateOppGuildSourcesCmd()
		{
		}
	}
	/// <summary>
	/// Carries an opposing guild's name, rank and resource count. type and winMark are single
	/// Bytes, each from 0 to 255.
	/// </summary>
	public class GuildUpdateOppGuildResourcesDown
	{
		/// <summary>
		/// 公会名
		/// </summary>
		public String oppGuildName;
		/// <summary>
		/// 排名
		/// </summary>
		public Int32 rank;
		/// <summary>
		/// 通知类型0，1，2
		/// </summary>
		public Byte type;
		/// <summary>
		/// 资源数
		/// </summary>
		public Int32 resources;
		/// <summary>
		/// 胜利标记
		/// </summary>
		public Byte winMark;
	}
	/// <summary>
	/// Names GuildBeRemovedDown, which declares no fields, so the payload shape for this code is
	/// empty.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildBeRemoved, typeof(GuildBeRemovedDown), "被移除出公会")]
	public class GuildBeRemovedCmd : Command
	{
		public GuildBeRemovedCmd()
		{
		}
	}
	public class GuildBeRemovedDown
	{
	}
	/// <summary>
	/// 获取某工会的入会申请人数
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildGetAppliersNum, typeof(GuildGetAppliersNumDown), "获陬公会申请人数")]
	public class GuildGetAppliersNumCmd : Command
	{
		public GuildGetAppliersNumCmd()
		{
		}
	}
	/// <summary>
	/// num is an Int32 applicant count; step is a Byte, from 0 to 255.
	/// </summary>
	public class GuildGetAppliersNumDown
	{
		public Int32 num;
		public Byte step;
	}
	[Cmd((Int32)ProtocolCmd.GuildFightStatus, typeof(GuildFightStatusDown), "获取公会战状态")]
	public class GuildFightStatusCmd : Command
	{
		public GuildFightStatusCmd()
		{
		}
	}
	/// <summary>
	/// type is a Byte state code; the other four fields match Guild_FightTimeDown by name, but its
	/// countdowns are Int32 instead of Int64.
	/// </summary>
	public class GuildFightStatusDown
	{
		/// <summary>
		/// 公会战状态
		/// </summary>
		public Byte type;
		/// <summary>
		/// 公会战开始的倒数
		/// </summary>
		public Int32 startRemain;
		/// <summary>
		/// 公会战结束的倒数
		/// </summary>
		public Int32 endRemain;
		/// <summary>
		/// 当前展示的资源点奖励，服务器根据资源点数判断
		/// </summary>
		public Byte rewardsIndex;
		/// <summary>
		/// 展示资源点的倒数
		/// </summary>
		public Int32 rewardsRemain;
	}
	/// <summary>
	/// The set and get apply-mode commands both name GetGuildApplyModeDown as their payload type.
	/// Its one autoAgree Byte has the same name and type as the field in SetGuildApplyModeUp.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildSetGuildApplyMode, typeof(GetGuildApplyModeDown), "设置公会申请批准模式")]
	public class GuildSetGuildApplyModeCmd : Command
	{
		public GuildSetGuildApplyModeCmd()
		{
		}
	}
	public class SetGuildApplyModeUp
	{
		public Byte autoAgree;
	}
	/// <summary>
	/// The attribute gives only a code and a label; the status byte for this command is held by
	/// OpenGuildFightPanelStatusUp.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildOpenGuildFightPanelStatus, (String)"设置打开公会战面板的状态")]
	public class GuildOpenGuildFightPanelStatusCmd : Command
	{
		public GuildOpenGuildFightPanelStatusCmd()
		{
		}
	}
	public class OpenGuildFightPanelStatusUp
	{
		/// <summary>
		/// 等1表示打开，0表示关闭
		/// </summary>
		public Byte status;
	}
	[Cmd((Int32)ProtocolCmd.GuildGetGuildApplyMode, typeof(GetGuildApplyModeDown), "获取公会申请批准模式")]
	public class GuildGetGuildApplyModeCmd : Command
	{
		public GuildGetGuildApplyModeCmd()
		{
		}
	}
	public class GetGuildApplyModeDown
	{
		public Byte autoAgree;
	}
	[Cmd((Int32)ProtocolCmd.GetGuildTeam, typeof(GetGuildTeamDown), "获取公会队伍信息")]
	public class GetGuildTeamCmd : Command
	{
		public GetGuildTeamCmd()
		{
		}
	}
	/// <summary>
	/// maxGuildEditorTeamCount is a Byte, so the cap on editable teams is at most 255; teams holds
	/// the current team list.
	/// </summary>
	public class GetGuildTeamDown
	{
		public Byte maxGuildEditorTeamCount;
		public GuildTeam[] teams;
	}
	/// <summary>
	/// Has the same two fields, with the same types, as EditorGuildTeamUp, so a team read from
	/// GetGuildTeamDown can be copied field for field into an edit entry.
	/// </summary>
	public class GuildTeam
	{
		public Byte teamID;
		public Int32[] teamersId;
	}
	/// <summary>
	/// The payload type is an array of EditorGuildTeamUp, so one message under this code describes
	/// several teams.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.EditorGuildTeam, typeof(EditorGuildTeamUp[]), "编辑公会队伍信息")]
	public class EditorGuildTeamCmd : Command
	{
		public EditorGuildTeamCmd()
		{
		}
	}
	public class EditorGuildTeamUp
	{
		public Byte teamID;
		public Int32[] teamersId;
	}
	[Cmd((Int32)ProtocolCmd.ChangeGuildTeam, typeof(ChangeGuildTeamUp), "切换公会队伍信息")]
	public class ChangeGuildTeamCmd : Command
	{
		public ChangeGuildTeamCmd()
		{
		}
	}
	/// <summary>
	/// from and to are two Bytes, each from 0 to 255, which name the two sides of the switch.
	/// </summary>
	public class ChangeGuildTeamUp
	{
		public Byte from;
		public Byte to;
	}
	/// <summary>
	/// 修改工会名
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildModifyName, typeof(GuildModifyNameDown), "修改公会名")]
	public class GuildModifyNameCmd : Command
	{
		public GuildModifyNameCmd()
		{
		}
	}
	/// <summary>
	/// GuildModifyNameUp and GuildModifyNameDown declare the same fields, an Int64 guildId and a
	/// String guildName; only the Down type is named by the attribute.
	/// </summary>
	public class GuildModifyNameUp
	{
		public Int64 guildId;
		public String guildName;
	}
	public class GuildModifyNameDown
	{
		public Int64 guildId;
		public String guildName;
	}
	/// <summary>
	/// 更新推荐对手数据
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildRefreshPromotedEnemies, typeof(GuildRefreshEnemiesDown), "刷新公会推荐位")]
	public class GuildRefreshPromotedEnemiesCmd : Command
	{
		public GuildRefreshPromotedEnemiesCmd()
		{
		}
	}
	public class GuildRefreshEnemiesDown
	{
		/// <summary>
		/// 推荐的玩家信息
		/// </summary>
		public promoteEnemyPlayerInfo[] enemyPlayerInfo;
	}
	public class GuildRefreshEnemiesUp
	{
		/// <summary>
		/// 刷新类型  0：是刷新对手信息   1：刷新对手阵容信息
		/// </summary>
		public Byte type;
	}
	/// <summary>
	/// 获取所有佣兵信息
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildAllMercenaried, typeof(GuildAllMercenariesDown), "获取所有佣兵信息")]
	public class GuildAllMercenariedCmd : Command
	{
		public GuildAllMercenariedCmd()
		{
		}
	}
	/// <summary>
	/// GuildMercenaryDown.playerId and hasExployedPlayerIds are both Int64, so each offered
	/// mercenary's owner can be compared directly against the already-hired list.
	/// </summary>
	public class GuildAllMercenariesDown
	{
		/// <summary>
		/// 佣兵信息
		/// </summary>
		public GuildMercenaryDown[] mercenaries;
		/// <summary>
		/// 已经雇佣过该玩家的玩家id，一个玩家每天只能从一个玩家手中雇佣一次佣兵
		/// </summary>
		public Int64[] hasExployedPlayerIds;
	}
	/// <summary>
	/// 可被雇佣的佣兵信息
	/// </summary>
	public class GuildMercenaryDown
	{
		/// <summary>
		/// 可供雇佣的玩家ID
		/// </summary>
		public Int64 playerId;
		/// <summary>
		/// 可供雇佣的玩家名
		/// </summary>
		public String playerName;
		/// <summary>
		/// 可供雇佣的英雄的Id（TplId）
		/// </summary>
		public Int32 heroId;
		/// <summary>
		/// 佣兵派出的时间的时间戳，服务端发送过来1970到现在的毫秒数，单位毫秒
		/// </summary>
		public Int32 dispatchTime;
		/// <summary>
		/// 佣兵战斗一次所获得的友谊点奖励
		/// </summary>
		public Int32 fightIncome;
		/// <summary>
		/// 可雇佣的英雄的等级
		/// </summary>
		public Byte heroLv;
		/// <summary>
		/// 英雄星级
		/// </summary>
		public Int32 heroStarLv;
		/// <summary>
		/// 英雄阶级
		/// </summary>
		public Int32 heroGrade;
		/// <summary>
		/// 综合战斗力
		/// </summary>
		public Int32 power;
		/// <summary>
		/// 雇佣花费总价
		/// </summary>
		public Int32 exployCost;
		/// <summary>
		/// skinName is an Int32, not a String.
		/// </summary>
		public Int32 skinName;
	}
	/// <summary>
	/// 获取佣兵的详细信息，用来展示查看的
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildMercenaryDetailInfo, typeof(GuildMercenaryDetailInfoDown), "获取佣兵详细信息")]
	public class GuildMercenaryDetailInfoCmd : Command
	{
		public GuildMercenaryDetailInfoCmd()
		{
		}
	}
	/// <summary>
	/// playerId and heroId have the same types as the fields of the same names in
	/// GuildMercenaryDown, so an entry from the mercenary list supplies both values.
	/// </summary>
	public class GuildMercenaryDetailInfoUp
	{
		/// <summary>
		/// 玩家Id
		/// </summary>
		public Int64 playerId;
		/// <summary>
		/// 英雄Id
		/// </summary>
		public Int32 heroId;
	}
	/// <summary>
	/// Holds the owner's profile fields plus an Update_heroDown record for the hero. playerIcon is
	/// an Int16, while playerFrame and playerLevel are Int32.
	/// </summary>
	public class GuildMercenaryDetailInfoDown
	{
		public String playerName;
		public Int16 playerIcon;
		public Int32 playerFrame;
		public Int32 playerLevel;
		public Update_heroDown heroInfo;
	}
	/// <summary>
	/// No payload type is given; GUildDispatchMercenaryUp holds the single Int32 heroId.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildDispatchMercenary, (String)"派出佣兵")]
	public class GuildDispatchMercenaryCmd : Command
	{
		public GuildDispatchMercenaryCmd()
		{
		}
	}
	public class GUildDispatchMercenaryUp
	{
		public Int32 heroId;
	}
	/// <summary>
	/// 召回佣兵
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildRecallMercenary, (String)"召回佣兵")]
	public class GuildRecallMercenaryCmd : Command
	{
		public GuildRecallMercenaryCmd()
		{
		}
	}
	/// <summary>
	/// Has the same single Int32 heroId as GUildDispatchMercenaryUp; dispatch and recall differ
	/// only by command code.
	/// </summary>
	public class GuildRecallMercenaryUp
	{
		public Int32 heroId;
	}
	/// <summary>
	/// 打开公会仓库物品列表
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildWarehouseDatas, typeof(SpoilsData), "公会仓库物品列表")]
	public class GuildWarehouseDatasCmd : Command
	{
		public GuildWarehouseDatasCmd()
		{
		}
	}
	/// <summary>
	/// Although it has neither an Up nor a Down suffix, this class is the payload type named for
	/// the warehouse list code.
	/// </summary>
	public class SpoilsData
	{
		/// <summary>
		/// 已申请的物品ID(<=0时，此属性无效；>0时表示此ID已经申请过，客户端置灰）
		/// </summary>
		public Int32 hasApplyID;
		/// <summary>
		/// 玩家的工会等级
		/// </summary>
		public Byte playerRank;
		public SpoilData[] spoilDatas;
	}
	/// <summary>
	/// The payload is an array, one SpoilApplyPlayerMsgDown for each entry in the application queue
	/// of the requested good.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildGetSpoilApplyPlayerList, typeof(SpoilApplyPlayerMsgDown[]), "获取指定物品的申请队列信息")]
	public class GuildGetSpoilApplyPlayerListCmd : Command
	{
		public GuildGetSpoilApplyPlayerListCmd()
		{
		}
	}
	public class SpoilApplyPlayerMsgUp
	{
		/// <summary>
		/// 物品ID
		/// </summary>
		public Int32 goodId;
		/// <summary>
		/// 类似objId，不是必带属性。玩家在副本中申请的话，需要传入副本Id；其他情况可以传入0或者负数。
		/// </summary>
		public Int32 chapterId;
	}
	/// <summary>
	/// Each field is marked as meaningless for NPC entries, so an entry in the queue may stand for
	/// an NPC. icon is a String here, while the other icon fields in this file are Int16.
	/// </summary>
	public class SpoilApplyPlayerMsgDown
	{
		/// <summary>
		/// 玩家的Id（NPC无意义）
		/// </summary>
		public Int64 playerId;
		/// <summary>
		/// 玩家的姓名（NPC无意义）
		/// </summary>
		public String playerName;
		/// <summary>
		/// 玩家的等级（NPC无意义)
		/// </summary>
		public Int32 playerLevel;
		/// <summary>
		/// 玩家的头像（NPC无意义)
		/// </summary>
		public String icon;
		/// <summary>
		/// 玩家的头像框（NPC无意义）
		/// </summary>
		public Int32 frame;
		/// <summary>
		/// 玩家的VIP等级（NPC无意义）
		/// </summary>
		public Byte vip;
	}
	[Cmd((Int32)ProtocolCmd.GuildApplySpoil, (String)"申请公会仓库物品")]
	public class GuildApplySpoilCmd : Command
	{
		public GuildApplySpoilCmd()
		{
		}
	}
	/// <summary>
	/// The payload is an array, one DistributionRecordDataDown per distribution record.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildDistributionRecordData, typeof(DistributionRecordDataDown[]), "获取分配记录")]
	public class GuildDistributionRecordDataCmd : Command
	{
		public GuildDistributionRecordDataCmd()
		{
		}
	}
	/// <summary>
	/// Records both the allocator and the receiver by Int64 id and by name, along with the item id,
	/// the count and an Int32 allocation time.
	/// </summary>
	public class DistributionRecordDataDown
	{
		/// <summary>
		/// 分配者玩家的Id
		/// </summary>
		public Int64 allocatorId;
		/// <summary>
		/// 分配者玩家的姓名
		/// </summary>
		public String allocatorName;
		/// <summary>
		/// 接受玩家的Id
		/// </summary>
		public Int64 receiverId;
		/// <summary>
		/// 接受玩家的名字
		/// </summary>
		public String receiverName;
		/// <summary>
		/// 分配物品的Id
		/// </summary>
		public Int32 goodId;
		/// <summary>
		/// 物品数量
		/// </summary>
		public Int32 goodNum;
		/// <summary>
		/// 分配时间
		/// </summary>
		public Int32 allocationTime;
	}
	/// <summary>
	/// The attribute has no payload type; ManualDistributorSpoilUp carries the good id and the
	/// receiving player.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GuildManualDistributorSpoil, (String)"手动分发物品")]
	public class GuildManualDistributorSpoilCmd : Command
	{
		public GuildManualDistributorSpoilCmd()
		{
		}
	}
	/// <summary>
	/// playerId is an Int64, like the player ids in SpoilApplyPlayerMsgDown, so an id picked from
	/// the applicant list fits here directly.
	/// </summary>
	public class ManualDistributorSpoilUp
	{
		/// <summary>
		/// 手动分配的物品Id
		/// </summary>
		public Int32 goodId;
		/// <summary>
		/// 被手动分配的玩家id，已到达0时表示该物品无人可以接收
		/// </summary>
		public Int64 playerId;
	}
	/// <summary>
	/// 开始组队副本
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GetTeamCopyData, typeof(GetTeamCopyDataDown[]), "getTeamCopyData")]
	public class GetTeamCopyDataCmd : Command
	{
		public GetTeamCopyDataCmd()
		{
		}
	}
	/// <summary>
	/// One entry per chapter in an array payload. process is an Int16, status and isPassed are
	/// Bytes, and openAndResetCost is an Int32.
	/// </summary>
	public class GetTeamCopyDataDown
	{
		public Int32 chapterId;
		public Int32 remaindSecond;
		public Int16 process;
		public Byte status;
		public Byte isPassed;
		public Int32 openAndResetCost;
	}
	/// <summary>
	/// 请求 组队副本详细数据
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GetTeamCopyDetailData, typeof(GetTeamCopyDetailDataDown[]), "getTeamCopyDetailData")]
	public class GetTeamCopyDetailDataCmd : Command
	{
		public GetTeamCopyDetailDataCmd()
		{
		}
	}
	/// <summary>
	/// chapterId and remaindSecond match GetTeamCopyDataDown by name and type. remaindTimes is a
	/// Byte, and turnInfo lists progress for each turn.
	/// </summary>
	public class GetTeamCopyDetailDataDown
	{
		public Int32 chapterId;
		public Byte remaindTimes;
		public Int32 remaindSecond;
		public TurnInfo[] turnInfo;
	}
	/// <summary>
	/// turnId is an Int32 of the same name and type as the one sent in GetTeamCopyTurnDataUp,
	/// LockTeamCopyUp and EnterTeamCopyFightUp, so a TurnInfo entry can supply the id for those
	/// messages.
	/// </summary>
	public class TurnInfo
	{
		public Int32 turnId;
		/// <summary>
		/// An Int16, the same width as the other progress fields in the team-dungeon messages
		/// (process and hpProcess).
		/// </summary>
		public Int16 turnProces;
	}
	/// <summary>
	/// 获取 组队副本回合详细数据
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GetTeamCopyTurnData, typeof(GetTeamCopyTurnDataDown), "getTeamCopyTurnData")]
	public class GetTeamCopyTurnDataCmd : Command
	{
		public GetTeamCopyTurnDataCmd()
		{
		}
	}
	public class GetTeamCopyTurnDataUp
	{
		public Int32 turnId;
	}
	/// <summary>
	/// Describes one turn: an orderId Byte, the enemies with their HP progress, a state Byte, and
	/// icon, frame, level and nickname fields.
	/// </summary>
	public class GetTeamCopyTurnDataDown
	{
		public Byte orderId;
		public EnemyInfo[] enemyInfo;
		public Byte state;
		public Int16 icon;
		public Int32 nowFrame;
		public Int32 level;
		public String nickName;
	}
	/// <summary>
	/// Pairs each Int32 enemyId with an Int16 hpProcess value.
	/// </summary>
	public class EnemyInfo
	{
		public Int32 enemyId;
		public Int16 hpProcess;
	}
	/// <summary>
	/// 锁定组队副本 回合地图
	/// </summary>
	[Cmd((Int32)ProtocolCmd.LockTeamCopy, typeof(LockTeamCopyDown), "lockTeamCopy")]
	public class LockTeamCopyCmd : Command
	{
		public LockTeamCopyCmd()
		{
		}
	}
	public class LockTeamCopyUp
	{
		public Int32 turnId;
		/// <summary>
		/// 1为上锁 2为解锁
		/// </summary>
		public Byte type;
	}
	/// <summary>
	/// remaindSecond is a Byte here but an Int32 in the other team-dungeon replies, so this
	/// countdown can only hold 0 to 255.
	/// </summary>
	public class LockTeamCopyDown
	{
		public Byte remaindSecond;
	}
	/// <summary>
	/// 开启和重置副本协议
	/// </summary>
	[Cmd((Int32)ProtocolCmd.OpenTeamCopy, typeof(OpenTeamCopyDown), "openTeamCopy")]
	public class OpenTeamCopyCmd : Command
	{
		public OpenTeamCopyCmd()
		{
		}
	}
	/// <summary>
	/// type is a Byte that, per the command summary, covers both opening and resetting the chapter.
	/// </summary>
	public class OpenTeamCopyUp
	{
		public Int32 chapterId;
		public Byte type;
	}
	/// <summary>
	/// Among the team-dungeon messages, only this reply carries guildCurActive, an Int32.
	/// </summary>
	public class OpenTeamCopyDown
	{
		public Int32 chapterId;
		public Int32 remaindSecond;
		public Int16 process;
		public Int32 guildCurActive;
	}
	/// <summary>
	/// 开始战斗
	/// </summary>
	[Cmd((Int32)ProtocolCmd.EnterTeamCopyFight, typeof(EnterTeamCopyFightDown), "enterTeamCopyFight")]
	public class EnterTeamCopyFightCmd : Command
	{
		public EnterTeamCopyFightCmd()
		{
		}
	}
	/// <summary>
	/// heroes is an Int32 id array. A fight without a mercenary sends 0 in both mercenaryPlayerId
	/// and mercenaryId.
	/// </summary>
	public class EnterTeamCopyFightUp
	{
		public Int32 turnId;
		public Int32[] heroes;
		/// <summary>
		/// 佣兵所属玩家，没有则为0
		/// </summary>
		public Int64 mercenaryPlayerId;
		/// <summary>
		/// 佣兵id，没有则为0
		/// </summary>
		public Int32 mercenaryId;
	}
	/// <summary>
	/// turnId has the same type as EnterTeamCopyFightUp.turnId. oppHeroes groups enemy heroes by
	/// Int32 orderId, and mercenaries uses Update_heroDown, the same type as
	/// GuildMercenaryDetailInfoDown.heroInfo.
	/// </summary>
	public class EnterTeamCopyFightDown
	{
		public Int32 turnId;
		/// <summary>
		/// 结算结果(-1：敌方胜利,0：我方胜利,-2：未完成数据初始化，非正常结果)
		/// </summary>
		public Int16 factor;
		public OppHeroes[] oppHeroes;
		/// <summary>
		/// 用来战斗和展示的佣兵
		/// </summary>
		public Update_heroDown[] mercenaries;
	}
	public class OppHeroes
	{
		public Int32 orderId;
		public OppHero[] oppHero;
	}
	/// <summary>
	/// hp and lowestHp are separate Int32 fields, so a hero's final value and the lowest value it
	/// reached during the round are kept apart; mp and maxHp are Int32 as well.
	/// </summary>
	public class OppHero
	{
		public Int32 oppHeroId;
		public Int32 mp;
		public Int32 hp;
		/// <summary>
		/// 回合过程中最低值，结算时回传
		/// </summary>
		public Int32 lowestHp;
		public Int32 maxHp;
	}
	/// <summary>
	/// 组队副本战斗结算
	/// </summary>
	[Cmd((Int32)ProtocolCmd.TeamCopyFightOver, typeof(TeamCopyFightOverDown), "teamCopyFightOver")]
	public class TeamCopyFightOverCmd : Command
	{
		public TeamCopyFightOverCmd()
		{
		}
	}
	/// <summary>
	/// fightResult is an Int16, like the factor fields. orderData mirrors the orderId grouping of
	/// OppHeroes but carries only an enemy id and hp for each entry.
	/// </summary>
	public class TeamCopyFightOverUp
	{
		public Int16 fightResult;
		public Int32 totalDamage;
		public OrderData[] orderData;
		public SpecialData specialData;
	}
	public class OrderData
	{
		public Int32 orderId;
		public EnemyData[] enemyData;
	}
	public class EnemyData
	{
		public Int32 enemyId;
		public Int32 hp;
	}
	/// <summary>
	/// Returns an Int32 coin amount and a list of KillReward entries, each an Int32 goodsId with an
	/// Int32 amount.
	/// </summary>
	public class TeamCopyFightOverDown
	{
		public Int32 coin;
		public KillReward[] killReward;
	}
	public class KillReward
	{
		public Int32 goodsId;
		public Int32 amount;
	}
	/// <summary>
	/// UPDATE ACHIEVEMENT
	/// </summary>
	[Cmd((Int32)ProtocolCmd.UPDATE_ACHIEVEMENT, typeof(Update_achievementDown[]), "update_achievement")]
	public class Update_achievementCmd : Command
	{
		public Update_achievementCmd()
		{
		}
	}
	/// <summary>
	/// The attribute names an array payload, so one update can cover several achievements; progress
	/// is an Int32.
	/// </summary>
	public class Update_achievementDown
	{
		/// <summary>
		/// ach id
		/// </summary>
		public Int32 id;
		/// <summary>
		/// 0 not begun
		/// </summary>
		public Byte status;
		public Int32 progress;
	}
	/// <summary>
	/// 领取奖励
	/// </summary>
	[Cmd((Int32)ProtocolCmd.LING_ACHIEVEMENT, typeof(Ling_achievementDown[]), "ling_achievement")]
	public class Ling_achievementCmd : Command
	{
		public Ling_achievementCmd()
		{
		}
	}
	/// <summary>
	/// id is an array, so several achievements can be claimed in one message; the reply is an array
	/// of goods id and count pairs.
	/// </summary>
	public class Ling_achievementUp
	{
		public Int32[] id;
	}
	public class Ling_achievementDown
	{
		/// <summary>
		/// 奖励的物品id
		/// </summary>
		public Int32 goods_id;
		/// <summary>
		/// 数量
		/// </summary>
		public Int32 num;
	}
	/// <summary>
	/// The payload is one Dian_achievementDown holding an Int32 sum.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.DIAN_ACHIEVEMENT, typeof(Dian_achievementDown), "sum_achievement")]
	public class Dian_achievementCmd : Command
	{
		public Dian_achievementCmd()
		{
		}
	}
	public class Dian_achievementDown
	{
		public Int32 sum;
	}
	/// <summary>
	/// 0代表账号  1代表工会闭
	/// </summary>
	[Cmd((Int32)ProtocolCmd.LAST_LOGIN_WAY, typeof(Byte), "last_login_way")]
	public class LastLoginWayCmd : Command
	{
		/// <summary>
		/// The attribute on this command names the primitive Byte itself as the payload type; it is
		/// the only command in this file with no wrapper class.
		/// </summary>
		public LastLoginWayCmd()
		{
		}
	}
	[Cmd((Int32)ProtocolCmd.SYSTEM_NOTICE, typeof(System_noticeDown), "update_achievement")]
	public class System_noticeCmd : Command
	{
		public System_noticeCmd()
		{
		}
	}
	/// <summary>
	/// notice_id is an Int32 and notice_params is a String array, so a notice is an id plus any
	/// number of string arguments.
	/// </summary>
	public class System_noticeDown
	{
		/// <summary>
		/// 资源名
		/// </summary>
		public Int32 notice_id;
		/// <summary>
		/// 枚举后的key值
		/// </summary>
		public String[] notice_params;
	}
	/// <summary>
	/// Tutorial progress arrives as an Int32 array.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_TOTURIAL_PROCESS, typeof(Get_toturial_processDown), "get the process of toturial")]
	public class Get_toturial_processCmd : Command
	{
		public Get_toturial_processCmd()
		{
		}
	}
	public class Get_toturial_processDown
	{
		public Int32[] process;
	}
	/// <summary>
	/// Neither complete nor cover names a payload type. Complete_toturialUp sends one Int32
	/// process, while Cover_toturialUp sends an array of them.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.COMPLETE_TOTURIAL, (String)"set the toturial's complition")]
	public class Complete_toturialCmd : Command
	{
		public Complete_toturialCmd()
		{
		}
	}
	public class Complete_toturialUp
	{
		public Int32 process;
	}
	[Cmd((Int32)ProtocolCmd.COVER_TOTURIAL, (String)"cover the toturial's complition")]
	public class Cover_toturialCmd : Command
	{
		public Cover_toturialCmd()
		{
		}
	}
	public class Cover_toturialUp
	{
		public Int32[] process;
	}
	/// <summary>
	/// 推送消息匹配玩家
	/// </summary>
	[Cmd((Int32)ProtocolCmd.INFORMATION_PUSH_SERVICE, (String)"消息推送")]
	public class Information_push_serviceCmd : Command
	{
		public Information_push_serviceCmd()
		{
		}
	}
	/// <summary>
	/// Sends a single String token_id; the attribute declares no payload type.
	/// </summary>
	public class Information_push_serviceUp
	{
		public String token_id;
	}
	/// <summary>
	/// UPDATE_ACTIVITY and UPDATE_NEW_ACTIVITY both name an array of UpdateActivityDown, so the two
	/// codes share one entry shape.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.UPDATE_ACTIVITY, typeof(UpdateActivityDown[]), "Update New Activity")]
	public class UpdateActivityCmd : Command
	{
		public UpdateActivityCmd()
		{
		}
	}
	/// <summary>
	/// For each activity: a status Byte, progress and leftSeconds as Int32, and pickedRewards as an
	/// Int32 array.
	/// </summary>
	public class UpdateActivityDown
	{
		public Int32 id;
		public Byte status;
		public Int32 progress;
		public Int32 leftSeconds;
		public Int32[] pickedRewards;
	}
	[Cmd((Int32)ProtocolCmd.CLAIM_ACTIVITY_REWARDS, typeof(ClaimActivityRewardsDown), "Claim Activity Rewards")]
	public class ClaimActivityRewardsCmd : Command
	{
		public ClaimActivityRewardsCmd()
		{
		}
	}
	/// <summary>
	/// Sends an activity id and a progress value, both Int32.
	/// </summary>
	public class ClaimActivityRewardsUp
	{
		public Int32 id;
		public Int32 progress;
	}
	/// <summary>
	/// The reply holds a result Byte, with activityId and proccess as Int32.
	/// </summary>
	public class ClaimActivityRewardsDown
	{
		public Byte result;
		public Int32 activityId;
		public Int32 proccess;
	}
	[Cmd((Int32)ProtocolCmd.UPDATE_NEW_ACTIVITY, typeof(UpdateActivityDown[]), "update new activity info")]
	public class UpdateNewActivityCmd : Command
	{
		public UpdateNewActivityCmd()
		{
		}
	}
	/// <summary>
	/// 拉取闪卡天数
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_FLASH_CARD_DAYS, typeof(GetFlashCardDaysDown), "上线拉取闪卡天数")]
	public class GetFlashCardDaysCmd : Command
	{
		public GetFlashCardDaysCmd()
		{
		}
	}
	public class GetFlashCardDaysDown
	{
		/// <summary>
		/// 当前已购买天数
		/// </summary>
		public Int32 day;
	}
	/// <summary>
	/// 获取闪卡具体信息
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_FLASH_CARD_INFO, typeof(GetFlashCardInfoDown), "拉取具体闪卡信息")]
	public class GetFlashCardInfoCmd : Command
	{
		public GetFlashCardInfoCmd()
		{
		}
	}
	public class GetFlashCardInfoDown
	{
		/// <summary>
		/// 闪卡id
		/// </summary>
		public Int32 id;
		/// <summary>
		/// 领取倒计时,0说明领取完该闪卡.负数说明没有购买
		/// </summary>
		public Int32 LeftTime;
		/// <summary>
		/// 是否已祈福 0没有1已祈福
		/// </summary>
		public Byte isPrayed;
	}
	/// <summary>
	/// 领取或者购买闪卡
	/// </summary>
	[Cmd((Int32)ProtocolCmd.RECV_FLASH_CARD, typeof(RecvFlashCardMsgDown), "领取或者购买闪卡")]
	public class RecvFlashCardCmd : Command
	{
		public RecvFlashCardCmd()
		{
		}
	}
	/// <summary>
	/// type 1 covers praying. The separate PRAY_FLASH_CARD code sends PrayFlashCardUp, which
	/// carries only an id.
	/// </summary>
	public class RecvFlashCardMsgUp
	{
		/// <summary>
		/// 闪卡id
		/// </summary>
		public Int32 id;
		/// <summary>
		/// 0领取礼包 1祈福
		/// </summary>
		public Byte type;
	}
	public class RecvFlashCardMsgDown
	{
		/// <summary>
		/// 闪卡id返回
		/// </summary>
		public Int32 id;
	}
	[Cmd((Int32)ProtocolCmd.PRAY_FLASH_CARD, (String)"祈福按钮")]
	public class PrayFlashCardCmd : Command
	{
		public PrayFlashCardCmd()
		{
		}
	}
	public class PrayFlashCardUp
	{
		public Int32 id;
	}
	/// <summary>
	/// 是否打开乐透奖池提示
	/// </summary>
	[Cmd((Int32)ProtocolCmd.OPEN_SUPERLOTTERY, (String)"是否打开乐透奖池推送")]
	public class Open_superlotteryCmd : Command
	{
		public Open_superlotteryCmd()
		{
		}
	}
	/// <summary>
	/// isOpen is a single Byte flag.
	/// </summary>
	public class Open_superlotteryUp
	{
		public Byte isOpen;
	}
	/// <summary>
	/// 刷新大乐透面板
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_SUPERLOTTERY_INFO, typeof(Get_superlottery_infoDown), "乐透面板信息更新")]
	public class Get_superlottery_infoCmd : Command
	{
		public Get_superlottery_infoCmd()
		{
		}
	}
	/// <summary>
	/// my_bet_lists is an array of bet arrays, so it holds several bets, each with several Int32
	/// numbers; canBuy is a Byte.
	/// </summary>
	public class Get_superlottery_infoDown
	{
		public My_bet_lists[] my_bet_lists;
		public Int32 all_bonus;
		public Byte canBuy;
	}
	/// <summary>
	/// Wraps one Int32 bet_list, which gives an array of arrays when used in my_bet_lists.
	/// </summary>
	public class My_bet_lists
	{
		public Int32[] bet_list;
	}
	/// <summary>
	/// 推送奖池总价钱
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_SUPERLOTTERY_BONUS, typeof(Get_superlottery_bonusDown), "推送乐透奖金总额")]
	public class Get_superlottery_bonusCmd : Command
	{
		public Get_superlottery_bonusCmd()
		{
		}
	}
	public class Get_superlottery_bonusDown
	{
		public Int32 all_bonus;
	}
	/// <summary>
	/// 购买乐透
	/// </summary>
	[Cmd((Int32)ProtocolCmd.SEND_SUPERLOTTERY_BET, typeof(Send_superlottery_betDown), "发送乐透下注")]
	public class Send_superlottery_betCmd : Command
	{
		public Send_superlottery_betCmd()
		{
		}
	}
	/// <summary>
	/// current_bet_list is one Int32 array, the same shape as a single My_bet_lists.bet_list; the
	/// reply returns my_bet_lists and canBuy.
	/// </summary>
	public class Send_superlottery_betUp
	{
		public Int32[] current_bet_list;
	}
	public class Send_superlottery_betDown
	{
		public My_bet_lists[] my_bet_lists;
		public Byte canBuy;
	}
	/// <summary>
	/// 反馈当前时间周期
	/// </summary>
	[Cmd((Int32)ProtocolCmd.SEND_SUPERLOTTERY_STATE, typeof(Send_superlottery_stateDown), "查看大乐透当前状态")]
	public class Send_superlottery_stateCmd : Command
	{
		public Send_superlottery_stateCmd()
		{
		}
	}
	/// <summary>
	/// Holds only a Byte state, as Send_superlottery_is_closeDown does under a different code.
	/// </summary>
	public class Send_superlottery_stateDown
	{
		public Byte state;
	}
	/// <summary>
	/// 查看大乐透是否开启
	/// </summary>
	[Cmd((Int32)ProtocolCmd.SEND_SUPERLOTTERY_IS_CLOSE, typeof(Send_superlottery_is_closeDown), "查看大乐透是否开启")]
	public class Send_superlottery_is_closeCmd : Command
	{
		public Send_superlottery_is_closeCmd()
		{
		}
	}
	public class Send_superlottery_is_closeDown
	{
		public Byte state;
	}
	/// <summary>
	/// 反馈大乐透结果
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_SUPERLOTTERY_RESULT, typeof(Get_superlottery_resultDown), "获取大乐透结果")]
	public class Get_superlottery_resultCmd : Command
	{
		public Get_superlottery_resultCmd()
		{
		}
	}
	/// <summary>
	/// canGetReward is a Byte; results and rewards are Int32 arrays sent alongside my_bet_lists.
	/// </summary>
	public class Get_superlottery_resultDown
	{
		public Byte canGetReward;
		public My_bet_lists[] my_bet_lists;
		public Int32[] results;
		public Int32[] rewards;
	}
	/// <summary>
	/// 领取大乐透奖励
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_SUPERLOTTERY_REWARD, typeof(Get_superlottery_rewardDown), "获取大乐透奖励")]
	public class Get_superlottery_rewardCmd : Command
	{
		public Get_superlottery_rewardCmd()
		{
		}
	}
	/// <summary>
	/// Holds a result Byte and an Int32 goodsId.
	/// </summary>
	public class Get_superlottery_rewardDown
	{
		public Byte result;
		public Int32 goodsId;
	}
	/// <summary>
	/// 拉取QQ黄钻是否为VIP信息
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_QZONE_DATA, typeof(PlayerQzoneData), (String)"获取黄钻信息")]
	public class GetQzoneDataCmd : Command
	{
		public GetQzoneDataCmd()
		{
		}
	}
	/// <summary>
	/// Every flag field is a Byte rather than a bool, and yellow_vip_level is a Byte as well;
	/// nickname and figureurl are Strings.
	/// </summary>
	public class PlayerQzoneData
	{
		/// <summary>
		/// 昵称
		/// </summary>
		public String nickname;
		/// <summary>
		/// YYB的ICON图片
		/// </summary>
		public String figureurl;
		/// <summary>
		/// 是否为黄钻
		/// </summary>
		public Byte is_yellow_vip;
		/// <summary>
		/// 是否为年费黄钻
		/// </summary>
		public Byte is_yellow_year_vip;
		/// <summary>
		/// 黄钻等级(如果不是黄钻用户，该字段值为0)
		/// </summary>
		public Byte yellow_vip_level;
		/// <summary>
		/// 是否为豪华版黄钻
		/// </summary>
		public Byte is_yellow_high_vip;
		/// <summary>
		/// 是否新开号:获取黄钻每日礼包
		/// </summary>
		public Byte is_novice;
		/// <summary>
		/// 是否已领取过黄钻每日礼包:不能重复领取
		/// </summary>
		public Byte have_gotton_gift;
		/// <summary>
		/// 是否已看过黄钻新手礼包弹窗:一个角色只弹窗一次
		/// </summary>
		public Byte have_looked_novice_gift;
	}
	/// <summary>
	/// Has no Cmd attribute. Its String fields start as String.Empty, so a new instance holds empty
	/// strings rather than null, and serverid starts at 0.
	/// </summary>
	public class QzoneLoginData
	{
		public Int16 serverid;
		public String openid = String.Empty;
		public String openkey = String.Empty;
		public String pf = String.Empty;
		public String pfkey = String.Empty;
	}
	/// <summary>
	/// Inherits serverid, openid, openkey, pf and pfkey, and adds three more strings that also
	/// default to String.Empty.
	/// </summary>
	public class QzoneLoginDataExt : QzoneLoginData
	{
		public String iopenid = String.Empty;
		public String itime = String.Empty;
		public String invkey = String.Empty;
	}
	/// <summary>
	/// Neither yellow-diamond gift command names a payload type.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.GET_QZONE_DAILY_GIFT, (String)"获取黄钻每日礼包")]
	public class GetQzoneDailyGiftCmd : Command
	{
		public GetQzoneDailyGiftCmd()
		{
		}
	}
	[Cmd((Int32)ProtocolCmd.OPEN_YELLOW_VIP_NOVICE_GIFT_BOX, (String)"查看黄钻新手礼包")]
	public class OpenYellowVipNoviceGiftBoxCmd : Command
	{
		public OpenYellowVipNoviceGiftBoxCmd()
		{
		}
	}
	/// <summary>
	/// 获取藏宝地穴英雄数据
	/// </summary>
	[Cmd((Int32)ProtocolCmd.TreasureCheckHeroData, typeof(CheckTreasureHeroDown), "获取藏宝地穴英雄数据")]
	public class TreasureCheckHeroDataCmd : Command
	{
		public TreasureCheckHeroDataCmd()
		{
		}
	}
	/// <summary>
	/// Declares no fields.
	/// </summary>
	public class CheckTreasureHeroUp
	{
	}
	public class CheckTreasureHeroDown
	{
		public TreasureHeroList[] usedHeroList;
	}
	/// <summary>
	/// Each entry keeps a hero's current hp and mp along with its maxHp and the owner's Int64 id;
	/// heroMp is an Int16, while heroHp and maxHp are Int32.
	/// </summary>
	public class TreasureHeroList
	{
		/// <summary>
		/// 英雄ID
		/// </summary>
		public Int32 heroTplId;
		/// <summary>
		/// 英雄当前生命
		/// </summary>
		public Int32 heroHp;
		/// <summary>
		/// 英雄当前的MP
		/// </summary>
		public Int16 heroMp;
		/// <summary>
		/// 英雄的最大生命
		/// </summary>
		public Int32 maxHp;
		/// <summary>
		/// 英雄拥有者id
		/// </summary>
		public Int64 owerId;
	}
	/// <summary>
	/// The payload is an array of Treasure_Fight_Result_Down, each one pairing an attacked player's
	/// Int64 id with a list of GoodsSpec entries.
	/// </summary>
	[Cmd((Int32)ProtocolCmd.TreasureFightResult, typeof(Treasure_Fight_Result_Down[]), "进入抢夺资源战斗结算")]
	public class TreasureFightResultCmd : Command
	{
		public TreasureFightResultCmd()
		{
		}
	}
	/// <summary>
	/// fightResult is an Int16. winPlayerList and lostPlayerList sort players by outcome, process
	/// uses SpecialData as TeamCopyFightOverUp.specialData does, and fight_data is a raw byte
	/// array.
	/// </summary>
	public class Treasure_Fight_Result_Up
	{
		public Int16 fightResult;
		public WinPlayerList[] winPlayerList;
		public LostPlayerList[] lostPlayerList;
		public SpecialData process;
		/// <summary>
		/// 得到被胜利用户的资源信息
		/// </summary>
		public Byte[] fight_data;
	}
	public class Treasure_Fight_Result_Down
	{
		/// <summary>
		/// 被攻击方的用户信息
		/// </summary>
		public Int64 player;
		public GoodsSpec[] GoodsSpecs;
	}
	[Cmd((Int32)ProtocolCmd.TreasureFight, typeof(Treasure_FightDown), "进入抢夺资源战斗")]
	public class TreasureFightCmd : Command
	{
		public TreasureFightCmd()
		{
		}
	}
	/// <summary>
	/// Both mercenary fields are 0 when no mercenary is taken. This follows EnterTeamCopyFightUp,
	/// whose mercenary fields use the same Int64 and Int32 types.
	/// </summary>
	public class Treasure_FightUp
	{
		/// <summary>
		/// 英雄信息
		/// </summary>
		public Int32[] myHeroList;
		/// <summary>
		/// 佣兵所属玩家Id, 没有则为0
		/// </summary>
		public Int64 mercenaryOwenerId;
		/// <summary>
		/// 佣兵英雄的Id,没有则为0
		/// </summary>
		public Int32 mercenaryId;
		/// <summary>
		/// 要抢夺的玩家id
		/// </summary>
		public Int64 OppPlayerId;
	}
	/// <summary>
	/// factor uses the same 0 and -1 values as Guild_FightDown. playerLevel2 is a Byte, while the
	/// other level fields in this file are Int32, and mercenaries uses Update_heroDown as
	/// EnterTeamCopyFightDown does.
	/// </summary>
	public class Treasure_FightDown
	{
		/// <summary>
		/// 0：胜利  -1：失败
		/// </summary>
		public Int16 factor;
		public Int64 opp_player_id;
		public String playerName2;
		public Int16 playerIcon2;
		public Int32 playerFrame2;
		public Byte playerLevel2;
		public TreasureOppheroes[] opp_heroes;
		public Update_heroDown[] mercenaries;
	}
}
