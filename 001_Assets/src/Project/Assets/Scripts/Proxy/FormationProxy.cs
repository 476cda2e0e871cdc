/*
 * Holds the team being edited on a formation screen, as a PureMVC proxy built from a
 * MutualFormation. OnRegister loads the saved team and the candidate hero list for the formation
 * type. Guild and MineGuild keep up to four slots in guildTeam, with _team as a working copy of
 * the current slot. JoinTeam, QuitTeam, ChangeTeam and ResetTeam keep _team and guildTeam in step
 * and send FormationNotes. SaveAndQuit writes the result to player prefs or the server and calls
 * onConfirm; Quit calls onCancel and closes the module.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

/// <summary>
/// Notification names that the proxy sends to views when the team changes.
/// </summary>
public class FormationNotes {
	public const string TEAM_FULL = "TEAM_FULL";
	public const string TEAM_UPDATE = "TEAM_UPDATE";
	public const string TEAM_CHANGE = "TEAM_CHANGE";
	public const string TEAM_RESET = "TEAM_RESET";
	public const string SHOW_TEAMER = "SHOW_TEAMER";
	public const string UPDATE_MERCENARIES = "UPDATE_MERCENARIES";
	public const string	TEAM_UPDATE_MERCENARIES = "TEAM_UPDATE_MERCENARIES";
}
public class FormationProxy : Proxy
{
	public bool removeFormationModuleFinish = true;
	/// <summary>
	/// Row filters; the numeric values match a hero's queue divided by 10000.
	/// </summary>
	public enum FilterType : int
	{
		All = 0,
		Front = 1,
		Middle = 2,
		Back = 3,
	}
	public enum Type : byte { Normal = 1, Outlands = FormationType.Expedition, GuildTeamCopy = FormationType.Guild, StrengthenTeam = FormationType.MineGuild,
		TeamCopy = 14, Gold = FormationType.Activity, BastionLeader = 20, BastionChange = 21, ChangeBastionLeader = 22 }
	public const int EXPEDITION_HERO_LEVEL_LIMIT = 20;
	public const int TREASURE_HERO_LEVEL_LIMIT = 0;
	public const int MAX_TEAMER = 5;
	public const int MAX_GUILD_TEAM_COUNT = 4;
	public static string NAME = "FormationProxy";
	public byte type { get { return _type; } }
	private byte _type = 1;
	private List<HeroData> _team = new List<HeroData>();
	public List<HeroData> team { get { return _team; } }
	/// <summary>
	/// Guild team slots keyed 1 to MAX_GUILD_TEAM_COUNT; OnRegister fills them only for Guild and
	/// MineGuild.
	/// </summary>
	public Dictionary<int, List<HeroData>> guildTeam = new Dictionary<int, List<HeroData>>();
	public List<HeroData> heroes { get { return _heroes; } }
	private List<HeroData> _heroes = new List<HeroData>();
	/// <summary>
	/// Key of the guild slot mirrored in _team; it stays 0 for other types and after OnRemove.
	/// </summary>
	private int _currentTeamNum;
	public int currentTeamNum { get { return _currentTeamNum; } }
	private int _maxTeamCount;
	public int maxTeamCount { get { return _maxTeamCount; } }
	/// <summary>
	/// Reads the remaining time from the mutual's otherInfo through a byte cast.
	/// </summary>
	public int teamCopyFormationRemainTime { get { return (byte)_mutual.otherInfo; } }
	private MutualFormation _mutual;
	private object _otherInfo; // 用于有其他信息传入的情况
	/// <summary>
	/// Enemy defence teams; set only for Guild, and used to pick usable slots.
	/// </summary>
	public List<PlayerTeams> enemy;

	/// <summary>
	/// Copies type, slot count and extra info up front, so the proxy can read them in OnRegister.
	/// </summary>
	public FormationProxy (MutualFormation mutual) : base(NAME) {
		_mutual = mutual;
		_type = _mutual.type;
		_maxTeamCount = _mutual.maxTeamCount;
		_otherInfo = _mutual.otherInfo; 
	}

	public override void OnRegister ()
	{
		_currentTeamNum = 0;
		// reset data
		guildTeam = new Dictionary<int, List<HeroData>>();

        // Guild and MineGuild load every slot from prefs; slot 1 is the default current slot.
        if (_type == FormationType.Guild || _type == FormationType.MineGuild) {
			if (_type == FormationType.Guild) {
				// For Guild, otherInfo must hold an EnemyPlayerInfo.
				enemy = new List<PlayerTeams>(((EnemyPlayerInfo)_otherInfo).teams);
			}
			for (int i = 1; i <= MAX_GUILD_TEAM_COUNT; i++) {
				guildTeam.Add(i,HeroManager.instance.GetTeamIDsFromPlayerPrefs(_type,i).ConvertAll<HeroData>((id)=>{
					return HeroManager.instance.GetHeroByPetid(id);
				}));
			}
			_currentTeamNum = 1; // default
			if (_type == FormationType.Guild) {
				int notNullTeamNum = 0;
				// Checks enemy team ids 1 to enemy.Count. A slot is cleared when its enemy team is
				// missing, has no heroes or is unavailable, and the first usable id becomes
				// current. Example: team 1 empty, team 2 available, so slot 1 is cleared and slot
				// 2 is current.
				for (int i = 0; i < enemy.Count; i++) {
					PlayerTeams teamData = enemy.Find((PlayerTeams item) => {
						return item.teamId == i + 1;
					});
					if (teamData == null) {
						guildTeam[i+1] = new List<HeroData>();
					} else if (teamData.heros.Length <= 0){
						guildTeam[i+1] = new List<HeroData>();
					}
					else {
						if (GuildManager.instance.IsTeamAvailable(teamData)) {
							if (notNullTeamNum == 0) {
								notNullTeamNum = i + 1;
							}
						} else {
							guildTeam[i+1] = new List<HeroData>();
						}
					}
				}
				if (notNullTeamNum > 0) {
					_currentTeamNum = notNullTeamNum;
				}
			}
			// _team is a copy, so edits reach the slot only through JoinTeam, QuitTeam or
			// ChangeTeam.
			_team = new List<HeroData>(guildTeam[_currentTeamNum]);
		} else if (_type == FormationType.Activity) {
			_team = HeroManager.instance.GetTeamIDsFromPlayerPrefs(_type,_mutual.id).ConvertAll<HeroData>((id)=>{
				return HeroManager.instance.GetHeroByPetid(id);
			});
		}else if (_type == FormationType.Treasure) {
			// Treasure appends the heroes already on the mine to the list set up at construction.
			if (TreasureManager.Instance.mineHerosList.Count > 0) {
				for (int i = 0; i < TreasureManager.Instance.mineHerosList.Count; i ++) {
					_team.Add(HeroManager.instance.GetHeroByPetid(TreasureManager.Instance.mineHerosList[i]));
				}

			}
		}
        else {
			_team = HeroManager.instance.GetTeamIDsFromPlayerPrefs(_type).ConvertAll<HeroData>((id)=>{
				return HeroManager.instance.GetHeroByPetid(id);
			});
			// Only this branch announces the loaded team during registration.
			SendNotification(FormationNotes.TEAM_UPDATE);
		}

		// Keeps the team in ascending queue order, which JoinTeam relies on when it inserts.
		if (_team != null && _team.Count > 1) {
			_team.Sort((HeroData a, HeroData b) => {
				return a.queue.CompareTo(b.queue);
			});
		}
		_heroes = _AdjustHeroes();
	}

	/// <summary>
	/// Builds the candidate list for the formation type from HeroManager's mercenaries, strongest
	/// first.
	/// </summary>
	private List<HeroData> _AdjustHeroes() {
		// GetRange takes a shallow copy, so the sort below leaves HeroManager's list in its order.
		List<HeroData> tmpList = HeroManager.instance.mercenaries.GetRange(0,HeroManager.instance.mercenaries.Count);
		tmpList = HeroManager.instance.SubHeroByToturial(tmpList);
		// Sorts by level descending, then tplID ascending; levels 30, 30, 25 with tplIDs 7 and 3
		// at level 30 give (30,3), (30,7), (25,…).
		tmpList.Sort((HeroData a,HeroData b)=>{
			return a.dynamicData.level == b.dynamicData.level ? a.tplID.CompareTo(b.tplID) : b.dynamicData.level.CompareTo(a.dynamicData.level);
		});
		switch (type) {
		case FormationType.InteractStage:
		case FormationType.Interact:
		case FormationType.Guild:
        case FormationType.TowerDefenceAvail:
		case FormationType.MineGuild:
		case FormationType.Online:	
			return tmpList;
		case FormationType.Expedition:
			return tmpList.FindAll((HeroData h)=>{
				return h.dynamicData.level >= EXPEDITION_HERO_LEVEL_LIMIT;
			});
		// With a limit of 0, Treasure and Activity3v3 keep every hero whose level is not negative.
		case FormationType.Treasure:
			return tmpList.FindAll((HeroData h)=>{
				return  h.dynamicData.level >= TREASURE_HERO_LEVEL_LIMIT;
			});
		case FormationType.Activity3v3:
			return  tmpList.FindAll((HeroData h)=>{
				return h.dynamicData.level >= TREASURE_HERO_LEVEL_LIMIT;
			});
		case FormationType.Activity:
			// Uses the first turn of the chapter whose activityType equals _mutual.id.
			ActivityTurn turn = BookManager.instance.chapter.Find((Config.BookChapter c)=>{
				return (int)c.chapter.activityType == _mutual.id;
			}).turns[0].turn as ActivityTurn;

			return tmpList.FindAll((HeroData h) => {
				return _IsLegalHeroInActivityTurn(h,turn);
			});
		// Types not listed get no candidates.
		default:
			return new List<HeroData>();
		}
	}

	/// <summary>
	/// Removes a hero from the team, from its guild slot and, for Treasure, from the mine list.
	/// </summary>
	public void QuitTeam(HeroData hero) {
		if (hero is GuildMercenaryData) {
			// A mercenary is matched by tplID and owner rather than by reference. The loop runs
			// backwards so RemoveAt does not skip entries.
			for(int i = _team.Count - 1 ; i >= 0; i--) {
				if (_team[i].tplID == hero.tplID && ((GuildMercenaryData)hero).mercenaryData.playerId == _team[i].dynamicData.ownerID) {
					_team.RemoveAt(i);
				}
			}
		} else {
			if (!_team.Contains(hero))
				return;
            _team.Remove(hero);
			if (type == FormationType.Treasure) {
				TreasureManager.Instance.mineHerosList.Remove(hero.tplID);
			}
		}
		// GetTeamNum returns 0 when no slot holds the hero, so nothing is removed then.
		if(GetTeamNum(hero) > 0)
		{
			guildTeam[GetTeamNum(hero)].Remove(hero);
		}
		if (hero is GuildMercenaryData) {
			SendNotification(FormationNotes.TEAM_UPDATE_MERCENARIES);
		} else {
			SendNotification(FormationNotes.TEAM_UPDATE);
		}
	}

	/// <summary>
	/// Adds a hero while keeping the team ordered by queue; a full team (MAX_TEAMER) or a duplicate
	/// is ignored.
	/// </summary>
	public void JoinTeam(HeroData hero) {
		if (_team.Count >= MAX_TEAMER || _team.Contains(hero))
			return;
		if (type == FormationType.Treasure) {
			TreasureManager.Instance.mineHerosList.Add (hero.tplID);
		}

		// Finds the first member with a larger queue; with queues 10001 and 30002, a hero with
		// 20005 goes in at index 1.
		int pos = _team.FindIndex((HeroData h) =>{
			return h.queue > hero.queue;
		});
		if (pos >= 0) {
			_team.Insert (pos, hero);
			// The same index is used in the current guild slot, which assumes the slot has the
			// same order as _team.
			if (type == FormationType.Guild || type == FormationType.MineGuild) {
				guildTeam [_currentTeamNum].Insert (pos, hero);
			}
		} else {
			_team.Add (hero);
			if (type == FormationType.Guild || type == FormationType.MineGuild) {
				guildTeam [_currentTeamNum].Add (hero);
			}
		}
		if (hero is GuildMercenaryData) {
			SendNotification(FormationNotes.TEAM_UPDATE_MERCENARIES);
		} else {
			SendNotification(FormationNotes.TEAM_UPDATE);
		}
	}

	/// <summary>
	/// A mercenary counts as present when a member has its tplID and its owner.
	/// </summary>
	public bool IsInTeam(HeroData hero) {
		if (hero is GuildMercenaryData) {
			return _team.Exists((HeroData h)=>{
				return h.tplID == hero.tplID && ((GuildMercenaryData)hero).mercenaryData.playerId == h.dynamicData.ownerID;
			});
		}
		return _team.Contains(hero);
	}

	/// <summary>
	/// Matches on tplID alone, so a mercenary and an owned hero of the same kind also match.
	/// </summary>
	public bool HasTheSameHeroInTeam(HeroData hero) {
		return _team.Exists((HeroData h) => {
			return h.tplID == hero.tplID;
		});
	}

	public bool hasMercenaryInTeam {
		get {
			return _team.Exists((HeroData h)=>{
				return h is GuildMercenaryData;
			});
		}
	}
	/// <summary>
	/// Returns the first mercenary in the team, or null.
	/// </summary>
	public GuildMercenaryData mercenaryInTeam {
		get {
			if (hasMercenaryInTeam) {
				return (GuildMercenaryData)_team.Find((HeroData h) => {
					return h is GuildMercenaryData;
				});
			} else {
				return null;
			}
		}
	}
	/// <summary>
	/// Saves the working team into the current slot, then loads a copy of slot teamNum. The teamNum
	/// key must exist in guildTeam.
	/// </summary>
	public void ChangeTeam(int teamNum) {
		guildTeam[_currentTeamNum] = new List<HeroData>(_team);
		_team = new List<HeroData>(guildTeam[teamNum]);
		_currentTeamNum = teamNum;
		SendNotification(FormationNotes.TEAM_CHANGE);
	}

	/// <summary>
	/// Returns the key of the first slot that holds the hero; 0 means no slot, because keys start
	/// at 1.
	/// </summary>
	public int GetTeamNum(HeroData hero)
	{
		foreach (KeyValuePair<int, List<HeroData>> item in guildTeam)
		{
			if(item.Value.Contains(hero))
				return item.Key;
		}
		return 0;
	}

	/// <summary>
	/// Empties slots 1 to 4 and the working team. It expects those slots to exist, and OnRegister
	/// creates them only for Guild and MineGuild.
	/// </summary>
	public void ResetTeam() {
		for (int i = 1; i <= MAX_GUILD_TEAM_COUNT; i++) {
			// Removing every non-null entry clears the list.
			guildTeam[i].RemoveAll((HeroData item) => {
				return item != null;
			});
		}
		_team.RemoveAll((HeroData item) => {
			return item != null;
		});
		_currentTeamNum = 1;
		// For Guild, the first available enemy team id becomes the current slot, as in OnRegister.
		if (_type == FormationType.Guild) {
			for (int i = 0; i < enemy.Count; i++) {
				PlayerTeams teamData = enemy.Find((PlayerTeams item) => {
					return item.teamId == i + 1;
				});
				if (teamData == null) {
					continue;
				}
				if (teamData.heros.Length <= 0) {
					continue;
				} else {
					// 决定选中和初始化的使用玩家真正的防卫队
					if (GuildManager.instance.IsTeamAvailable(teamData)) {
						_currentTeamNum = teamData.teamId;
						break;
					}
				}
			}
		}
        SendNotification(FormationNotes.TEAM_RESET);
	}

	/// <summary>
	/// The hero's type must be in heroTypeLimit; a non-empty heroLimit also requires its tplID. An
	/// empty heroTypeLimit admits no one.
	/// </summary>
	private bool _IsLegalHeroInActivityTurn(HeroData hero,ActivityTurn turn) {
		return turn.heroTypeLimit.Exists((HeroType item) => {
			return item == hero.type;
		}) && (turn.heroLimit.Count > 0 ? turn.heroLimit.Exists((int item)=>{
				return item == hero.tplID;}) : true);
	}
	/// <summary>
	/// All returns the heroes list itself rather than a copy.
	/// </summary>
	public List<HeroData> GetFilterHeroes(FilterType filterType) {
		if (filterType == FilterType.All) {
			return heroes;
		}
		return heroes.FindAll((HeroData h) => {
				// The row is queue / 10000, so queue 20013 gives 2, which is Middle.
				return h.queue / 10000 == (int)filterType;
		});
	}

	/// <summary>
	/// There is no shortcut for All here, so FilterType.All keeps only entries whose queue is below
	/// 10000.
	/// </summary>
	public List<GuildMercenaryData> GetFilterMercenaries(FilterType filterType, List<GuildMercenaryData> datas) {
		return datas.FindAll((GuildMercenaryData h) => {
			return h.queue / 10000 == (int)filterType;
		});
	}

	/// <summary>
	/// A mercenary adds the power in its mercenaryData; other heroes add their own power.
	/// </summary>
	public int teamPower {
		get {
			int sum = 0;
			foreach (HeroData hero in _team) {
				if (hero is GuildMercenaryData) {
					sum += ((GuildMercenaryData)hero).mercenaryData.power;
					continue;
				}
				sum += hero.power;
			}
			return sum;
		}
	}

	/// <summary>
	/// Drops the team data, so the proxy is not used again after removal.
	/// </summary>
	public override void OnRemove ()
	{
		_currentTeamNum = 0;
		_heroes = null;
		_team = null;
		_mutual = null;
	}

    /// <summary>
    /// Stores the team for its type and calls onConfirm. MineGuild enters neither save block.
    /// </summary>
    public void SaveAndQuit() {
        if (_type != FormationType.Guild && _type != FormationType.MineGuild) {
            List<int> list = new List<int>();
			GuildMercenaryData data = null;
			// Mercenaries are left out of the saved ids; only the last one found is kept in data.
			for (int i = 0; i < _team.Count; i++) {
				if (_team[i] is GuildMercenaryData) {
					data = (GuildMercenaryData)_team[i];
					continue;
				}
				list.Add(_team[i].tplID);
			}
			// These types also record the chosen mercenary, or null, in mercenaryData under the
			// formation type.
			if (_type == FormationType.InteractStage || _type == FormationType.Expedition || _type == FormationType.Online ||_type == FormationType.Activity3v3) {
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(_type,list);
				HeroManager.instance.mercenaryData.Remove(_type);
				HeroManager.instance.mercenaryData[_type] = data;
            }
            else if (_type == FormationType.Activity) {
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(_type,list,_mutual.id);
				HeroManager.instance.mercenaryData.Remove(_type);
				HeroManager.instance.mercenaryData[_type] = data;
            }
	            else {
				HeroManager.instance.SaveTeamIDsFromPlayerPrefs(_type,list);
            }

			// 发往服务器
			if (_type == FormationType.Interact) {
				// The Interact defence team goes to the server with its tplIDs and teamPower,
				// which includes a mercenary's power.
				ProtocolManager.Send(NetCmd.CS_UPDATE_PLAYERTEAM,new Update_teamUp(){
					hero_id = list.ToArray(),
					team_power = this.teamPower,
				});
			} else if (_type == FormationType.Treasure) {
				// isMine sends the team that occupies setMineId. Otherwise the reset request for
				// resetMineId uses mineHerosList.
				if (TreasureManager.Instance.isMine) {
					// 占领 
					ProtocolManager.Send(NetCmd.CS_MINETEAM,new TreasureMineTeamData(){
						mineId=TreasureManager.Instance.setMineId,
						heroArray=list.ToArray()
						});
				}
                else {
					//重置
					ProtocolManager.Send(NetCmd.CS_RESETMINETEAM,new ResetTreasureMineTeamData(){
						mineId=TreasureManager.Instance.resetMineId,
						heroArray=TreasureManager.Instance.mineHerosList.ToArray()
						});
					// Must run before Clear, because RefreshMineHero rebuilds the local mine team
					// from mineHerosList.
					RefreshMineHero();
					TreasureManager.Instance.mineHerosList.Clear();
				}
			}
		}

		// Guild saves each slot's tplIDs under its slot number.
		if (_type == FormationType.Guild) {
			for (int i = 1; i <= MAX_GUILD_TEAM_COUNT; i++) {
				HeroManager.instance.SaveTeamIDsFromPlayerPrefs(FormationType.Guild,
				                                                guildTeam[i].ConvertAll<int>((HeroData item) => {
					return item.tplID;
				}),i);
			}
		}
		// onConfirm runs for every type, after saving.
		if (_mutual.onConfirm != null) {
			_mutual.onConfirm();
		}
	}

	/// <summary>
	/// Rewrites this player's heroes on the reset mine in the cached treasure data, then hides the
	/// mine team panel.
	/// </summary>
	private void RefreshMineHero() {
		NetProtocol.MineTreasureData treasureData = TreasureManager.Instance.meTreasureData;
		// If no mine has resetMineId, the data is left alone but the panel is still hidden.
		NetProtocol.MineData minData=System.Array.Find(treasureData.mineDatas,(NetProtocol.MineData a)=>{ 
				return  a.id==TreasureManager.Instance.resetMineId; 
		});
		if (minData != null) {
			NetProtocol.MineTeamData teamData = System.Array.Find(minData.teamDatas,(NetProtocol.MineTeamData a)=>{ 
					return  a.playerId == PlayerManager.me.playerId; 
			});

			// Replaces the hero array with one built from mineHerosList, using each hero's tplID,
			// star as a byte, and grade.
			int count = TreasureManager.Instance.mineHerosList.Count;
			// 数量改变 重新赋值
			NetProtocol.EnemyHeroList[] heroLists = new NetProtocol.EnemyHeroList[count];
			for (int i = 0; i < count; i++) {
				NetProtocol.EnemyHeroList heroData = new NetProtocol.EnemyHeroList();
				HeroData hero = HeroManager.instance.GetHeroByPetid((int)TreasureManager.Instance.mineHerosList[i]);
				heroData.heroTplId = hero.tplID;
				heroData.heroStar = (byte)hero.dynamicData.star;
				heroData.heroGrade = hero.dynamicData.grade;
				heroLists[i] = heroData;
			}
			teamData.heroIds = heroLists;
		}
		SendNotification (TreasureNotes.HIDE_TREASURE_MINETEAMPANEL);
	}

	/// <summary>
	/// Cancels editing: calls onCancel, then removes FormationModule.
	/// </summary>
	public void Quit() {
        if (_mutual.quitWithoutTeamSetting) {
            List<int> ids = _team.ConvertAll<int>((HeroData h) => {
					return h.dynamicData.tplID;
				});
			// With quitWithoutTeamSetting, an empty Interact team shows a hint and returns. The
			// module stays open and onCancel is not called.
			if (ids.Count == 0 && _type == FormationType.Interact) {
				Hint.Show(OTManager.Get("no_pvp_defend_team"));
				return;
			}
		}
		
		if (_mutual.onCancel != null) {
			_mutual.onCancel();
		}
		ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));

	}

	/// <summary>
	/// Lists guild mercenaries not owned by this player and updates their canBeExployed flags on
	/// the shared GuildManager objects.
	/// </summary>
	public List<GuildMercenaryData> mercenariesWithoutMine {
		get {
			List<GuildMercenaryData> tmp = new List<GuildMercenaryData>();
            List<long> hasExployedPlayerIds = GuildManager.instance.hasExployedPlayerIds == null ? new List<long>() : new List<long>(GuildManager.instance.hasExployedPlayerIds);
            List<GuildMercenaryData> mers = GuildManager.instance.mercenaries;
			GuildMercenaryData hasMer = mercenaryInTeam;
			for (int i = 0; i < mers.Count; i++) {
				// Only one mercenary per owner may be hired. Another tplID from the owner of the
				// mercenary already in the team is blocked.
				if (hasMer != null &&
			    hasMer.mercenaryData.playerId == mers[i].mercenaryData.playerId &&
			    hasMer.tplID != mers[i].tplID) {
					mers[i].canBeExployed = false;
				} else if (!hasExployedPlayerIds.Contains(mers[i].mercenaryData.playerId)){
					mers[i].canBeExployed = true;
				}
				if (mers[i].mercenaryData.playerId != PlayerManager.instance.playerId) {
					tmp.Add(mers[i]);
				}
			}
			return tmp;
		}
	}

	/// <summary>
	/// Returns the first mercenary found in usedHeroData under the key "playerId_tplID", for
	/// example "1001_7". It can be hired free while its heroHp is not 0. If none is found, it
	/// returns all mercenaries of level 20 or more.
	/// </summary>
	public List<GuildMercenaryData> mercenariesExpedition {
		get {
			List<GuildMercenaryData> tmp = mercenariesWithoutMine;
			List<GuildMercenaryData> tmp2 = new List<GuildMercenaryData>();
			for (int i = 0; i < tmp.Count; i++) {
				if (HeroManager.instance.usedHeroData.ContainsKey(tmp[i].mercenaryData.playerId + "_" + tmp[i].tplID)) {
					if (HeroManager.instance.usedHeroData[tmp[i].mercenaryData.playerId + "_" + tmp[i].tplID].heroHp != 0) {
						tmp[i].canBeExployed = true;
						tmp[i].mercenaryData.exployCost = 0;
					} else {
						tmp[i].canBeExployed = false;
					}
					tmp2.Add(tmp[i]);
					// Stops at the first match, so only one used mercenary is returned.
					break;
				}
			}
			if (tmp2.Count <= 0) {
				tmp2 = tmp.FindAll((GuildMercenaryData h)=>{
					return h.dynamicData.level >= EXPEDITION_HERO_LEVEL_LIMIT;
				});
			}
			return tmp2;
		}
	}
	/// <summary>
	/// Mercenary counterpart of _AdjustHeroes; Treasure and Activity3v3 fall to the default case
	/// here.
	/// </summary>
	public List<GuildMercenaryData> AdjustMercenaries() {
		switch (type) {
		case FormationType.InteractStage:
		case FormationType.Interact:
		case FormationType.Guild:
        case FormationType.TowerDefenceAvail:
		case FormationType.MineGuild:
		case FormationType.Online:	
			return mercenariesWithoutMine;
		case FormationType.Expedition:
			return mercenariesExpedition;
		case FormationType.Activity:
			ActivityTurn turn = BookManager.instance.chapter.Find((Config.BookChapter c)=>{
				return (int)c.chapter.activityType == _mutual.id;
			}).turns[0].turn as ActivityTurn;
			return mercenariesWithoutMine.FindAll((GuildMercenaryData h)=>{
				return _IsLegalHeroInActivityTurn(h,turn);
			});
		// Types not listed get no mercenaries.
		default:
			return new List<GuildMercenaryData>();
		}
	}

}
