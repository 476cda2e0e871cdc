/*
 * Keeps the client-side state of the player's guild membership and answers guild-fight and
 * mercenary queries. One instance is created when the type initializes and is reached through
 * instance. Init registers the protocol handlers once, and Clear removes them. Most handlers act
 * only on a zero error code: they copy the server payload into fields and then dispatch one of the
 * event name constants so views can refresh. The guild-fight helpers are stateless calculations
 * over enemy team arrays: they count teams with living heroes, pick the first living team by team
 * id, sum hit points and map team counts to a resource rate through guildResDic. Mercenary data is
 * rebuilt in full on each mercenaries message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

	public class GuildManager : IManager 
	{
		public const int BUFF_EFFECT_UNIT = 15;
		/// <summary>
		/// Offices start at 1. Other code compares raw office bytes rather than this enum: 1 for
		/// the owner in chairmanData and _OnTransOwnerComplete, 2 for managers in _OnGuildMembers.
		/// These numeric values must therefore stay as they are.
		/// </summary>
		public enum GuildMemberOffice : byte
		{
			GUILD_OWNER = 1,	// 工会长
			GUILD_MANAGER,		// 副会长
			GUILD_COMMON_MEMBER,// 普通成员
		}
		
		public const int MIN_GUILD_MEMBERS_FOR_GUILD_FIGHT = 2;		// 最少的,开启公会战的公会必须分配的人数.
		public const int GUILD_FIGHT_PAGE_SIZE = 4;					// 优势 而 不攻击的界面
		public const int GUILD_NAME_MIN_LEN = 4;					// 公会名字最小长度
		public const int GUILD_NAME_MAX_LEN = 6;					// 公会名字最大长度
		public const int GUILD_FIGHT_ATTACK_CD = 60*60;	 			// 被抢走之后,CD冷却时间
		
		public const int MAX_MANAGER_NUM = 2;  						//副会长人数 2人
		public const int GUILD_MEMBER_MAX_NUM = 25;					// 系统做了，能加入公会的最大人数。。。。
		public const int MAX_GUILD_FIGHT_NUM =2; 					// 一个帮会最多有几个宣战
		public const int MIN_LEVEL_FOR_CREATING_GUILD = 13;			//筹建公会的玩家的最低等级

		public const byte DISSOLUTION_GUILD = 1;
		public const byte QUIT_GUILD = 0;
		
    public enum GuildFightPromotingRefreshType : byte
    {
        GUILD_FIGHT_PROMOTING_REFRESH_TYPE_STRONGER = 1,
        GUILD_FIGHT_PROMOTING_REFRESH_TYPE_WEAKER,
    }

    public enum GuildFightPromotingType : byte
    {
        GUILD_FIGHT_PROMOTING_TYPE_HEALTH = 1,
        GUILD_FIGHT_PROMOTING_TYPE_POWER,
        GUILD_FIGHT_PROMOTING_TYPE_COMMON,
    }
    
    // 公会战的状态 
		public enum  GuildFightType: byte
		{
		    GUILD_FIGHT_TYPE_NOT_STARTED = 1,		//尚未开始
		    GUILD_FIGHT_TYPE_NO_OPP,				//没有对手
		    GUILD_TYPE_HAVE_OPP,					//匹配到对手 
		    GUILD_TYPE_END,							//结束 
		    GUILD_TYPE_TODAY_CREATE,					//临时增加的枚举类型 已经创建但没开始
		}
		   
		// 一些匹配原因
		public enum GuildFightMatchReason : byte
		{
		    GUILD_FIGHT_MATCH_REASON_ADD =1,	// 添加了
		    GUILD_FIGHT_MATCH_REASON_RECOVER,	// 恢复
		    GUILD_FIGHT_MATCH_REASON_UNLOCK,	// 取消锁定
		    GUILD_FIGHT_MATCH_REASON_TIMEOUT,	// 取消锁定  匹配超时
		    GUILD_FIGHT_MATCH_REASON_FIGHT_OVER,// 取消锁定  本次公会战结束
		}
		public enum GuildAgreeMode : byte
		{
		    GUILD_AGREE_MODE_AUTO =0x1,			// 玩家自动批准
		    GUILD_AGREE_MODE_MANUAL,			// 玩家手动审核
		    GUILD_AGREE_MODE_CANT,				// 玩家禁止申请
		}

		public enum GuildFightEnemyStatus : byte
		{
		    GUILD_ENEMY_MEMBER_STATUS_IN_FIGHT = 0,
		    GUILD_ENEMY_MEMBER_STATUS_IN_RECOVER = 1,
		    GUILD_ENEMY_MEMBER_STATUS_IN_IDLE = 2,
		}
		 
		 
		 // 是会员还是 创建公会者 
		public enum GuildMemberInfoType : byte
		{ 
		    GUILD_APPLIER = 1,					// 申请者
		    GUILD_MEMBER					// 会员
		}
		/// <summary>
		/// Event names are plain strings passed to EventManager, so a listener receives a dispatch
		/// only if it subscribed with exactly the same string.
		/// </summary>
		public const string GUILD_UPDATE_ONESELF_INFO = "GUILD_UPDATE_ONESELF_INFO";// 自己的公会信息更新了,离开了
		public const string GUILD_RANK = "GUILD_RANK";   // 获取
		public const string GUILD_ACTIVITY_RANK = "GUILD_ACTIVITY_RANK"; 
		public const string QUIT_GUILD_SUCCESS 			   	= "QUIT_GUILD_SUCCESS";
		public const string GUILD_UPDATE_POWER 			   	= "GUILD_UPDATE_POWER";
		public const string GUILD_BE_REMOVED 			   	= "GUILD_BE_REMOVED";
		public const string GUILD_UPDATE_MEMBERS 		   	= "GUILD_UPDATE_MEMBERS";
		public const string GUILD_APPLIED_MEMEBER_DATA 	   	= "GUILD_APPLIED_MEMEBER_DATA";
		public const string GUILD_DATA 					   	= "GUILD_DATA";
		public const string GUILD_APPLIER_NUM_UPDATED 	   	= "GUILD_APPLIER_NUM_UPDATED";
		public const string GUILD_GET_APPLY_MODE_DOWN 	   	= "GUILD_GET_APPLY_MODE_DOWN";
		public const string UPDATE_GUILD_MERCENARY 		   	= "UPDATE_GUILD_MERCENARY";
		/// <summary>
		/// Each EVENT_ alias holds the same string as its counterpart, so listeners subscribed
		/// under either name receive the same dispatch.
		/// </summary>
		public const string EVENT_QUIT_GUILD_SUCCESS = QUIT_GUILD_SUCCESS;
		public const string EVENT_GUILD_BE_REMOVED = GUILD_BE_REMOVED;
		public const string EVENT_GUILD_DATA = GUILD_DATA;
		public enum GuildBattleEntryStatus : byte { Opened = 1 }


		public int SnatchResCount 		= 0;
		public int GuildSnatchResCount = 0;

        private int _guildRankMaxRobbedRes;
        private int _playerRankMaxRobbedRes;

	      

        public int guildRankMaxRobbedRes
        {
            get { return _guildRankMaxRobbedRes; }
            set { _guildRankMaxRobbedRes = value; }
        }

        public int playerRankMaxRobbedRes
        {
            get { return _playerRankMaxRobbedRes; }
            set { _playerRankMaxRobbedRes = value; }
        }

        /// <summary>
        /// Written by _OnGetAppliersNum and reset to 0 by Clear.
        /// </summary>
        private int _appliersNum;//会员申请者人数
        
        public int appliersNum
        {
        	get {return _appliersNum;}
        	set {_appliersNum = value;}
        }

        private byte _applyStep;//公会申请步骤
        public byte applyStep
        {
            get { return _applyStep; }
            set { _applyStep = value; }
        }
        
        /// <summary>
        /// Created when the type is first used, so instance is never null. State lives only in this
        /// object, so another instance built through the public constructor shares none of it.
        /// </summary>
        private static GuildManager _instance = new GuildManager();
        
		/// <summary>
		/// Becomes true only in _OnGuildOneselfInfo, on a successful reply with a nonzero guildId.
		/// Quit, removal and Clear set it back to false.
		/// </summary>
		private bool _isHaveGuild=false;
		public bool isHaveGuild 
		{ 
			get { return _isHaveGuild; }
			private set { _isHaveGuild = value; }
		}
		
		/// <summary>
		/// Null until a successful guild info reply arrives, and set to null again on quit or
		/// removal. The power and apply-mode handlers write into it without a null check.
		/// </summary>
		public Get_guildDown		 		guildData;			// 公会基本信息
		/// <summary>
		/// Rebuilt by _OnGuildMembers in order of descending level, and cleared in place on quit or
		/// removal.
		/// </summary>
		private List<Get_guild_memberDown> 	memberData;			// 公会成员基本信息
		/// <summary>
		/// Holds the members whose office byte is 2. It is refilled on every successful member list
		/// reply.
		/// </summary>
		private List<Get_guild_memberDown> _guildManagersData;
		private Guild_oneself_infoDown		_oneselfData;		// 自己的公会信息

		private ShopCommodityTpl shopCommodityTpl;

		
		public Color teamColor_1 = new Color(0.4863f,0.6745f,0.1412f);
		public Color teamColor_2 = new Color(0.1412f,0.5843f,0.6745f);
		public Color teamColor_3 = new Color(0.5098f,0.2157f,0.7020f);
		public Color teamColor_4 = new Color(0.7020f,0.2157f,0.2627f);

		/// <summary>
		/// Recomputed on every access by a linear Find for the first member with office 1. It
		/// returns null while the member list is empty.
		/// </summary>
		private Get_guild_memberDown chairmanData
		{
		    get { return memberData.Find(it=>it.office==1); }
		}

		public List<Get_guild_memberDown> guildManagersData
		{
		    get { return _guildManagersData; }
		    private set { _guildManagersData = value; }
		}

        /// <summary>
        /// Outer key is the number of teams that have at least one hero; inner key is how many of
        /// those still have a living hero; the value is the resource rate. For example, 3 teams
        /// with 2 alive gives 0.75, and 4 teams with 1 alive gives 0.4.
        /// </summary>
        private Dictionary<int, Dictionary<int, float>> _guildResDic;

        public Dictionary<int, Dictionary<int, float>> guildResDic
        {
            get { return _guildResDic; }
        }


		public static GuildManager instance
		{
			get { return _instance; }
		}


        public GuildManager()
        {
            memberData = new List<Get_guild_memberDown>();
            
            _guildManagersData = new List<Get_guild_memberDown>();
            
            _guildResDic = new Dictionary<int, Dictionary<int, float>>()
            {
                {
                    4, new Dictionary<int, float>()
                    {
                        {4,1.0f},
                        {3,0.8f},
                        {2,0.6f},
                        {1,0.4f},
                    }
                },
                {
                    3, new Dictionary<int, float>()
                    {
                        {3,1.0f}, 
                        {2,0.75f},
                        {1,0.5f},
                    }
                },
                {
                    2, new Dictionary<int, float>()
                    {
                        {2,1.0f},
                        {1,0.65f},
                    }
                },
                {
                    1, new Dictionary<int, float>()
                    {
                        {1,1.00f},
                    }
                },
            };
            // Allocated only here. Later updates clear and refill this same list, so references
            // taken from mercenaries stay valid.
            _mercenaries = new List<GuildMercenaryData>();
        }

        private bool _hasInited=false;

        /// <summary>
        /// The _hasInited flag keeps repeated calls from registering the handlers twice. Once Clear
        /// resets the flag, Init can register them again.
        /// </summary>
        public void Init()
        {
		    if (!_hasInited)
		    {
                // Replacing the lists means any reference obtained earlier from MemberData or
                // guildManagersData still points at the old list and no longer sees updates.
                memberData = new List<Get_guild_memberDown>();
            
                _guildManagersData = new List<Get_guild_memberDown>();
			    // Two handler shapes are used. Untyped handlers get params object[] with the error
			    // code in args[0] and the payload in args[1]. Typed handlers get the error code
			    // and payload directly through PtAction. Each RemoveListener call in Clear must
			    // use the same overload and delegate as here.
			    ProtocolManager.AddListener(30010, _OnGetGuildInfo);
			    ProtocolManager.AddListener(30013, _OnGuildMembers);
			    ProtocolManager.AddListener(30000, _OnGuildOneselfInfo);
			    ProtocolManager.AddListener<PtAction<Trans_guild_ownerDown>>(30008, _OnTransOwnerComplete);
			    ProtocolManager.AddListener(30007, _OnQuitGuild);
                ProtocolManager.AddListener<PtAction<GuildUpdatePowreDown>>(30037, _OnGuildPowerUpdated);
                ProtocolManager.AddListener<PtAction<GuildBeRemovedDown>>(30038, this._OnBeRemoved);
                ProtocolManager.AddListener<PtAction<Update_player_guildDown>>(30011,_OnUpdatePlayerGuild);
                ProtocolManager.AddListener<PtAction<GuildGetAppliersNumDown>>(30040,_OnGetAppliersNum);
                ProtocolManager.AddListener<PtAction<GetGuildApplyModeDown>>(30044,_OnGetGuildApplyMode);
                ProtocolManager.AddListener<PtAction<GuildModifyNameDown>>(30106,_OnModifidGuildName);
                ProtocolManager.AddListener<PtAction<GuildAllMercenariesDown>>(30201,_OnGuildAllMercenariesDown);// 所有佣兵数据
                _hasInited = true;
		    }
		}

		/// <summary>
		/// Removes every listener Init added and resets the applier counters, isHaveGuild and
		/// _hasInited. It leaves guildData, _oneselfData, the member lists and the mercenary data
		/// unchanged.
		/// </summary>
		public void Clear()
		{
		    ProtocolManager.RemoveListener(30010, _OnGetGuildInfo);
		    ProtocolManager.RemoveListener(30013, _OnGuildMembers);
		    ProtocolManager.RemoveListener(30000, _OnGuildOneselfInfo);
		    ProtocolManager.RemoveListener<PtAction<Trans_guild_ownerDown>>(30008, _OnTransOwnerComplete);
		    ProtocolManager.RemoveListener(30007, _OnQuitGuild);
		    ProtocolManager.RemoveListener<PtAction<GuildUpdatePowreDown>>(30037, _OnGuildPowerUpdated);
            ProtocolManager.RemoveListener<PtAction<GuildBeRemovedDown>>(30038, this._OnBeRemoved);
            ProtocolManager.RemoveListener<PtAction<Update_player_guildDown>>(30011,_OnUpdatePlayerGuild);
            ProtocolManager.RemoveListener<PtAction<GuildGetAppliersNumDown>>(30040,_OnGetAppliersNum);
            ProtocolManager.RemoveListener<PtAction<GetGuildApplyModeDown>>(30044,_OnGetGuildApplyMode);
            ProtocolManager.RemoveListener<PtAction<GuildModifyNameDown>>(30106,_OnModifidGuildName);
            ProtocolManager.RemoveListener<PtAction<GuildAllMercenariesDown>>(30201,_OnGuildAllMercenariesDown);// 所有佣兵数据

            
            _appliersNum = 0;
            _applyStep = 0;
            _isHaveGuild = false;
            _hasInited = false;        
		}
		
		/// <summary>
		/// 判断一只队伍是否能战斗(是否至少有一只英雄活着)
		/// </summary>
		public bool IsTeamAvailable(PlayerTeams team)
		{
		    // A hero counts as alive when hp is nonzero. A team with no heroes falls through the
		    // loop and returns false.
		    foreach (PlayerHero hero in team.heros)
		    {
		        if (hero.hp != 0)
		        {
		            return true;
		        }
		    }
		    return false;
		}
        
        /// <summary>
		/// 计算出 被防守方 的有几只防守队伍 可用,第一个为 可用的,第二个为 总的可用数量 
		/// </summary>
		public KeyValuePair<int, int> CalculateAvailableTeamNum(PlayerTeams[] teams)
		{
		    int totalAvailableTeamNum = 0;
		    int availableTeamNum = 0;
		    // Key counts teams with a living hero; Value counts teams with at least one hero. For
		    // example, one living team, one all-dead team and one empty team give (1, 2). Key can
		    // never exceed Value.
		    foreach (PlayerTeams team in teams)
		    {
		        if (IsTeamAvailable(team))
		        {
		            availableTeamNum++;
		        }
		        if (team.heros.Length > 0)
		        {
		            totalAvailableTeamNum++;
		        }
		    }

		    return new KeyValuePair<int, int>(availableTeamNum, totalAvailableTeamNum);
		}

        /// <summary>
		/// 获取一个对方的信息中，排序按照teamId，第一只可以战斗的防守队伍
		/// </summary>
		public PlayerTeams GetFirstAvailableTeam(PlayerTeams[] teams)
		{
		    // 组队备份，并且按照组队的id升序排序.
		    Array.Sort(teams, (a, b) => a.teamId.CompareTo(b.teamId));
		    // The sort above reorders the caller's array in place, so every holder of that array
		    // sees it ordered by teamId after this call.
		    foreach (PlayerTeams team in teams)
		    {
		        if (IsTeamAvailable(team))
		        {
		            return team;
		        }
		    }

		    // Returns null when every team is empty or all of its heroes have hp 0.
		    return null;
		}

        /// <summary>
		/// 计算 一只队伍 死亡的人为 的 最大血量.
		/// </summary>
		public int GetMaxHealthOfDeadHeros(PlayerTeams team)
		{
		    // A null team or a null hero array yields 0.
		    int max = 0;
		    if (team == null) return max;
		    if (team.heros != null)
		    {
		        for (int i = 0; i < team.heros.Length; i++)
		        {
		            // Sums hp_limit over the dead heroes. For example, two dead heroes with limits
		            // 80 and 120 plus one living hero give 200.
		            if (team.heros[i].hp == 0)
		            {
		                max += team.heros[i].hp_limit;
		            }
		        }
		    }

		    return max;
		}

		public float CalculateResourceRate(EnemyPlayerInfo info)
		{
		    // The rate is looked up as guildResDic[Value][Key]. Value must be between 1 and 4, the
		    // table's outer keys; other counts raise KeyNotFoundException.
		    var kv = CalculateAvailableTeamNum(info.teams);

		    if (kv.Key > 0 && kv.Value > 0)
		    {
		        var value = guildResDic[kv.Value];
		        var result = value[kv.Key];
		        return result;
		    }
		    else
		    {
		        // Returns 0 when no team is alive or the enemy has no heroes, so a fully defeated
		        // enemy yields no rate.
		        return 0;
		    } 
		}

		public int CalculateMaxPower(promoteEnemyPlayerInfo infos)
		{
            int max = 0;
		    // Starts from 0, so an empty enemy list returns 0 and negative powers never win.
		    foreach (EnemyPlayerInfo playerInfo in infos.enemyPlayerInfo)
		    {
		        max = System.Math.Max(max, playerInfo.power);
		    }

		    return max;
		}
		
        /// <summary>
        /// For each enemy, takes the current hit points of its first living team by teamId and
        /// keeps the largest. Enemies with no living team are skipped. Each call also re-sorts
        /// every enemy's teams array in place.
        /// </summary>
        public int CalculateMaxHealth(promoteEnemyPlayerInfo infos)
		{
        	// 比它高的
			int max = 0;
			PlayerTeams team = null;
		    for (int i = 0; i < infos.enemyPlayerInfo.Length; i++)
		    {
		        team = null;
		        team = GetFirstAvailableTeam(infos.enemyPlayerInfo[i].teams);
		        	if(team!=null)
                	{
               	 		max = System.Math.Max(max, CalculateEnemyHerosHealth(team).Value);
                	}else
                	{
                		continue;
                	}
		    }

		    return max;
		}

		public KeyValuePair<int, int> CalculateEnemyHerosHealth(EnemyPlayerInfo data)
		{
			// Goes through the shared instance to find the first living team, then sums that
			// team's hit points.
			return this.CalculateEnemyHerosHealth(instance.GetFirstAvailableTeam(data.teams));
		}
		/// <summary>
		/// 计算一只队的 的 
		/// </summary>
		/// <returns>
		/// 当前 、总
		/// </returns>
		public KeyValuePair<int,int> CalculateEnemyHerosHealth(PlayerTeams t)
		{
			int current = 0;
			int total = 0;
			// A null team, such as an enemy with no living team, gives (0, 0).
			if (t == null) return new KeyValuePair<int, int>(0,0); ;
			// Key is the current hit points and Value the maximum. For example, heroes at 50 of
			// 100 and 0 of 80 give (50, 180).
			foreach (PlayerHero hero in t.heros)
			{
				total += hero.hp_limit;
				current += hero.hp;
			}
		    return new KeyValuePair<int, int>(current,total);
		}


        #region 请求/响应 相关
		
		private void _OnModifidGuildName(int errCode, GuildModifyNameDown down)
		{
		    if (errCode == 0)
		    {
		        // Only a rename of the player's own guild updates the cached names. The panels are
		        // closed and GUILD_DATA is dispatched on any successful reply.
		        if (oneselfData != null && down.guildId == oneselfData.guildId )
		        {
		            oneselfData.guildName = down.guildName;
		            if (guildData != null)
		            {
		                guildData.guild_name = down.guildName;
		            }
		        }
		        Facade.Instance.SendNotification("HIDE_MODIFYING_GUILD_NAME_PANEL");
		        Facade.Instance.SendNotification("HIDE_GUILDMOTIFYNAME_PANEL");
		        Facade.Instance.SendNotification("UPDATE_GUILD_SETTINGS");
		        EventManager.instance.DispatchEvent(_instance, GUILD_DATA);
		    }
            
		}
		
		private void _OnGetGuildApplyMode(int errCode, GetGuildApplyModeDown down)
		{
		    
		    if (errCode == 0)
		    {
		        // Writes through GuildData, so this reply must arrive after the guild info has
		        // been loaded.
		        GuildData.agreeMode = down.autoAgree;
		        EventManager.Dispatch(instance,GUILD_GET_APPLY_MODE_DOWN);
		    }
		    
		}
		
        //获得公会会员申请者数量
		private void _OnGetAppliersNum(int errCode ,GuildGetAppliersNumDown down)
		{
		    
		    if (errCode == 0)
		    {
				appliersNum = down.num;
				// The step value is stored as received, alongside the applier count.
				applyStep = down.step;
				EventManager.instance.DispatchEvent(instance, GUILD_APPLIER_NUM_UPDATED);
		    }

		}
		
        //更新自己工会
        private void _OnUpdatePlayerGuild(int errCode, Update_player_guildDown down)
        {
            // Applies only when the own-info record already exists. It changes neither isHaveGuild
            // nor any event.
            if (errCode == 0 && _oneselfData != null)
            {
                _oneselfData.guildId = down.guild_id;
                _oneselfData.office = down.office;
                _oneselfData.point = down.point;
                _oneselfData.robPoint = down.rob_point;
            }
        }
        
		/// <summary>
		/// 被剔除工会
		/// </summary>
		private void _OnBeRemoved(int errCode, GuildBeRemovedDown data)
		{
		    // Runs whatever the error code is. It drops all guild state and clears the member list
		    // in place, so holders of that list see it empty.
		    this._oneselfData = null;
		    this.isHaveGuild = false;
		    this.guildData = null;
		    this.MemberData.Clear();
		    EventManager.instance.DispatchEvent(instance, GUILD_BE_REMOVED);
		    
		}

        /// <summary>
		/// 工会战旗帜更新
		/// </summary>
		private void _OnGuildPowerUpdated(int errCode, GuildUpdatePowreDown down)
		{
		    if (errCode == 0)
		    {
		        // Requires guildData to be loaded before this message arrives.
		        guildData.power = down.power;
				EventManager.instance.DispatchEvent(instance, GUILD_UPDATE_POWER);
		    }

		}

		private void _OnTransOwnerComplete(int error, Trans_guild_ownerDown down)
		{
		    if (error == 0)
		    {
		        // The old chairman is captured before the loop. Once the new owner's office is set
		        // to 1, a fresh chairmanData lookup could return either member.
		        var oldChairman = chairmanData;
		        for (int i = 0; i < memberData.Count; i++)
		        {
		            if (memberData[i].player_id == down.playrId)
		            {
		                Log.Debug("更新会长信息");
		                // On a transfer of ownership, the old chairman takes the promoted member's
		                // previous office, so the two offices swap. For example, a manager with
		                // office 2 becomes 1 and the old owner becomes 2.
		                if (oldChairman != null && oldChairman != memberData[i] && down.office == (byte)GuildMemberOffice.GUILD_OWNER)
		                {
		                    oldChairman.office = memberData[i].office;
		                }
		                memberData[i].office = down.office;
		            }
		        }

		        // Keeps the player's own record in step when the changed member is the player.
		        // oneselfData must be non-null in that case.
		        if (down.playrId == PlayerManager.me.playerId)
		        {
		            oneselfData.office = down.office;
		        }

		        EventManager.instance.DispatchEvent(_instance, GUILD_UPDATE_MEMBERS);
		    }
		}

		private void _OnGetGuildInfo(params object[] args)
		{
			Log.Debug("_OnGetGuildInfo"+(int)args[0]);
			// A nonzero code leaves the previous guildData in place and dispatches nothing.
			if((int)args[0]==0)//成功获取
			{
            	guildData = args[1] as Get_guildDown;
			    EventManager.instance.DispatchEvent(_instance, GUILD_DATA);
			}else
			{
			}
		}

        /// <summary>
        /// Orders larger values first. For example, levels 30, 45 and 12 sort to 45, 30 and 12.
        /// </summary>
        private int _CompareTo(int a, int b)
        {
            if (a == b) return 0;
            if (a > b) return -1;
            return 1;
        }

        /// <summary>
        /// Compares by level first, then by power, both in descending order.
        /// </summary>
        private int _CompareTo(Get_guild_memberDown a, Get_guild_memberDown b)
        {
            int result = _CompareTo(a.player_lv, b.player_lv);
            if (result == 0)
            {
                return _CompareTo(a.player_power, b.player_power);
            }

            return result;
        }

		private void _OnGuildMembers(params object[] args)
		{
            
		    if ((int)args[0] == 0) //成功获取
		    {
		        // The manager list is emptied before the sort and rebuild so that managers from an
		        // earlier reply do not remain.
		        _guildManagersData.Clear();
		        Get_guild_memberDown[] datas = args[1] as Get_guild_memberDown[];
                
                // Sorts the received array in place by level only, in descending order. Array.Sort
                // is not stable, so members with equal levels may appear in any order.
                Array.Sort(datas,(a,b)=>_CompareTo(a.player_lv, b.player_lv));
    
		        this.memberData.Clear();
		        for (int i = 0; i < datas.Length; i++)
		        {
		            if (datas[i].office == 2)
		            {
		                _guildManagersData.Add(datas[i]);
		            }
		            // The player's own office is taken from the member list. oneselfData must
		            // already be loaded if the player appears in the list.
		            if (datas[i].player_id == PlayerManager.me.playerId)
		            {
		                oneselfData.office = datas[i].office;
		            }
		            memberData.Add(datas[i]);
		            
		        }
				EventManager.instance.DispatchEvent(_instance, GUILD_UPDATE_MEMBERS);
		    }
		    else
		    {
		        Log.Debug("获取公会成员"+args[0]);
		    }
            
		}
		/**
		 * a[0] 	错误码
		 * */
		private void _OnQuitGuild(params object[] args)
		{
			// State is reset only on success.
			if((int)args[0]==0)
			{
				_oneselfData = null;
				isHaveGuild=false;
				guildData = null;
				MemberData.Clear();
			}
			// The event fires even on failure and carries the error code, so listeners must check
			// that the code is 0 before treating the quit as done.
			EventManager.instance.DispatchEvent(instance, QUIT_GUILD_SUCCESS, (int)args[0]);
		}

		private void _OnGuildOneselfInfo(params object[] args)
		{
			if((int)args[0]==0)
			{
				_oneselfData = args[1] as Guild_oneself_infoDown;
				// A guildId of 0 in a successful reply means the player belongs to no guild.
				if(_oneselfData.guildId!=0)
				{
					isHaveGuild=true;
				}
				else
				{
					isHaveGuild=false;
				}
			}else
			{
				// A failed reply is treated as having no guild at all.
				_oneselfData = null;
				isHaveGuild=false;
			}
			EventManager.instance.DispatchEvent(_instance, GUILD_UPDATE_ONESELF_INFO);
		}
		
		public Guild_oneself_infoDown oneselfData
		{
			get { return _oneselfData; }
		}

		public bool IsHaveGuild
		{
			get { return isHaveGuild; }
		}

		public Get_guildDown GuildData
		{
			get { return guildData; }
		}

		public List<Get_guild_memberDown> MemberData
		{
			get { return memberData; }
		}

		public Get_guild_memberDown ChairmanData
		{
			get { return chairmanData; }
		}
		public bool IsChairman
		{
			get {
				// True when the first member with office 1 has the player's id. It is false while
				// the member list is empty.
				return chairmanData!=null&&chairmanData.player_id==PlayerManager.me.playerId;
			}
		}
		public Get_guild_memberDown MemberInfo(long playerId)
		{
			return memberData.Find(data => data.player_id == playerId);
		}
		
        public ShopCommodity GetCommodityById(long commodityId)
        {
            // Linear scan of the shop template by commodity id. Returns null when no commodity
            // matches.
            foreach (ShopCommodity commodity in shopCommodityTpl.tpls)
            {
                if (commodity.commodity_id == commodityId)
                {
                    return commodity;
                }
            }

            return null;
        }
		#endregion
		
		public int GetAttackPowerByID(long playerId)
		{
			Get_guild_memberDown down =this.MemberInfo(playerId);
			// Returns -1 for a player who is not in the member list, so callers can tell a missing
			// member from a real power value.
			return down==null?-1:down.player_power;
		}

		private long[] _hasExployedPlayerIds;

		public long[] hasExployedPlayerIds
		{
		    get { return _hasExployedPlayerIds; }
		}

		private List<GuildMercenaryData> _mercenaries;

        public List<GuildMercenaryData> mercenaries
        {
            get { return _mercenaries; }
        }

        private GuildMercenaryDown[] _allMercenaries;

		public GuildMercenaryDown[] allMercenaries
		{
		    get { return _allMercenaries; }
		}
        
		/// <summary>
		/// Builds a new list on every access from allMercenaries, keeping the entries whose
		/// playerId equals the local player's id. allMercenaries stays null until the first
		/// successful mercenaries reply.
		/// </summary>
		public List<GuildMercenaryDown> myMercenaries
		{
		    get
		    {
                List<GuildMercenaryDown> ms = new List<GuildMercenaryDown>();
		        for (int i = 0; i < allMercenaries.Length;i++)
		        {
		            if (allMercenaries[i].playerId == PlayerManager.instance.playerId)
		            {
		                ms.Add(allMercenaries[i]);
		            }
		        }
		        return ms;
		    }
		}

		public bool isMyMercenary(int heroId)
		{
            // Rebuilds myMercenaries on each call, then checks for the given hero id.
            return myMercenaries.Exists(i=>i.heroId==heroId);
		}

		public int mercenaryMaxAmount
		{
		    get
		    {
		        // Maps VIP level to a mercenary limit: below 12 gives 2, 12 and 13 give 3, and 14
		        // or more gives 4. For example, VIP 13 returns 3.
		        if (PlayerManager.me.playerVipLevel < 12)
		        {
		            return 2;
		        }else if (PlayerManager.me.playerVipLevel < 14)
		        {
                    return 3;
		        }
		        else
		        {
                    return 4;
		        }
		        
		    }
		}

	    public bool showGuildMercenaryAfterGetData = false;
	    public bool showFormationMercenaryAfterGetData = false;

		private void _OnGuildAllMercenariesDown(int errorCode, GuildAllMercenariesDown down)
		{
            if (errorCode == 0)
            {
                // Both arrays are stored as received and replace the previous ones wholesale.
                _allMercenaries = down.mercenaries;
                _hasExployedPlayerIds = down.hasExployedPlayerIds;
                _mercenaries.Clear();
                // Converted to a list so Contains can be used for the per-mercenary check below.
                List<long> hasExployed = new List<long>(_hasExployedPlayerIds);
                for (int i = 0; i < down.mercenaries.Length; i++)
                {
                    // Each mercenary is wrapped with a flag that is true when its owner's playerId
                    // is absent from hasExployedPlayerIds.
                    _mercenaries.Add(new GuildMercenaryData(down.mercenaries[i], hasExployed.Contains(down.mercenaries[i].playerId)==false));
                }
                EventManager.Dispatch(this, UPDATE_GUILD_MERCENARY);
            }
            else
            {
                // On failure the previous mercenary data is kept and only a hint with the error
                // code is shown.
                Hint.Show("=======get All mercenaries error =========>"+errorCode);
            }
            
		    
		}

		/// <summary>
		/// A copy of one enemy's figures together with the slider values derived from them.
		/// </summary>
		public class GuildFightPromtingEnemySnapshot
		{
			public long playerId;
			public string playerName;
			public int level;
			public int power;
			public float powerSliderValue;
			public int hasResources;
			public float hasResourcesSliderValue;
			public string iconName;
			public string frameName;
			public List<int> heroIdsInTeam = new List<int>();
			public KeyValuePair<int, int> health;
			public float healthTotalSliderValue;
			public float healthSliderValue;
			public GuildFightPromotingType promotingType;
			public EnemyPlayerInfo enemyPlayerInfo;
			public int maxHealthOfDeadHeros;

		    /// <summary>
		    /// Copies every field into a new snapshot.
		    /// </summary>
		    public GuildFightPromtingEnemySnapshot Clone()
		    {
		        List<int> heros = new List<int>();
                // The hero id list is copied, so adding to or removing from either snapshot's list
                // leaves the other unaffected.
                heros.AddRange(this.heroIdsInTeam);
                // enemyPlayerInfo is shared by reference between the copies. iconName and
                // frameName must be non-null because Clone is called on them, and string.Clone
                // returns the same string instance. health is a struct and is copied by value.
                return new GuildFightPromtingEnemySnapshot()
                {
                    playerId = this.playerId,
                    playerName = this.playerName,
                    level = this.level,
                    power = this.power,
                    powerSliderValue = this.powerSliderValue,
                    hasResources = this.hasResources,
                    hasResourcesSliderValue = this.hasResourcesSliderValue,
					enemyPlayerInfo = this.enemyPlayerInfo,
					iconName = this.iconName.Clone() as string,
					frameName = this.frameName.Clone() as string,
                    health = this.health,
                    healthSliderValue = this.healthSliderValue,
                    promotingType = this.promotingType,
                    heroIdsInTeam = heros,
                    healthTotalSliderValue = this.healthTotalSliderValue,
                    maxHealthOfDeadHeros = maxHealthOfDeadHeros,
                };
		    }
		}
    }
