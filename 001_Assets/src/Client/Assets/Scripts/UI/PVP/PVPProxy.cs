/*
 * Keeps the client-side PVP state and routes its network traffic. OnRegister subscribes to the PVP
 * replies and at once requests rank data and rewards. Each reply handler stores its payload in a
 * public field, sorting arrays where needed, and broadcasts a named notification for views. Views
 * call the public methods to send requests. A challenge starts with CheckPVPChallengeTime. A
 * success reply opens the formation module, and its confirm callback sends the chosen heroes with
 * currentChallengePlayerId. The count and cooldown error codes lead instead to the buy-times or
 * reset dialogs, whose replies patch pvp_player_down in place.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;
using Basic.Net.Protocol;

public class PVPProxy : Proxy{

	/// <summary>
	/// Status codes that _OnPVPCheckChallengeTime turns into the buy-times or reset flow instead of
	/// a challenge.
	/// </summary>
	private const int ERR_PVP_FIGHT_COUNT = 2100000;
	private const int ERR_PVP_FIGHT_TIME = 2100001;

	/// <summary>
	/// Diamond costs checked against PlayerManager.me.playerDiamond before a reset (22004) or buy
	/// (21006) request is sent.
	/// </summary>
	public const int RESETNEEDDIAMOND = 50;
	public const int BUYNEEDDIAMOND = 100;
	public const byte GUILD_SCORE_RANK = 1;
	public const byte GUILD_ROB_RANK = 2;
	public const byte GUILD_ACTIVE_RANK = 3;
	/// <summary>
	/// Position in get_Fight_RecordDown read by both share methods; callers must set it to a valid
	/// position first.
	/// </summary>
	public int index;
	private string _notice;
	/// <summary>
	/// Last successful 21004 reply. The buy and reset handlers write into it, so it must already be
	/// set when their replies arrive. OnRemove clears it.
	/// </summary>
	public Pvp_player_infoDown pvp_player_down;
	public Pvp_rank_dataDown player_RankDown;
	public Player_pet_list[] playerPet_List;
	public Buy_pvp_timesDown buy_pvp_timesDown;
	public static string NAME = "PVPProxy";
	/// <summary>
	/// Opponent id that _OnClickFightDelegate sends with the team; it must be set before the
	/// formation is confirmed.
	/// </summary>
	private long _currentChallengePlayerId;
	public Get_Fight_RecordDown[] get_Fight_RecordDown;

    public Dictionary<string, string> tplIconNameToSpriteName;

	public Rank_pvp_MaxDown rankData;
	public bool isMaxRank = false;
	public bool isFirstWin = false;

	public long currentChallengePlayerId
	{
		get
		{ 
			return _currentChallengePlayerId; 
		}
		set
		{
			_currentChallengePlayerId = value;
		}
	}

	/// <summary>
	/// Only this class sets it, to the success text of a purchase, just before SHOW_PVP_BUY_NOTICE
	/// is sent.
	/// </summary>
	public string notice
	{
		get
		{ 
			return _notice; 
		}
		private set
		{
			_notice = value;
		}			
	}

	public Pvp_reward_tplDown pvp_reward_tplDown;


	public PVPProxy()
		: base(NAME){}

	public override void OnRegister ()
	{
		ProtocolManager.AddListener<PtAction<Pvp_player_infoDown>>(21004, _OnPVPInfoUpdate);
		ProtocolManager.AddListener<PtAction<Pvp_rank_dataDown>>(21007, _OnPVPRankInfoUpdate);
		ProtocolManager.AddListener<PtAction<Player_pet_list[]>>(21010, _OnPlayerPetUpdate);
		ProtocolManager.AddListener<PtAction<Buy_pvp_timesDown>>(21006, _OnPVPBuyTime);
		ProtocolManager.AddListener<PtAction<Get_Fight_RecordDown[]>>(24000, _OnPVPFightRecordDown);
		ProtocolManager.AddListener<PtAction<Request_fight_dataDown>>(24001, _OnRequestFightDataDown);
		ProtocolManager.AddListener(64004, _OnPVPTeamUpdate);
		ProtocolManager.AddListener(22001, _OnPVPCheckChallengeTime);
		ProtocolManager.AddListener(22004 , _OnPVPResetDown);
		ProtocolManager.AddListener(21008, _OnPVPNotice);
		ProtocolManager.AddListener<PtAction<Rank_pvp_MaxDown>> (21009, _OnPVPRankReword);
		ProtocolManager.AddListener<PtAction<Rank_pvp_winCountDown>>(21011, _OnPVPWinCount);
		ProtocolManager.AddListener<PtAction<GetPlayerRobInfoDown>>(21015, _OnPvpRobPlayerDown);
		ProtocolManager.AddListener<PtAction<Get_guildDown>>(21014, _OnPvpAInfoDown);
		// The rank request goes out only after its 21007 listener is registered above.
		GetPVPRankInfo();
		GetPVPReward();
	}

	private void _OnPvpAInfoDown(int errCode, Get_guildDown down = null)
	{
		if(errCode == 0)
		{
			SendNotification("SHOW_PVP_INFO_PANEL", down);
		}
	}

	private void _OnPvpRobPlayerDown(int errCode, GetPlayerRobInfoDown down = null)
	{
		if(errCode == 0)
		{
			SendNotification("SHOW_PVP_ROB_PLAYER_INFO_PANEL", down);
		}
	}

	private void _OnPVPWinCount(int errCode, Rank_pvp_winCountDown down = null)
	{
		if (errCode == 0)
		{
			// Scans winCount for entries equal to 1 and toggles isFirstWin. Starting from false,
			// the first 1 sets it true, and a second 1 sets it false and ends the scan. Example:
			// [0,1,0,1] ends false and [0,1,0] ends true. If isFirstWin is already true, the first
			// 1 clears it.
			for (int i = 0; i < down.winCount.Length; i++) 
			{
				if (!isFirstWin)
				{
					if (down.winCount [i] == 1)
					{
						isFirstWin = true;
					}
				}
				else
				{
					if (down.winCount [i] == 1)
					{
						isFirstWin = false;
						break;
					}
				}
			}
		}
	}

	private void _OnPVPTeamUpdate(params object[] args)
	{
		// For the untyped listeners, args[0] carries the status code as a boxed int; only 0
		// refreshes the panel.
		if ((int)args [0] == 0)
		{
			SendNotification ("UPADAE_PVP_PANEL");
		}
	}

	private void _OnPVPRankReword(int errCode, Rank_pvp_MaxDown down = null){
		// isMaxRank is set on every 21009 reply, and nothing in this class sets it back to false.
		rankData = down;
		isMaxRank = true;
	}

	public override void OnRemove ()
	{
		ProtocolManager.RemoveListener<PtAction<Pvp_player_infoDown>>(21004, _OnPVPInfoUpdate);
		ProtocolManager.RemoveListener<PtAction<Pvp_rank_dataDown>>(21007, _OnPVPRankInfoUpdate);
		ProtocolManager.RemoveListener<PtAction<Player_pet_list[]>>(21010, _OnPlayerPetUpdate);
		ProtocolManager.RemoveListener<PtAction<Buy_pvp_timesDown>>(21006, _OnPVPBuyTime);
		ProtocolManager.RemoveListener<PtAction<Get_Fight_RecordDown[]>>(24000, _OnPVPFightRecordDown);
		ProtocolManager.RemoveListener<PtAction<Request_fight_dataDown>>(24001, _OnRequestFightDataDown);
		ProtocolManager.RemoveListener(64004, _OnPVPTeamUpdate);
		ProtocolManager.RemoveListener(22001, _OnPVPCheckChallengeTime);
		ProtocolManager.RemoveListener(22004 , _OnPVPResetDown);
		ProtocolManager.RemoveListener(21008,_OnPVPNotice);
		ProtocolManager.RemoveListener<PtAction<Rank_pvp_MaxDown>> (21009, _OnPVPRankReword);
		ProtocolManager.RemoveListener<PtAction<GetPlayerRobInfoDown>>(21015, _OnPvpRobPlayerDown);
        ProtocolManager.RemoveListener<PtAction<Get_guildDown>>(21014, _OnPvpAInfoDown);
		// Clearing the cached replies makes the rank containers' null checks skip drawing after
		// the proxy is removed.
		pvp_player_down = null;
		player_RankDown = null;
		buy_pvp_timesDown = null;
	}

	void _OnPVPNotice(params object[] args)
	{
		//打我的人的信息
		Debug.Log ("收到别人打我");
		Log.Debug ("-------------------------------------------收到别人打我 ---------------------------------------------");
		// isOperate is set only on status 0, but the panel refresh is sent for every status.
		if ((int)args [0] == 0)
		{
			PVPManager.instance.isOperate = true;
        }
		SendNotification ("UPADAE_PVP_PANEL");

	}

	void _OnPVPResetDown(params object[] args)
	{
		if((int)args[0] == 0){
			// Zeroing the stored interval locally lets the panel refresh without a new 21004
			// request.
			this.pvp_player_down.pvp_internal_time = 0;
			SendNotification("UPADAE_PVP_PANEL");
		}else{
			Log.Debug((int)args[0]);
		}
	}

	//买次数
	private void _OnPVPBuyTime(int errCode, Buy_pvp_timesDown down = null)
	{
		// The notice panel is hidden before the status is checked, so it closes on failure too.
		SendNotification ("HIDE_PVP_NOTICE_PANEL");
		if (errCode == 0)
		{
			_notice = OTManager.Get("PVP_buy_success");
			// Copies the new counts into the cached info so that UPDATE_PVP_TIMES listeners read
			// current values.
			pvp_player_down.pvp_times = down.pvp_times;
			pvp_player_down.buy_pvp_time = down.pvp_buy_times;
			SendNotification("UPDATE_PVP_TIMES");
			SendNotification ("SHOW_PVP_BUY_NOTICE");	
		}

	}

	//请求阵容
	private void _OnPVPCheckChallengeTime(params object[] args)
	{
		if ((int)args [0] == 0)
		{
			this.ChallengePlayer();
		}
		else if((int)args [0] == ERR_PVP_FIGHT_COUNT){

			// vipTplItems is indexed by the player's VIP level. A buy cap of 0 leads to a recharge
			// prompt; any other cap opens the purchase dialog.
			if (TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].max_buy_pvp_times == 0) 
			{
				Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_buy_pvp_time"));
			} 
			else
			{
				this.SendEnsureRecharge();				
			}
		}else if((int)args [0] == ERR_PVP_FIGHT_TIME){

			// The cooldown case uses the same VIP buy cap of 0 to choose between a recharge prompt
			// and the reset dialog.
			if (TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].max_buy_pvp_times == 0) 
			{
				Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_reset_pvp_cd"));
			}
			else
			{
				this.ResetPVP();				
			}
		}
	}

	private void _OnPVPRankInfoUpdate(int errorcode, Pvp_rank_dataDown args)
	{

		if (errorcode == 0) 
		{
			player_RankDown = args;
			// Sorted in place by ascending rank, so the list starts at the lowest rank number.
			System.Array.Sort(
				player_RankDown.rank_player_list, 
				delegate(Player_list p1, Player_list p2) {
					return p1.rank.CompareTo (p2.rank);
				});
            SendNotification("UPDATE_PVP_RANK_PANEL");
		}
		else
		{
			Log.Debug("获取PVP排行面板信息失败");
		}
	}

	private void _OnPlayerPetUpdate (int errorcode, Player_pet_list[] args = null)
	{
		if (errorcode == 0)
		{
			playerPet_List = args;
			// Leaves the pets in ascending queue order.
			for (int i = 0; i < playerPet_List.Length; i++)
			{
				System.Array.Sort (playerPet_List, delegate(Player_pet_list p1, Player_pet_list p2) {
					return p1.queue.CompareTo (p2.queue);
				});
			}
			SendNotification ("Get_PLAYER_PET_INFO");
		}
	}

	private void _OnPVPInfoUpdate(int errorcode, Pvp_player_infoDown args)
	{
		if (errorcode == 0)
		{
			this.pvp_player_down = args;
            // On every successful reply the new rank is also reported through CallAppEventRated.
            FaceBookAppEvent.Instance.CallAppEventRated(this.pvp_player_down.pvp_rank);
			SendNotification("UPADAE_PVP_PANEL");
		}
	}

	private void _OnRequestFightDataDown (int errCode, Request_fight_dataDown down = null)
	{
		if (errCode == 0)
		{
			// Only the fight_data payload is forwarded for replay.
			SendNotification("REPLAY_PVP_RECORD", down.fight_data);
		}
		else
		{
			Log.Debug("获取战报信息");
		}
	}

	private void _OnPVPFightRecordDown(int errCode, Get_Fight_RecordDown[] down = null)
	{
		if (errCode == 0)
		{
			this.get_Fight_RecordDown = down;
			System.Array.Sort(
				this.get_Fight_RecordDown, 
				delegate(Get_Fight_RecordDown p1, Get_Fight_RecordDown p2) {
					// The arguments are swapped so records sort newest first by fight_time.
					return p2.fight_time.CompareTo (p1.fight_time);
				});
			SendNotification("UPDATE_PVP_FIGHT_RECORD_PANEL");
		}
	}

	public void GetPVPInfo()
	{
		ProtocolManager.instance.SendMessage(21004, null); 
	}

	public void ChallengePlayer()
	{
		// Opens the formation module in PVP mode; the fight notification is sent only when its
		// confirm callback runs.
		ModuleManager.instance.AddAdditionalModule(typeof(FormationModule),  new MutualFormation(){ type = FormationType.kPVP, onConfirm = () => _OnClickFightDelegate()});                              
	}

	private void _OnClickFightDelegate()                                                                                                                                           
	{
		// The payload is a two-element array: the PVP team's hero ids, then the opponent id.
		object[] fight = new object[]{HeroManager.instance.GetTeamHeroIDs(FormationType.kPVP), this.currentChallengePlayerId};
		SendNotification("ENGER_PVP_DOTA", fight);                                 
	}

	public void GetPVPReward()
	{
		ProtocolManager.instance.SendMessage(17001, null);
	}

	public void CheckPVPChallengeTime(){
		ProtocolManager.instance.SendMessage(22001, null);
	}

	public void GetPlayerInfo(long _playerId)
	{
		ProtocolManager.instance.SendMessage(21010, new Pvp_PlayerPet_dataUp(){ playerId = _playerId });
	}

	public void SendEnsureRecharge ()
	{
		Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
		alert.SetAlertInfo (OTManager.Get("PVP_buy_challenge_time_notice", PVPProxy.BUYNEEDDIAMOND.ToString(), "5"), delegate {
			// The checks run inside the confirm callback. Purchases already at the VIP cap block
			// first, then a diamond balance below BUYNEEDDIAMOND. Example: with a cap of 3 and
			// buy_pvp_time 3, it stops here even with enough diamonds.
			if (this.pvp_player_down.buy_pvp_time >= TPLManager.instance.vipTplItems [PlayerManager.me.playerVipLevel].max_buy_pvp_times)
			{
				// At VIP level 15 or above only an informational alert is shown; lower levels get
				// a recharge prompt.
				if (PlayerManager.me.playerVipLevel >= 15) 
				{
					Alert comAlert = Pool.GetUI<Alert>("GUI_Alert", true);
					comAlert.SetAlertInfo (OTManager.Get("PVP_charge_level_full"), null);
				} 
				else
				{
					Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_buy_more_pvp_time"));		
				}

				return;
			}
			if (PlayerManager.me.playerDiamond < BUYNEEDDIAMOND)
			{
				Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
				return;
			}
			else
			{
				ProtocolManager.instance.SendMessage(21006, null);			
			}

		});

	}

	public void GetPVPRankInfo()
	{
		ProtocolManager.instance.SendMessage(21007, null);
	}

	public void GetPVPRecordInfo()
	{
		ProtocolManager.instance.SendMessage(24000, null);
	}

	private void _OnOtherPlayerInfoUpdate()
	{
		SendNotification("UPDATE_PVP_PLAYERINFO_PANEL");
	}

	public void RequestPVPRecord(long id)
	{
		ProtocolManager.instance.SendMessage (24001, new Request_fight_dataUp(){ fight_data_id = id});
	}

	public void ShareWorldPVPRecord(long id)
	{
		// World and guild shares differ only in type (2 here, 1 for guild). Both read the record
		// at index and send isWin as true when win_or_lose is 1.
		ProtocolManager.instance.SendMessage (28001, 
		new Send_msg_updateUp {
			type = 2,
			subtype = 2,
			content = OTManager.Get("share_guild"),
			name = this.get_Fight_RecordDown[index].player_name,
			level = this.get_Fight_RecordDown[index].player_level,
			icon = this.get_Fight_RecordDown[index].player_icon,
			fightId = id,
			isWin = this.get_Fight_RecordDown[index].win_or_lose == 1 ? true : false,
			playerList = new long[0],
		});
	}

	public void ShareGuildPVPRecord(long id)
	{
		ProtocolManager.instance.SendMessage (28001, 
		new Send_msg_updateUp {
			type = 1,
			subtype = 2,
			content = OTManager.Get("share_guild"),
			name = this.get_Fight_RecordDown[index].player_name,
			level = this.get_Fight_RecordDown[index].player_level,
			icon = this.get_Fight_RecordDown[index].player_icon,
			fightId = id,
			isWin = this.get_Fight_RecordDown[index].win_or_lose == 1 ? true : false,
			playerList = new long[0],
		});
	}

	public void ResetPVP()
	{
		Alert comAlert = Pool.GetUI<Alert> ("GUI_Alert", true);
		comAlert.SetAlertInfo (OTManager.Get("PVP_reset_pvp_time", RESETNEEDDIAMOND.ToString()), delegate {
			// The balance is checked when the dialog is confirmed, so the reset request is sent
			// only if at least RESETNEEDDIAMOND diamonds are held at that moment.
			if (PlayerManager.me.playerDiamond < RESETNEEDDIAMOND)
			{
				Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
				return;				
			}
			else
			{
				ProtocolManager.instance.SendMessage (22004, null);					
			}
		});
	}
}
