/*
 * Carries guild traffic between the UI layer and the server as a PureMVC proxy. Public methods
 * build request packets and send them through ProtocolManager. The private handlers that
 * OnRegister attaches receive the replies, keep a small amount of state, and turn results into
 * facade notifications, hints or alert panels. Every handler gets an error code first; zero means
 * success, and on any other code most handlers show a hint keyed by the code, log it, or do
 * nothing. A guild fight takes three round trips: GuildFightOffenive stores the target, its reply
 * opens the formation module, and that module's confirm callback sends the four-round attack whose
 * reply builds the battle data.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;
using Basic.Net.Protocol;
using System;


    public class GuildProxy : Proxy
    {
        public static string NAME = "GuildProxy";

		/// <summary>
		/// Static, so it is shared by every instance and outlives OnRemove. It starts empty and is
		/// only ever set from outside through enemyGuildName. _OnGuildFightComplete copies it into
		/// guildName2 of the battle data.
		/// </summary>
		private static string _enemyGuildName = string.Empty;

		public static bool isWaitingForFightInfo = false;

        /// <summary>
        /// Passes NAME to the PureMVC Proxy base, which uses it as the key under which the facade
        /// stores and retrieves this proxy.
        /// </summary>
        public GuildProxy() : base(NAME)
        {
        }

        /// <summary>
        /// Keyed by promoting type. The getter below recreates an empty dictionary whenever the
        /// field has become null, so readers never receive null from maxEnemyPower.
        /// </summary>
        private Dictionary<GuildManager.GuildFightPromotingType, int> _maxEnemyPower = new Dictionary<GuildManager.GuildFightPromotingType, int>();
        public Dictionary<GuildManager.GuildFightPromotingType, int> maxEnemyPower { 
			get
			{ 
				if (_maxEnemyPower == null)
				{
					_maxEnemyPower = new Dictionary<GuildManager.GuildFightPromotingType, int>();
				}
				return _maxEnemyPower; 
			} 
			private set
			{
				_maxEnemyPower = value;
			}
        }

        /// <summary>
        /// Follows the same lazy rule as _maxEnemyPower: a null field is replaced with an empty
        /// dictionary on the next read.
        /// </summary>
        private Dictionary<GuildManager.GuildFightPromotingType, int> _maxEnemyHealth = new Dictionary<GuildManager.GuildFightPromotingType, int>();
        public Dictionary<GuildManager.GuildFightPromotingType, int> maxEnemyHealth { 
			get
			{ 
				if (_maxEnemyHealth == null)
				{
					_maxEnemyHealth = new Dictionary<GuildManager.GuildFightPromotingType, int>();
				}
				return _maxEnemyHealth; 
			} 
			private set
			{
				_maxEnemyHealth = value;
			}
        }


        private GuildManager.GuildFightPromtingEnemySnapshot _fightingGuildFightPromtingEnemySnapshot;


        public GuildManager.GuildFightPromtingEnemySnapshot fightingGuildFightPromtingEnemySnapshot
        {
			get { return _fightingGuildFightPromtingEnemySnapshot;}
			set { _fightingGuildFightPromtingEnemySnapshot = value;}  
        }

		/// <summary>
		/// Static like its backing field, so a value set before the attack request is still
		/// readable when the fight reply arrives.
		/// </summary>
		public static string enemyGuildName { get { return _enemyGuildName; } set { _enemyGuildName = value;} }

		private static string _fightingEnemyName;
		/// <summary>
		/// Consumed once: _OnGuildFightComplete copies it into the battle data and then sets it
		/// back to null. If it is still null when a fight completes, that handler logs an error and
		/// uses an empty name.
		/// </summary>
		public static string fightingEnemyName { get { return _fightingEnemyName;} set { _fightingEnemyName = value;} }

		private static int _fightingEnemyLevel;
		public static int fightingEnemyLevel { get { return _fightingEnemyLevel;} set { _fightingEnemyLevel = value;} }


		/// <summary>
		/// Can be replaced wholesale through the setter. _OnGetAppliedGuild does not write here; it
		/// sends the ids it builds inside a notification instead.
		/// </summary>
		private List<long> _appliedGuildIds = new List<long>();
		public List<long> appliedGuildIds { get{ return _appliedGuildIds;} set { _appliedGuildIds = value;} }


        /// <summary>
        /// The same list instance is kept for the proxy's lifetime. _OnGetAllGuildList clears it
        /// and refills it, so references that callers hold stay valid and show the latest search.
        /// </summary>
        private List<Search_guildDown> _searchGuildData = new List<Search_guildDown>();
        public List<Search_guildDown> searchGuildData { get { return _searchGuildData; } }


        /// <summary>
        /// Created empty in OnRegister, replaced by _OnGuildGetTeamDown when the server sends
        /// teams, and set to null in OnRemove. After a get-team or swap reply it is sorted by
        /// ascending teamID.
        /// </summary>
        private List<GuildTeam> _guildTeam;
        public List<GuildTeam> guildTeam { get { return _guildTeam; } }

        /// <summary>
        /// Comes from the get-team reply. _OnGuildGetTeamDown pads _guildTeam with empty teams for
        /// every id from 1 up to this count.
        /// </summary>
        private byte _maxEditorTeamCount;
        public byte maxEditorTeamCount { get { return _maxEditorTeamCount; } }

        /// <summary>
        /// Holds the team ids picked for a swap, in the order they were picked. AddSelectTeam sends
        /// the swap once two ids are present. The list is emptied by a successful swap reply or by
        /// ClearSelectTeam.
        /// </summary>
        public List<byte> editorTeamList;

        /// <summary>
        /// This is the packet that SendGuildSetSetting sends. After a settings reply it refers to
        /// the same object as _settingData, so edits made through tempSettingData also change
        /// settingData until the next reply arrives.
        /// </summary>
        private GetGuildSetting _tempSettingData = new GetGuildSetting();
        public GetGuildSetting tempSettingData { get { return _tempSettingData; } }

        private GetGuildSetting _settingData;
        public GetGuildSetting settingData { get { return _settingData; } }

        /// <summary>
        /// Valid only after _OnGuildFrameListDown has stored a reply, because the getter reads
        /// frameList straight from the stored packet.
        /// </summary>
        private GetPlayerFrameList _guildFrameList;
        public int[] guildFrameList { get { return _guildFrameList.frameList; } }


        private List<int> _myTeam = new List<int>();

        /// <summary>
        /// PureMVC calls this when the proxy is registered. It must run before any reply arrives,
        /// because the handlers use _guildTeam and editorTeamList, which are created here. The
        /// untyped listeners receive params object[] with the error code at index 0 and the payload
        /// at index 1. The typed PtAction listeners receive the error code and the payload as
        /// separate parameters.
        /// </summary>
        public override void OnRegister()
        {
            // Resets per-session state before the listeners are attached, so no handler can see a
            // null team list or selection list.
            _currentEnemyPlayerInfo = new EnemyPlayerInfo();
            _maxEditorTeamCount = 0;
            _guildTeam = new List<GuildTeam>();

            editorTeamList = new List<byte>();

            ProtocolManager.AddListener((int)e_protocol.S_createNewGuild, _OnCreatGuild);
            ProtocolManager.AddListener((int)e_protocol.S_applyGuild, _OnJoinGuild);
            ProtocolManager.AddListener((int)e_protocol.S_cancelApplyGuild, _OnCancelJoinGuild);
            ProtocolManager.AddListener((int)e_protocol.S_getAllGuildList, _OnGetAllGuildList);
            ProtocolManager.AddListener((int)e_protocol.S_transferGuildChairman, _OnTransferOwer);

            ProtocolManager.AddListener((int)e_protocol.S_publishGuildNotice, _OnPulibshNotice);

            ProtocolManager.AddListener((int)e_protocol.S_removeGuildMember, _OnDeleteGuildMember);
            ProtocolManager.AddListener((int)e_protocol.S_addGuildMember, _OnAddGuildMember);


            ProtocolManager.AddListener((int)e_protocol.S_appointMember, _OnSetGuildManager);
            ProtocolManager.AddListener((int)e_protocol.S_cancelMember, _OnCancelGuildManager);

            ProtocolManager.AddListener((int)e_protocol.S_getMyApplyGuild, _OnGetAppliedGuild);
            ProtocolManager.AddListener((int)e_protocol.S_getGuildApplyMemberList, _OnGetAppliedMember);


            ProtocolManager.AddListener((int)e_protocol.S_getGuildFightInfo, _OnGuildFightInfo);
            ProtocolManager.AddListener((int)e_protocol.S_attackOpponent, _OnGuildFightOffenive);

            ProtocolManager.AddListener((int)e_protocol.S_getGuildRank, _OnGuildRank);
            ProtocolManager.AddListener((int)e_protocol.S_getPlayerGuildRank, _OnGuildPlayerRank);

            ProtocolManager.AddListener((int)e_protocol.S_getPlayerGuildInfo, _OnGuildPlayerInfo);

            ProtocolManager.AddListener<PtAction<Guild_fight_statistics[]>>((int)e_protocol.S_guild_fight_statistics, OnFightStatistics);

            ProtocolManager.AddListener<PtAction<Guild_FightDown>>((int)e_protocol.S_attackPlayer, _OnGuildFightComplete);

            ProtocolManager.AddListener<PtAction<GuildFightVideoDown>>((int)e_protocol.S_get_guild_fight_video, _OnGuildFightVideoComplete);

            // These listen on the GuildManager singleton through EventManager rather than on the
            // network. The literal "GUILD_UPDATE_POWER" must match the name that the event is
            // dispatched under.
            EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.EVENT_QUIT_GUILD_SUCCESS, _OnSuccessQuitGuild);
            EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.EVENT_GUILD_BE_REMOVED, _OnBeRemoved);
            EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_POWER", _OnGuildPowerUpdate);

            // Team-editor replies. All three handlers rewrite _guildTeam and mirror it into local
            // prefs.
            ProtocolManager.AddListener<PtAction<GetGuildTeamDown>>((int)e_protocol.S_get_guild_team, _OnGuildGetTeamDown);
            ProtocolManager.AddListener<PtAction<EditorGuildTeamUp[]>>((int)e_protocol.S_editor_guild_team, _OnGuildTeamEditorDown);
            ProtocolManager.AddListener<PtAction<ChangeGuildTeamUp>>((int)e_protocol.S_change_guild_team, _OnGuildTeamChangeDown);


            ProtocolManager.AddListener<PtAction<GetPlayerFrameList>>((int)e_protocol.S_guild_headFrame, _OnGuildFrameListDown);
            ProtocolManager.AddListener<PtAction<GetGuildSetting>>((int)e_protocol.S_get_guild_setting, _OnGuildSettingDown);
            ProtocolManager.AddListener<PtAction>((int)e_protocol.S_set_guild_setting, _OnGuildSetSettingDown);

            ProtocolManager.AddListener<PtAction<GuildMercenaryDetailInfoDown>>((int)e_protocol.S_guild_battle, _OnGuildMercenaryDetailInfoDown);
            ProtocolManager.AddListener<PtAction>((int)e_protocol.S_guild_dispatch, _OnGuildDispatchComplate);
            ProtocolManager.AddListener<PtAction>((int)e_protocol.S_guild_recall, _OnGuildRecallComplate);

            ProtocolManager.AddListener<PtAction<GetTeamCopyDataDown[]>>((int)e_protocol.S_get_team_copy_data, _OnGetTeamCopyDataDown);
            ProtocolManager.AddListener<PtAction<OpenTeamCopyDown>>((int)e_protocol.S_open_team_copy, _OnOpenTeamCopyDown);

            ProtocolManager.AddListener<PtAction<SpoilsData>>((int)e_protocol.S_get_spoils, _GetWarehouseDataList);
            ProtocolManager.AddListener<PtAction<DistributionRecordDataDown[]>>((int)e_protocol.S_get_distribution_record, _OnGetDistributionRecordData);
        }


        /// <summary>
        /// Sends the quit packet with argument 1 and no confirmation. QuitGuild sends the same
        /// packet with 0 only after the player confirms.
        /// </summary>
        public void SendDissolutionGuild()
        {
            ProtocolManager.Send((int)e_protocol.S_quitGuild, new Quit_guildCmd_Up(1));
        }

        /// <summary>
        /// The request has no body; _OnGuildFrameListDown stores the reply.
        /// </summary>
        public void SendGetGuildFrameList()
        {
            ProtocolManager.Send((int)e_protocol.S_guild_headFrame, null);
        }

        /// <summary>
        /// The request has no body; _OnGuildSettingDown stores the reply in both _settingData and
        /// _tempSettingData.
        /// </summary>
        public void SendGuildGetSetting()
        {
            ProtocolManager.Send((int)e_protocol.S_get_guild_setting, null);
        }

        /// <summary>
        /// Sends _tempSettingData exactly as it currently is, so any edits must be made on
        /// tempSettingData before this call.
        /// </summary>
        public void SendGuildSetSetting()
        {
            ProtocolManager.Send((int)e_protocol.S_set_guild_setting, _tempSettingData);
        }

        /// <summary>
        /// On success, shows the same localized hint key that notice publishing uses and hides the
        /// settings panel. On failure, the code becomes the text key, so code 12 looks up "12".
        /// </summary>
        private void _OnGuildSetSettingDown(int errCode)
        {
            Log.Debug("_OnGuildSetSettingDown = " + errCode);
            if(errCode == 0)
            {
                Hint.Show(OTManager.Get("guild_publish_notice_success"));
                SendNotification(Consts.N_HIDE_GUILD_SETTINGS);
            }
            else
            {
                Hint.Show(OTManager.Get(errCode + ""));
            }
        }

        /// <summary>
        /// Stores the reply and makes the temp copy point to the same object, then tells the views
        /// to redraw the settings.
        /// </summary>
        private void _OnGuildSettingDown(int errCode, GetGuildSetting down = null)
        {
            Log.Debug("_OnGuildSettingDown = " + errCode);
            if (errCode == 0)
            {
                _settingData = down;
                _tempSettingData = _settingData;
                SendNotification(Consts.N_UPDATE_GUILD_SETTINGS);
            }
            else
            {
                Hint.Show(OTManager.Get(errCode + ""));
            }
        }

        /// <summary>
        /// Keeps the whole reply so that guildFrameList can read its frameList, then asks for the
        /// frame picker to be shown.
        /// </summary>
        private void _OnGuildFrameListDown(int errCode, GetPlayerFrameList down = null)
        {
            Log.Debug("_OnGuildFrameListDown = " + errCode);
            if (errCode == 0)
            {
                _guildFrameList = down;
                SendNotification(Consts.N_SHOW_GUILD_MOTIFY_FRAME);
            }
            else
            {
                Hint.Show(OTManager.Get(errCode + ""));
            }
        }

        private void _OnGuildRobPlayerDown(int errCode, GetPlayerRobInfoDown down = null)
        {
            if (errCode == 0)
            {
                SendNotification(Consts.N_SHOW_GUILD_ROB_PLAYER_INFO_PANEL, down);
            }
        }

        private void _OnGuildAInfoDown(int errCode, Get_guildDown down = null)
        {
            if (errCode == 0)
            {
                SendNotification(Consts.N_SHOW_GUILD_INFO_PANEL, down);
            }
        }

        /// <summary>
        /// Undoes OnRegister. Each RemoveListener call must use the same protocol id, generic type
        /// and handler as its AddListener call, or the old handler stays attached. The team list
        /// and enemy info are set to null here, and OnRegister recreates them.
        /// </summary>
        public override void OnRemove()
        {
            _maxEditorTeamCount = 0;
            _guildTeam = null;
            _currentEnemyPlayerInfo = null;
            ProtocolManager.RemoveListener((int)e_protocol.S_createNewGuild, _OnCreatGuild);
            ProtocolManager.RemoveListener((int)e_protocol.S_applyGuild, _OnJoinGuild);
            ProtocolManager.RemoveListener((int)e_protocol.S_cancelApplyGuild, _OnCancelJoinGuild);
            ProtocolManager.RemoveListener((int)e_protocol.S_getAllGuildList, _OnGetAllGuildList);
            ProtocolManager.RemoveListener((int)e_protocol.S_transferGuildChairman, _OnTransferOwer);

            ProtocolManager.RemoveListener((int)e_protocol.S_publishGuildNotice, _OnPulibshNotice);

            ProtocolManager.RemoveListener((int)e_protocol.S_removeGuildMember, _OnDeleteGuildMember);
            ProtocolManager.RemoveListener((int)e_protocol.S_addGuildMember, _OnAddGuildMember);


            ProtocolManager.RemoveListener((int)e_protocol.S_appointMember, _OnSetGuildManager);
            ProtocolManager.RemoveListener((int)e_protocol.S_cancelMember, _OnCancelGuildManager);

            ProtocolManager.RemoveListener((int)e_protocol.S_getMyApplyGuild, _OnGetAppliedGuild);
            ProtocolManager.RemoveListener((int)e_protocol.S_getGuildApplyMemberList, _OnGetAppliedMember);

            ProtocolManager.RemoveListener((int)e_protocol.S_getGuildFightInfo, _OnGuildFightInfo);
            ProtocolManager.RemoveListener((int)e_protocol.S_attackOpponent, _OnGuildFightOffenive);

            ProtocolManager.RemoveListener((int)e_protocol.S_getGuildRank, _OnGuildRank);
            ProtocolManager.RemoveListener((int)e_protocol.S_getPlayerGuildRank, _OnGuildPlayerRank);
            ProtocolManager.RemoveListener((int)e_protocol.S_getPlayerGuildInfo, _OnGuildPlayerInfo);
            ProtocolManager.RemoveListener<PtAction<Guild_fight_statistics[]>>((int)e_protocol.S_guild_fight_statistics, OnFightStatistics);
            ProtocolManager.RemoveListener<PtAction<Guild_FightDown>>((int)e_protocol.S_attackPlayer, _OnGuildFightComplete);

            ProtocolManager.RemoveListener<PtAction<GuildFightVideoDown>>((int)e_protocol.S_get_guild_fight_video, _OnGuildFightVideoComplete);

            EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.EVENT_QUIT_GUILD_SUCCESS, _OnSuccessQuitGuild);
            EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.EVENT_GUILD_BE_REMOVED, _OnBeRemoved);
            EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_POWER", _OnGuildPowerUpdate);

            ProtocolManager.RemoveListener<PtAction<GetGuildTeamDown>>((int)e_protocol.S_get_guild_team, _OnGuildGetTeamDown);
            ProtocolManager.RemoveListener<PtAction<EditorGuildTeamUp[]>>((int)e_protocol.S_editor_guild_team, _OnGuildTeamEditorDown);
            ProtocolManager.RemoveListener<PtAction<ChangeGuildTeamUp>>((int)e_protocol.S_change_guild_team, _OnGuildTeamChangeDown);


            ProtocolManager.RemoveListener<PtAction<GetPlayerFrameList>>((int)e_protocol.S_guild_headFrame, _OnGuildFrameListDown);
            ProtocolManager.RemoveListener<PtAction<GetGuildSetting>>((int)e_protocol.S_get_guild_setting, _OnGuildSettingDown);
            ProtocolManager.RemoveListener<PtAction>((int)e_protocol.S_set_guild_setting, _OnGuildSetSettingDown);

            ProtocolManager.RemoveListener<PtAction<GuildMercenaryDetailInfoDown>>((int)e_protocol.S_guild_battle, _OnGuildMercenaryDetailInfoDown);
            ProtocolManager.RemoveListener<PtAction>((int)e_protocol.S_guild_dispatch, _OnGuildDispatchComplate);
            ProtocolManager.RemoveListener<PtAction>((int)e_protocol.S_guild_recall, _OnGuildRecallComplate);

            ProtocolManager.RemoveListener<PtAction<GetTeamCopyDataDown[]>>((int)e_protocol.S_get_team_copy_data, _OnGetTeamCopyDataDown);
            ProtocolManager.RemoveListener<PtAction<OpenTeamCopyDown>>((int)e_protocol.S_open_team_copy, _OnOpenTeamCopyDown);

            ProtocolManager.RemoveListener<PtAction<SpoilsData>>((int)e_protocol.S_get_spoils, _GetWarehouseDataList);
            ProtocolManager.RemoveListener<PtAction<DistributionRecordDataDown[]>>((int)e_protocol.S_get_distribution_record, _OnGetDistributionRecordData);
        }

        /// <summary>
        /// Swap reply. It finds the entries whose ids are from and to and exchanges their ids, then
        /// re-sorts the list. For teams 1,2,3 with from=1 and to=3, the old team 1 becomes id 3 and
        /// the old team 3 becomes id 1, so after sorting the old team 3 members are listed first.
        /// The selection is cleared first so the next pick starts a new pair.
        /// </summary>
        void _OnGuildTeamChangeDown(int errCode, ChangeGuildTeamUp down = null)
        {
            if (errCode == 0)
            {
                editorTeamList.Clear();
                var srcIndex = (byte)_guildTeam.FindIndex(item => { return item.teamID == down.from; });
                var tarIndex = (byte)_guildTeam.FindIndex(item => { return item.teamID == down.to; });
                _guildTeam[srcIndex].teamID = down.to;
                _guildTeam[tarIndex].teamID = down.from;
                _guildTeam.Sort((a, b) => { return a.teamID.CompareTo(b.teamID); });

                // Writes every team, not only the swapped pair, into local prefs under
                // EditTeamIndexKey with its current id, so the local copy matches the list's new
                // numbering.
                for (int i = 0; i < _guildTeam.Count; i++)
                {
                    HeroManager.instance.SaveTeamIDsFromPlayerPrefs(HeroDataDynamicLocalDataKeys.EditTeamIndexKey, new List<int>(_guildTeam[i].teamersId), _guildTeam[i].teamID);
                }
                SendNotification(Consts.N_UPDATE_EDITOR_GUILD_FIGHT_TEAM);
            }
        }

        /// <summary>
        /// Editor reply that merges by teamID. An existing team takes the new member ids, and an
        /// unknown id is appended at the end without re-sorting. The notification is sent even when
        /// the payload is null, but in that case nothing is merged or saved.
        /// </summary>
        void _OnGuildTeamEditorDown(int errCode, EditorGuildTeamUp[] down = null)
        {
            if (errCode == 0)
            {
                if (down != null)
                {
                    for (int i = 0; i < down.Length; i++)
                    {
                        var index = _guildTeam.FindIndex(item => { return item.teamID == down[i].teamID; });
                        if (index >= 0)
                        {
                            _guildTeam[index].teamersId = down[i].teamersId;
                        }
                        else
                        {
                            _guildTeam.Add(new GuildTeam() { teamID = down[i].teamID, teamersId = down[i].teamersId });
                        }
                    }

                    for (int i = 0; i < _guildTeam.Count; i++)
                    {
                        HeroManager.instance.SaveTeamIDsFromPlayerPrefs(HeroDataDynamicLocalDataKeys.EditTeamIndexKey, new List<int>(_guildTeam[i].teamersId), _guildTeam[i].teamID);
                    }
                }
                SendNotification(Consts.N_UPDATE_EDITOR_GUILD_FIGHT_TEAM);
            }
        }

        /// <summary>
        /// A second pick sends a swap from the first pick to the second; for example, picking 2 and
        /// then 4 sends from=2, to=4. If a third id is added before the list is cleared, the same
        /// first two ids are sent again.
        /// </summary>
        public void AddSelectTeam(byte team)
        {
            editorTeamList.Add(team);
            if (editorTeamList.Count >= 2)
            {
                ProtocolManager.instance.SendMessage((int)e_protocol.S_change_guild_team, new ChangeGuildTeamUp
                {
                    from = editorTeamList[0],
                    to = editorTeamList[1]
                });
            }
        }

        public void ClearSelectTeam()
        {
            editorTeamList.Clear();
        }

        /// <summary>
        /// Requires FormationProxy to be registered with entries for keys 1 to 4 in its guildTeam.
        /// Each entry becomes one team whose id is its key and whose members are the heroes' tplID
        /// values, so exactly four teams are always sent.
        /// </summary>
        public void SendGuildDefindTeam()
        {
            var formationProxy = Facade.RetrieveProxy(FormationProxy.NAME) as FormationProxy;
            var teams = new List<EditorGuildTeamUp>();
            for (int i = 1; i <= 4; i++)
            {
                teams.Add(new EditorGuildTeamUp()
                {
                    teamID = (byte)i,
                    teamersId = formationProxy.guildTeam[i].ConvertAll<int>(item => item.tplID).ToArray()
                });
            }
            ProtocolManager.instance.SendMessage((int)e_protocol.S_editor_guild_team, teams.ToArray());
        }

        /// <summary>
        /// Get-team reply. A reply with no teams or an empty array keeps the current list instead
        /// of clearing it. Ids from 1 to the max count that are missing are then added as empty
        /// teams. With a max of 4 and server teams 1 and 3, teams 2 and 4 are added empty and the
        /// sorted list reads 1,2,3,4.
        /// </summary>
        void _OnGuildGetTeamDown(int errCode, GetGuildTeamDown down = null)
        {
            if (errCode == 0)
            {
                _maxEditorTeamCount = down.maxGuildEditorTeamCount;


                if (down.teams != null && down.teams.Length > 0)
                {
                    _guildTeam = new List<GuildTeam>(down.teams);
                }
                for (byte i = 1; i <= _maxEditorTeamCount; i++)
                {
                    if (_guildTeam.Find(item => { return item.teamID == i; }) == null)
                    {
                        _guildTeam.Add(new GuildTeam()
                        {
                            teamID = i,
                            teamersId = new int[0]
                        });
                    }
                }
                // Sorting after padding keeps the list ordered by id, which the swap handler also
                // restores after its own changes.
                _guildTeam.Sort((a, b) => { return a.teamID.CompareTo(b.teamID); });
                for (int i = 0; i < _guildTeam.Count; i++)
                {
                    HeroManager.instance.SaveTeamIDsFromPlayerPrefs(HeroDataDynamicLocalDataKeys.EditTeamIndexKey, new List<int>(_guildTeam[i].teamersId), _guildTeam[i].teamID);
                }
                SendNotification(Consts.N_UPDATE_EDITOR_GUILD_FIGHT_TEAM);
            }
        }

        /// <summary>
        /// The byte goes into autoAgree unchanged. _OnCreatGuild asks for this with 1 through
        /// N_SET_GUILD_APPLY_MODE.
        /// </summary>
        public void SetGuildApplyMode(byte mode)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_set_guild_apply_mode, new SetGuildApplyModeUp
            {
                autoAgree = mode
            });
        }

        public void GetGuildFightTime()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_get_guild_fighTtime, null);
        }

        public void SearchGuildByName(string guildName)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_search_guild, guildName);
        }

        /// <summary>
        /// Passes the GuildManager power event on to the views as a facade notification.
        /// </summary>
        void _OnGuildPowerUpdate()
        {
            SendNotification(Consts.N_UPDATE_GUILD_POWER);
        }

        /// <summary>
        /// Forwards the payload at index 1 unchanged; a nonzero code is ignored without a message.
        /// </summary>
        void _OnGuildPlayerInfo(params object[] args)
        {
            if ((int)args[0] == 0)
            {
                SendNotification(Consts.N_GEI_GUILD_PLAYER_INFO, args[1]);
            }
        }

        public void GetAllGuildList()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getAllGuildList, null);

        }

        /// <summary>
        /// Requests the player's own guild info again before telling the views, so the view update
        /// and the fresh data request go out together.
        /// </summary>
        void _OnSuccessQuitGuild(params object[] args)
        {
            int errCode = (int)args[0];
            if (errCode == 0)
            {
                GuildOneselfInfo();
                SendNotification(Consts.N_QUIT_GUILD_SUCCESS);

            }
        }

        /// <summary>
        /// Follows the same order as a successful quit: refresh the player's own info, then notify
        /// the views.
        /// </summary>
        void _OnBeRemoved()
        {
            GuildOneselfInfo();
            SendNotification(Consts.N_BE_REMOVED_FROM_GUILD);
        }

        /// <summary>
        /// Replaces the search list with this reply in server order, tells the views, and then asks
        /// for the player's pending applications so the list can be marked against them.
        /// </summary>
        void _OnGetAllGuildList(params object[] args)
        {
            if ((int)args[0] == 0)
            {
                var infos = args[1] as Search_guildDown[];
                _searchGuildData.Clear();
                for (int i = 0; i < infos.Length; i++)
                {
                    _searchGuildData.Add(infos[i]);
                }
                SendNotification(Consts.N_SHOW_ALL_GUILD_LIST);
                GetAppliedGuild();
            }
            else
            {
                Log.Debug("获取工会列表 Error.");
            }
        }

        public void GetAppliedGuild()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getMyApplyGuild, null);
        }

        /// <summary>
        /// Reduces each application to its guild_id and sends that list of longs with the
        /// notification; the list is not kept in this proxy.
        /// </summary>
        void _OnGetAppliedGuild(params object[] args)
        {
            Log.Debug("Update appliedGuild");
            if ((int)args[0] == 0)
            {
                var infos = args[1] as Get_applied_guildsDown[];
                var list = new List<long>();
                for (int i = 0; i < infos.Length; i++)
                {
                    list.Add(infos[i].guild_id);
                }
                SendNotification(Consts.N_APPLIED_GUILDS_DATA, list);
            }
            else
            {
                Log.Debug("获得申请列表失败" + args[0]);
            }
        }

        public void JoinGuild(long guildId)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_applyGuild, new Guild_apply_joinUp
            {
                guild_id = guildId,
            });
        }

        /// <summary>
        /// A success refreshes the player's own guild info. Any nonzero code, whatever its value,
        /// produces the single failed notification.
        /// </summary>
        void _OnJoinGuild(params object[] args)
        {
            int errCode = (int)args[0];
            if (errCode == 0)
            {
                GuildOneselfInfo();
                SendNotification(Consts.N_JOIN_GUILD_SUCCESS);
            }
            else
            {
                SendNotification(Consts.N_JOIN_GUILD_FAILED);
            }
        }

        /// <summary>
        /// Sends the own-info request before the cancel request, so the two replies may arrive in
        /// either order relative to the cancel result.
        /// </summary>
        public void CancelJoinGuild(long guildId)
        {
            GuildOneselfInfo();


            ProtocolManager.instance.SendMessage((int)e_protocol.S_cancelApplyGuild, new Guild_apply_joinUp
            {
                guild_id = guildId,
            });
        }

        /// <summary>
        /// Nonzero codes are ignored without a message.
        /// </summary>
        void _OnCancelJoinGuild(params object[] args)
        {
            if ((int)args[0] == 0)
            {
                SendNotification(Consts.N_CANEL_JOIN_GUILD_SUCCESS);

            }
        }

        public void CreatGuild(string text)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_createNewGuild, new Guild_createUp
            {
                guild_name = text
            });
        }

        /// <summary>
        /// On success, refreshes the player's own info and shows a pooled alert asking whether
        /// applications should be accepted automatically. Only the confirm button acts: it sends
        /// N_SET_GUILD_APPLY_MODE with mode 1. A failed creation shows nothing.
        /// </summary>
        void _OnCreatGuild(params object[] args)
        {
            int errCode = (int)args[0];
            if (errCode == 0)
            {
                GuildOneselfInfo();

                var confirmPanel = Pool.GetUI<Alert>("GUI_Alert", true);

                confirmPanel.SetAlertInfo(OTManager.Get("guild_if_set_auto_apply"), () =>
                {
                    SendNotification(Consts.N_SET_GUILD_APPLY_MODE, (byte)1);
                }, null);
            }

        }

        /// <summary>
        /// The question text depends on the player's role: a chairman is asked about dissolving the
        /// guild, and anyone else is asked about leaving it. Confirm sends the quit packet with 0,
        /// and cancel returns the panel to the pool.
        /// </summary>
        public void QuitGuild()
        {
            var confirmPanel = Pool.GetUI("GUI_Alert");
            string op = GuildManager.instance.IsChairman ? OTManager.Get("if_dispose_guild") : OTManager.Get("if_quit_guild");

            confirmPanel.GetComponent<Alert>().SetAlertInfo(OTManager.Get("are_you_sure") + op, () =>
            {
                ProtocolManager.instance.SendMessage((int)e_protocol.S_quitGuild, new Quit_guildCmd_Up(0));
            },
            () =>
            {
                Pool.Recycle(confirmPanel);
            });

        }

        public void TransferOwer(long playerId)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_transferGuildChairman, new Trans_guild_ownerUp()
            {
                player_id = playerId
            });
        }

        /// <summary>
        /// Only failures are logged; a successful transfer triggers nothing here.
        /// </summary>
        void _OnTransferOwer(params object[] args)
        {
            if ((int)args[0] != 0)
            {
                Log.Debug("转移会长" + args[0]);
            }


        }

        /// <summary>
        /// 获得工会信息
        /// </summary>
        public void GetGuildInfo(long guildId)
        {

            ProtocolManager.instance.SendMessage((int)e_protocol.S_getGuildInfo, new Get_guildUp()
            {
                guild_id = guildId
            });
        }

        public void GetGuildPlayerInfo()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getGuildPlayerInfo, null);
        }

        public void PulibshNotice(string text)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_publishGuildNotice, new Publish_guild_noticeUp()
            {
                notice = text,
            });
        }

        /// <summary>
        /// On success, shows a hint and requests the current guild's info again so the new notice
        /// is fetched. On failure, dispatches GuildManager's guild data event and then shows a hint
        /// keyed by the error code.
        /// </summary>
        void _OnPulibshNotice(params object[] args)
        {
            int errCode = (int)args[0];
            if (errCode == 0)
            {
                Hint.Show(OTManager.Get("guild_publish_notice_success"));
                GetGuildInfo(GuildManager.instance.GuildData.guild_id);
            }
            else
            {
                EventManager.instance.DispatchEvent(GuildManager.instance, GuildManager.EVENT_GUILD_DATA);
                Hint.Show(OTManager.Get(errCode.ToString()));
            }
        }

        /// <summary>
        /// Also called after appointing or removing a manager, so that the member list is reloaded
        /// for the player's own guild.
        /// </summary>
        public void GuildMembers(long guildId)
        {


            ProtocolManager.instance.SendMessage((int)e_protocol.S_getGuildMember, new Get_guild_memberUp()
            {
                guild_id = guildId
            });
        }

        public void DeleteGuildMember(long playerId)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_removeGuildMember, new Delete_guild_memberUp
            {
                player_id = playerId,
            });

        }

        /// <summary>
        /// Only a success gives feedback, a localized hint; failures are silent.
        /// </summary>
        void _OnDeleteGuildMember(params object[] args)
        {
            int errCode = (int)args[0];
            if (errCode == 0)
            {
                Hint.Show(OTManager.Get("delete_guild_member_successfully"));

            }
        }

        public void AddGuildMember(long playerId)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_addGuildMember, new Add_guild_memberUp
            {
                player_id = playerId,
            });

        }

        void _OnAddGuildMember(params object[] args)
        {
            int errCode = (int)args[0];
        }

        public void SetGuildManager(long playerId)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_appointMember, new Set_guild_managerUp()
            {
                player_id = playerId
            });
        }

        /// <summary>
        /// A success reloads the member list of the player's own guild before showing the hint, so
        /// the new role is fetched.
        /// </summary>
        void _OnSetGuildManager(params object[] args)
        {
            if ((int)args[0] == 0)
            {

                GuildMembers(GuildManager.instance.GuildData.guild_id);

                Hint.Show(OTManager.Get("set_guild_manager_successfully"));
            }
        }

        public void CancelGuildManager(long playerId)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_cancelMember, new Cancel_guild_managerUp
            {
                player_id = playerId,
            });
        }

        /// <summary>
        /// Mirrors _OnSetGuildManager on success. On failure it logs the code.
        /// </summary>
        void _OnCancelGuildManager(params object[] args)
        {
            if ((int)args[0] == 0)
            {

                GuildMembers(GuildManager.instance.GuildData.guild_id);
                Hint.Show(OTManager.Get("cancel_guild_manager_successfully"));

            }
            else
            {
                Log.Debug("取消公会管理" + args[0]);
            }


        }

        public void GetAppliedMember()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getGuildApplyMemberList, null);
        }

        /// <summary>
        /// Flattens each applicant into an object array whose order is fixed: id, name, level,
        /// power. Receivers read these by index, so the order must not change. The reply's
        /// applyStep is also stored on GuildManager before the views are notified.
        /// </summary>
        void _OnGetAppliedMember(params object[] args)
        {
            int errCode = (int)args[0];
            if (errCode == 0)
            {
                var infos = (args[1] as Get_applied_memberDowm).memberInfos;
                var dataList = new List<object[]>();
                for (int i = 0; i < infos.Length; i++)
                {
                    var data = new object[]
                                { 
                                    infos[i].player_id,
									infos[i].player_name,
									infos[i].player_lv,
									infos[i].player_power
                                };
                    dataList.Add(data);
                }

                GuildManager.instance.applyStep = (args[1] as Get_applied_memberDowm).applyStep;

                SendNotification(Consts.N_APPLIED_MEMBER_DATA, dataList);
            }
            else
            {
                Log.Debug("获取申请工会的人" + args[0]);
                Hint.Show(OTManager.Get(errCode.ToString()));
            }
        }

        /// <summary>
        /// A positive id is sent as a one-element array. Zero or a negative id sends an empty
        /// array; what the server does with that is decided on its side.
        /// </summary>
        public void RefusalGuildMember(long playerId)
        {


            if (playerId > 0)
            {
                ProtocolManager.instance.SendMessage((int)e_protocol.S_refusal_guild_member, new Refusal_guild_memberUp
                {
                    player_id = new long[] { playerId }
                });
            }
            else
            {
                ProtocolManager.instance.SendMessage((int)e_protocol.S_refusal_guild_member, new Refusal_guild_memberUp
                {
                    player_id = new long[] { }
                });
            }
        }

        /// <summary>
        /// The type byte is forwarded as given; the reply comes back through _OnGuildPlayerInfo.
        /// </summary>
        public void GuildPlayerInfo(long playerId, byte type)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getPlayerGuildInfo, new Guild_player_infoUp
            {
                player_id = playerId,
                type = type
            });
        }

        public void GuildFightInfo(byte page)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getGuildFightInfo, new Guild_fight_infoUp
            {
                page = page
            });
        }

        /// <summary>
        /// The reply payload is passed to the views unchanged as the fight info for the requested
        /// page.
        /// </summary>
        void _OnGuildFightInfo(params object[] args)
        {
            var errCode = (int)args[0];
            if ((int)args[0] == 0)
            {
                var info = args[1] as Guild_fight_infoDown;
                SendNotification(Consts.N_GUILD_FIGHT_INFO_DATA, args[1]);
            }
        }

		/// <summary>
		/// Set by GuildFightOffenive and read by both later fight replies: team count for the
		/// formation module, and icon, frame and level for the battle data. If the optional
		/// argument is omitted it becomes null.
		/// </summary>
		EnemyPlayerInfo _currentEnemyPlayerInfo;

		/// <summary>
		/// Kept so that the formation module's confirm and cancel callbacks, which run later, still
		/// target the player chosen here.
		/// </summary>
		long enemyPlayerId;
		short enemyIcon;
        /// <summary>
        /// First step of an attack. It records the target and sends a check to the server;
        /// _OnGuildFightOffenive handles the reply.
        /// </summary>
        public void GuildFightOffenive(long playerId, short icon, EnemyPlayerInfo enemyPlayerInfo = null)
        {
            enemyPlayerId = playerId;
            enemyIcon = icon;
            _currentEnemyPlayerInfo = enemyPlayerInfo;

            ProtocolManager.instance.SendMessage((int)e_protocol.S_attackOpponent, new Guild_fight_offensiveUp
            {
                playerId = playerId
            });
        }

        /// <summary>
        /// Final step of an attack. It builds the MutualDotaData that the battle module runs: both
        /// players' portraits, levels and names, four rounds of heroes on each side, and the
        /// rewards. Index i in myDatas and oppDatas is round i+1, and a round with no heroes is a
        /// null slot.
        /// </summary>
        void _OnGuildFightComplete(int errCode, Guild_FightDown down)
        {
            if (errCode == 0)
            {
                var mutualDotaData = new MutualDotaData();



                // The battle is a real guild battle that runs automatically, not a simulation. The
                // id is 0 and the background list is empty.
                mutualDotaData.isSimulation = false;
                mutualDotaData.isAuto = true;
                mutualDotaData.type = DotaType.GuildDota;
                mutualDotaData.id = 0;
                mutualDotaData.bgs = new string[0];
                mutualDotaData.playerIcon1 = PlayerManager.me.playerIcon;

                // The opponent's portrait, frame and level come from the enemy info stored when
                // the attack began.
                mutualDotaData.playerIcon2 = _currentEnemyPlayerInfo.icon;
                mutualDotaData.playerFrame1 = PlayerManager.me.playerIconFrame;
                mutualDotaData.playerFrame2 = _currentEnemyPlayerInfo.frameId;

                mutualDotaData.playerlevel1 = (byte)PlayerManager.me.playerLevel;
                mutualDotaData.playerlevel2 = (byte)_currentEnemyPlayerInfo.level;

                Log.Debug("After receivedd fight complete====");

                mutualDotaData.myDatas = new List<List<HeroData>>();
                mutualDotaData.oppDatas = new List<List<HeroData>>();
                // The player's guild name comes from GuildManager. The opponent's guild name comes
                // from the static enemyGuildName, which is set from outside this proxy.
                mutualDotaData.guildName1 = GuildManager.instance.oneselfData.guildName;
                mutualDotaData.guildName2 = enemyGuildName;
                mutualDotaData.playerName1 = PlayerManager.me.playerName;


                if (fightingEnemyName != null)
                {
					mutualDotaData.playerName2 = fightingEnemyName;
					fightingEnemyName = null;
                }
                else
                {
					Debug.LogError("Has no opp player name when guild fight");
					mutualDotaData.playerName2 = string.Empty;
                }



                // Reads the team ids saved locally for rounds 1 to 4 under GuildTeamIndexKey and
                // maps each tplID to the matching mercenary. A round with no saved ids becomes a
                // null slot, so myDatas always holds four entries.
                for (int i = 0; i < 4; i++)
                {
                    var myDatas = HeroManager.instance.GetTeamIDsFromPlayerPrefs(HeroDataDynamicLocalDataKeys.GuildTeamIndexKey, i + 1);
                    if (myDatas != null && myDatas.Count > 0)
                    {
                        mutualDotaData.myDatas.Add(myDatas.ConvertAll((id) =>
                        {
                            return HeroManager.instance.mercenaries.Find(m => m.tplID == id);
                        }));
                    }

                    else
                    {
                        mutualDotaData.myDatas.Add(null);
                    }
                }
                // Gives every hero on the player's side a new OtherDotaData, so that they enter
                // this battle with fresh combat data.
                for (int i = 0; i < mutualDotaData.myDatas.Count; i++)
                {
                    if (mutualDotaData.myDatas[i] != null)
                    {
                        for (int j = 0; j < mutualDotaData.myDatas[i].Count; j++)
                        {
                            mutualDotaData.myDatas[i][j].dynamicData.other = new HeroDynamicData.OtherDotaData();
                        }
                    }
                }

                // Looks up each round by its round number rather than by array position, so the
                // server may send rounds in any order. A missing round or one without heroes
                // becomes a null slot.
                for (int i = 0; i < 4; i++)
                {
                    var oppDatas = Array.Find(down.rounds, it => it.round == i + 1);

                    if (oppDatas == null || oppDatas.opp_heroes.Length < 1)
                    {
                        mutualDotaData.oppDatas.Add(null);
                    }
                    else
                    {
                        mutualDotaData.oppDatas.Add(new List<HeroData>());
                        for (int j = 0; j < oppDatas.opp_heroes.Length; j++)
                        {


                            var oppInfo = oppDatas.opp_heroes[j];

                            // Starts from a copy of the hero template so the battle changes do not
                            // touch the shared template, then replaces its dynamic data with the
                            // server's owner, stats, skin and current hp, max hp and mp.
                            var heroData = HeroManager.instance.GetHeroDataClone(oppInfo.hero_id);

                            heroData.dynamicData = new HeroDynamicData
                            {
                                ownerID = oppInfo.hero_player_id,
                                tplID = oppInfo.hero_id,
                                grade = oppInfo.hero_grade,
                                star = oppInfo.hero_star,
                                level = oppInfo.hero_lv,
                                UseSkin = oppInfo.skinID,
                                other = new HeroDynamicData.OtherDotaData
                                {
                                    hp = oppInfo.hero_hp,
                                    maxHp = oppInfo.hero_max_hp,
                                    mp = oppInfo.hero_mp
                                }
                            };

                            // Skill positions from the server start at 1, so position 1 fills
                            // skillLvs[0].
                            for (int k = 0; k < oppInfo.hero_skills.Length; k++)
                            {
                                heroData.dynamicData.skillLvs[oppInfo.hero_skills[k].hero_skill_pos - 1] = oppInfo.hero_skills[k].hero_skill_id;
                            }

                            // At most six equip entries are processed, and only positions 1 to 6
                            // are accepted. Position 6 fills slot 5; a position of 0 or 7 is
                            // logged as an error and skipped.
                            for (int k = 0; k < Mathf.Min(oppInfo.hero_equips.Length, 6); k++)
                            {
                                if (oppInfo.hero_equips[k].hero_equip_pos > 0 && oppInfo.hero_equips[k].hero_equip_pos <= 6)
                                {
									heroData.dynamicData.equipGrades[oppInfo.hero_equips[k].hero_equip_pos - 1] = oppInfo.hero_equips[k].hero_equip_id;

									heroData.dynamicData.equipEnchs[oppInfo.hero_equips[k].hero_equip_pos - 1] = oppInfo.hero_equips[k].hero_ench_exp;

									// Rebuilds the equip dynamic data after each equip is set and
									// assigns every result to heroData.equips at its
									// positionIndex.
									heroData.dynamicData.BuildEquipDynamicData(heroData).ForEach(de =>	heroData.equips[de.positionIndex].dynamicData = de);
                                }
                                else
                                {
									Debug.LogError("[GuildProxy:_OnGuildFightComplete] equip pos error");
                                }
                            }

							mutualDotaData.oppDatas[i].Add(heroData);
                        }
                    }
                }
                // Copies each expedition reward field by field into the battle's reward type. The
                // server's factor is passed along, and adding the battle module starts the fight.
                mutualDotaData.rewards = new List<MutualDotaData.DotaReward>();
                foreach (var item in down.expedition_reward)
                {
                    mutualDotaData.rewards.Add(new MutualDotaData.DotaReward
                    {
                        type = item.type,
                        item_id = item.item_id,
                        count = item.count,
                    });
                }
                mutualDotaData.factor = down.factor;
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), mutualDotaData);
            }
            else
            {
                // A failure shows the localized failure text followed by the numeric code.
                Hint.Show(OTManager.instance.GetOT("enter_guild_dota_fail") + " : " + errCode);
            }

            _myTeam = null;
        }

        /// <summary>
        /// Second step of an attack. On success it opens the formation module in mode 6, with one
        /// slot per team of the stored enemy. Confirm sends the attack, and cancel asks the server
        /// to release the lock on enemyPlayerId. A failed check shows a notify panel instead.
        /// </summary>
        void _OnGuildFightOffenive(params object[] args)
        {
            int errCode = (int)args[0];
            if (errCode == 0)
            {

                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule),
                    new MutualFormation
                    {
                        maxTeamCount = _currentEnemyPlayerInfo.teams.Length,
                        type = 6,
                        otherInfo = _currentEnemyPlayerInfo,
                        onConfirm = () =>
                        {
                            // Always sends four rounds numbered 1 to 4. Each round's hero ids are
                            // read locally under GuildTeamIndexKey, the same key
                            // _OnGuildFightComplete later reads to rebuild the player's side,
                            // while the team editor handlers save under EditTeamIndexKey.
                            var obj = new Guild_FightUp();

                            obj.playerId = enemyPlayerId;
                            obj.rounds = new Guild_FightRoundItem[4];
                            for (int i = 0; i < 4; i++)
                            {
                                obj.rounds[i] = new Guild_FightRoundItem();
                                obj.rounds[i].round = (byte)(i + 1);
                                obj.rounds[i].heroIds = HeroManager.instance.GetTeamIDsFromPlayerPrefs(HeroDataDynamicLocalDataKeys.GuildTeamIndexKey, obj.rounds[i].round).ToArray();
                            }
                            ProtocolManager.instance.SendMessage((int)e_protocol.S_attackPlayer, obj);
                        },
                        onCancel = () =>	{
							ProtocolManager.instance.SendMessage((int)e_protocol.S_guild_fight_cancel_locking, new Guild_fight_cancel_locking { playerId = enemyPlayerId });
						}
                    }
                );
            }
            else
            {
                Pool.GetUI<Notify>("GUI_Notify").SetNotify(OTManager.Get("guild_fight_check_fail"), null);
            }
        }

        /// <summary>
        /// Sends a request with no body. It is called after joining, creating, quitting, being
        /// removed and cancelling an application, so the player's own guild state is fetched again
        /// each time.
        /// </summary>
        public void GuildOneselfInfo()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getGuildOneselfInfo, null);
        }

        public void GetGuildRank()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getGuildRank, null);
        }

        /// <summary>
        /// Passes the rank array on unchanged; a nonzero code is ignored.
        /// </summary>
        void _OnGuildRank(params object[] args)
        {
            if ((int)args[0] == 0)
            {
                var infos = args[1] as Guild_rankDown[];
                SendNotification(Consts.N_GUILD_RANK_DATA, infos);

            }
        }

        public void GetGuildPlayerRank()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_getPlayerGuildRank, null);
        }

        public void GetGuildActivityRank()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_get_guild_active_rank, null);
        }

        /// <summary>
        /// Sends the guild id through the packet's constructor rather than through an initializer.
        /// </summary>
        public void GetPHBGuildInfo(long guildId)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_get_guild_packet, new Get_guildUp(guildId));
        }

        public void GetRobPlayerInfo(long PlayerId)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_get_player_rob_info_packet, new PlayerRobInfoUp(PlayerId));
        }

        /// <summary>
        /// Works like _OnGuildRank, but for the per-player rank list.
        /// </summary>
        void _OnGuildPlayerRank(params object[] args)
        {
            if ((int)args[0] == 0)
            {
                var infos = args[1] as Guild_player_rankDown[];
                SendNotification(Consts.N_GUILD_PLAYER_RANK_DATA, infos);
            }
        }

        public void FightStatistics()
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_guild_fight_statistics, null);
        }

        /// <summary>
        /// Logs each entry's video timestamp and then forwards the array. Each timestamp is the
        /// value that GuildFightVideo expects in order to fetch the replay.
        /// </summary>
        void OnFightStatistics(int errCode, NetProtocol.Guild_fight_statistics[] args)
        {
            if (errCode == 0)
            {
                foreach (var item in args)
                {
                    Log.Debug("TimeStamp in proxy: " + item.video_time_stamp);
                }
                SendNotification(Consts.N_FIGHT_STATISTICS_DATA, args);
            }
        }

        /// <summary>
        /// Requests the replay whose timestamp matches; _OnGuildFightVideoComplete plays it when it
        /// arrives.
        /// </summary>
        public void GuildFightVideo(long timeStamp)
        {
            ProtocolManager.instance.SendMessage((int)e_protocol.S_get_guild_fight_video, new GuildFightVideoUp()
            {
                videoTimeStamp = timeStamp
            });
        }

        public static bool isWatchingVideo = false;
        void _OnGuildFightVideoComplete(int errCode, GuildFightVideoDown down)
        {
            if (errCode == 0)
            {
                _PlayGuildFightVideo(down);
            }
        }

        /// <summary>
        /// Converts the recorded video into battle data through DotaProxy, passing true, and asks
        /// for the replay panel.
        /// </summary>
        void _PlayGuildFightVideo(GuildFightVideoDown down)
        {
            var dotaData = DotaProxy.BuildReplayMutualDotaData(down.video, true);
            SendNotification(Consts.N_SHOW_FIGHT_REPLAY_PANEL, dotaData);
        }

        /// <summary>
        /// On success, forwards the detail packet to the mercenary detail panel; on failure, shows
        /// a hint with the raw code.
        /// </summary>
        void _OnGuildMercenaryDetailInfoDown(int errorCode, GuildMercenaryDetailInfoDown down)
        {
            if (errorCode == 0)
            {
                SendNotification(Consts.N_SHOW_MERCENARY_DETAIL_PANEL, down);
            }
            else
            {
                Hint.Show("=======get mercenary detail info error =========>" + errorCode);
            }
        }

        /// <summary>
        /// A success sends no notification; only failures show a hint with the raw code.
        /// </summary>
        void _OnGuildDispatchComplate(int errorCode)
        {
            if (errorCode != 0)
            {
                Hint.Show("=======dispatch error =========>" + errorCode);
            }
        }
        void _OnGuildRecallComplate(int errorCode)
        {
            if (errorCode != 0)
            {
                Hint.Show("=======recall error========>" + errorCode);
            }
        }

        /// <summary>
        /// Starts as an empty array rather than null, so the Array.Find and Array.Resize calls in
        /// _OnOpenTeamCopyDown work before the first chapter list arrives.
        /// </summary>
        private GetTeamCopyDataDown[] _teamCopyData = new GetTeamCopyDataDown[0];
        public GetTeamCopyDataDown[] teamCopyData { get { return _teamCopyData; } }
        /// <summary>
        /// Replaces the whole chapter list with the reply and then opens the entry panel.
        /// </summary>
        void _OnGetTeamCopyDataDown(int errorCode, GetTeamCopyDataDown[] down)
        {
            if (errorCode == 0)
            {
                _teamCopyData = down;
                SendNotification(Consts.N_SHOW_TEAM_BATTLE_ENTRY_PANEL);
            }
        }

        /// <summary>
        /// Updates the guild's activity value, then updates the opened chapter in place. An
        /// existing chapter gets its new progress and remaining seconds, but its status is left as
        /// it was. An unknown chapter is appended with status Opened; with chapters 1 and 2 held,
        /// opening 3 grows the array to three entries.
        /// </summary>
        void _OnOpenTeamCopyDown(int errorCode, OpenTeamCopyDown down)
        {
            if (errorCode == 0)
            {
                GuildManager.instance.guildData.active = down.guildCurActive;
                var data = Array.Find(_teamCopyData, it => it.chapterId == down.chapterId);
                if (data != null)
                {
                    data.process = down.process;
                    data.remaindSecond = down.remaindSecond;
                }
                else
                {
                    Array.Resize(ref _teamCopyData, _teamCopyData.Length + 1);
                    _teamCopyData[_teamCopyData.Length - 1] = new GetTeamCopyDataDown
                    {
                        chapterId = down.chapterId,
                        process = down.process,
                        remaindSecond = down.remaindSecond,
                        status = (byte)GuildManager.GuildBattleEntryStatus.Opened
                    };
                }
                SendNotification(Consts.N_UPDATE_GUILD_DATA_ACTIVE);
                SendNotification(Consts.N_UPDATE_TEAM_BATTLE_ENTRY_PANEL);
            }
        }

        /// <summary>
        /// A successful reply with no data only logs; the allocation panel is updated only when
        /// data arrives.
        /// </summary>
        void _GetWarehouseDataList(int errCode, SpoilsData down)
        {
            if (errCode == 0)
            {
                if (down != null)
                {
                    SendNotification(Consts.N_UPDATE_MANUAL_ALLOCATION_PANEL, down);
                }
                else
                {
                    Log.Debug("战利品列表数据为空");
                }
            }
        }

        /// <summary>
        /// An empty or null record list shows a hint instead of opening the record panel.
        /// </summary>
        void _OnGetDistributionRecordData(int errCode, DistributionRecordDataDown[] down)
        {
            if (errCode == 0)
            {
                if (down != null && down.Length > 0)
                {
                    SendNotification(Consts.N_SHOW_DISTRIBUTION_RECORD_PANEL, down);
                }
                else
                {
                    Hint.Show(OTManager.Get("team_copy_has_no_records"));
                }
            }
        }
    }
