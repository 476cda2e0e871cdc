/*
 * Loads the game scene and hosts one battle at a time. On start it registers the fight commands
 * and a protocol listener, picks the next playable round from MutualDotaData, and registers a new
 * DotaMediator and DotaProxy pair. If no round is playable, it removes itself. Fight and Replay
 * swap that pair for the next round, while PrepareFight and PrepareReplay move roundIndex through
 * the rounds. _Dispose unregisters everything, unloads unused assets and restarts background
 * music.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Basic.Managers.Helper;
using Basic.Managers;
using PureMVC.Interfaces;
using Basic.Managers.Msg;
using Basic.Net.Protocol;
using System.Linq;
using System.Linq.Expressions;
using Basic.Net;
using NetProtocol;

public class DotaModule : BaseModule
{
	DotaProxy _dotaProxy;
	MutualDotaData _mutual;

	public DotaModule():base()
	{
		
	}

	override public float prepareTime{
		get{
			return 0.8f;
		}
	}

	override public bool isLoading
	{
		get{
			// The module counts as loading for as long as AutoFade is fading.
			return AutoFade.Fading;
		}
	}

	override protected void _Init()
	{
		// Only as the current module does it set _scene to the Game scene. Otherwise _scene is not
		// set here, and _LoadLevel skips loading when it is empty.
		if(ModuleManager.instance.currentModule == this)
		{
			_scene = global::ResConfig.SceneName.Game.ToString();
			base._Init();
		}
		else
		{
			base._Init();
		}
	}

	override protected void _LoadLevel()
	{
		if(!string.IsNullOrEmpty(_scene))
			AutoFade.LoadLevel(_scene, 1f, 1f, Color.black);
	}

	override protected void _Start()
	{
		facade.RegisterCommand("COPY_DOTA_OVER", typeof(CopyDotaOverCmd));
		facade.RegisterCommand("EXPEDITION_DOTA_OVER", typeof(ExpeditionDotaOverCmd));
		facade.RegisterCommand("PVP_DOTA_OVER", typeof(PVPDotaOverCmd));
		facade.RegisterCommand("GUILD_DOTA_OVER", typeof(GuildFightDotaOverCmd));
		facade.RegisterCommand("ACTIVITY_DOTA_OVER", typeof(ActivityFightDotaOverCmd));
		facade.RegisterCommand("TEAM_COPY_DOTA_OVER", typeof(TeamCopyDotaOverCmd));
		facade.RegisterCommand("DOTA_SUPER_SKILL", typeof(SuperSkillCmd));
		facade.RegisterCommand ("TREASURE_FIGHT_OVER", typeof(TreasureDotaCmd));
		facade.RegisterCommand ("FIGHT_FRAME_DATA", typeof(FrameDataCmd));
		facade.RegisterCommand ("FIGHT_DROP", typeof(SomeOneDieCmd));
		facade.RegisterCommand ("DOTA_NEXT", typeof(NextOrderCmd));

		// Removed in _Dispose with the same id and handler.
		ProtocolManager.AddListener<PtAction<TeamCopyHighestRecordDown>>(21018, _OnGetTeamHighestComplete);

		_mutual = _data as MutualDotaData;
		if(PrepareFight())
		{
			Fight();
		}
		else
		{
			ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
		}
	}

	void _OnGetTeamHighestComplete(int errCode, TeamCopyHighestRecordDown down)
	{
		if (errCode == 0) {
			var teamHighest = Pool.GetUI<TeamHighest>("GUI_TeamHighest");
			teamHighest.UpdateShow(down);
		} else {

		}
	}

	/// <summary>
	/// Prepare to the next fight
	/// </summary>
	internal bool PrepareFight()
	{
		// Single-fight mode needs no round list, only dotaMyData, and returns true without
		// touching roundIndex.
		if(_mutual.myDatas == null && _mutual.dotaMyData != null)
		{
			return true;
		}
		else
		{
			if(_mutual.myDatas != null && _mutual.roundIndex < _mutual.myDatas.Count)
			{
				// Each round scanned advances roundIndex, even when it is skipped. A round missing
				// either side adds a null placeholder to replayDatas. Example: roundIndex 0, round
				// 0 has null opponents, round 1 is complete; the result is replayDatas [null],
				// roundIndex 2, and true.
				for(int i = _mutual.roundIndex; i < _mutual.myDatas.Count; i++)
				{
					_mutual.dotaMyData = _mutual.myDatas[i];
					_mutual.dotaOppData = new List<List<HeroData>>();
					_mutual.dotaOppData.Add(_mutual.oppDatas[i]);

					_mutual.roundIndex++;

					if(_mutual.dotaMyData != null && _mutual.dotaOppData[0] != null)
						return true;
					else
					{
						if(_mutual.replayDatas == null)
							_mutual.replayDatas = new List<MatchData>();

						_mutual.replayDatas.Add(null);
					}
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Fight this instance.
	/// </summary>
	internal void Fight()
	{
		// On later rounds the previous pair is torn down first. Removing the mediator runs its
		// OnRemove, which exits the battle scene.
		if(_dotaProxy != null)
		{
			_dotaProxy.PreRemove();
			facade.RemoveMediator(DotaMediator.NAME);
			facade.RemoveProxy(DotaProxy.NAME);
		}

		facade.RegisterMediator(new DotaMediator());
		_dotaProxy = new DotaProxy(_mutual);
		facade.RegisterProxy(_dotaProxy); 
	}

	internal bool PrepareReplay()
	{
		// With no replay loaded yet it starts again from round 0. Null entries are skipped while
		// roundIndex still advances.
		if(_mutual.replayDatas != null)
		{
			if(_mutual.replayData == null)
			{
				_mutual.roundIndex = 0;
			}

			for(int i = _mutual.roundIndex; i < _mutual.replayDatas.Count; i++)
			{
				if(_mutual.roundIndex < _mutual.replayDatas.Count)
				{
					_mutual.replayData = _mutual.replayDatas[i];
					_mutual.roundIndex++;
					
					if(_mutual.replayData != null)
					{
						_mutual.random = _mutual.replayData.random;
						
						// Rebuilds each hero from a template clone, attaching the recorded dynamic
						// data and each equipment's dynamic data at its positionIndex. Only the
						// attackers get ownerID set to atkerID.
						_mutual.dotaMyData = new List<HeroDynamicData>(_mutual.replayData.dotaAtkData).ConvertAll(d => {
							
							var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
							hd.dynamicData = d;
							d.BuildEquipDynamicData(hd).ForEach(de => {
								hd.equips[de.positionIndex].dynamicData = de;
							});
							
							d.ownerID = _mutual.replayData.atkerID;
							
							return hd;
						});
						
						_mutual.dotaOppData = new List<List<HeroData>>();
						_mutual.dotaOppData.Add(new List<HeroDynamicData>( _mutual.replayData.dotaDfsData).ConvertAll(d => {
							
							var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
							hd.dynamicData = d;
							d.BuildEquipDynamicData(hd).ForEach(de => {
								hd.equips[de.positionIndex].dynamicData = de;
							});
							
							return hd;
						}));
						
						return true;
					}
				}
			}
		}
		return false;
	}

	internal void Replay()
	{
		// Unlike Fight, this assumes a proxy already exists from an earlier fight.
		_dotaProxy.PreRemove();
		facade.RemoveMediator(DotaMediator.NAME);
		facade.RemoveProxy(DotaProxy.NAME);
		
		facade.RegisterMediator(new DotaMediator());
		_dotaProxy = new DotaProxy(_mutual);
		facade.RegisterProxy(_dotaProxy);
	}
	
	override protected void _Dispose()
	{
		if(_dotaProxy != null)
			_dotaProxy.PreRemove();
		_dotaProxy = null;

		facade.RemoveCommand("TREASURE_FIGHT_OVER");
		facade.RemoveCommand("COPY_DOTA_OVER");		
		facade.RemoveCommand("EXPEDITION_DOTA_OVER");
		facade.RemoveCommand("PVP_DOTA_OVER");
		facade.RemoveCommand("GUILD_DOTA_OVER");
		facade.RemoveCommand("ACTIVITY_DOTA_OVER");
		facade.RemoveCommand("TEAM_COPY_DOTA_OVER");
		facade.RemoveCommand("DOTA_SUPER_SKILL");
		facade.RemoveCommand("FIGHT_FRAME_DATA");
		facade.RemoveCommand("FIGHT_DROP");
		facade.RemoveCommand("DOTA_NEXT");

		ProtocolManager.RemoveListener<PtAction<TeamCopyHighestRecordDown>>(21018, _OnGetTeamHighestComplete);

		facade.RemoveMediator(DotaMediator.NAME);
		facade.RemoveProxy(DotaProxy.NAME);

		// Runs after the mediator and proxy are removed, so their assets are no longer referenced
		// by them.
		Resources.UnloadUnusedAssets();

		Audio.PlayBGM();
	}

	// for test
	public static bool IsToturialPassed(int turnId, AppearTime appearTime)
	{
		// Returns true when no battle mediator is registered.
		var mediator = facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
		
		return mediator == null ? true : mediator.IsToturialPassed(turnId, appearTime);
	}

}
