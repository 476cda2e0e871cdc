/*
 * Fills the PVP ranking tab with the list of ranked players and a row for the local player. On
 * Awake it caches child widgets by name, sends request 21004 and listens for its reply. A
 * successful reply redraws the player's own row, and OnDestroy removes that listener. Both
 * UpdateContent and the reply handler read from the PVPProxy registered with the facade, not from
 * the reply argument. So the own row changes only when the proxy holds a pvp_player_down.
 */
using UnityEngine;
using PureMVC.Patterns;
using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

public class AllRankContainer1PVP : MonoBehaviour {

	UILabel _txtMyRank;
	UILabel _txtMyLevel;
	UILabel _txtMyName;
	UILabel _txtPvpInfo;
	UILabel _txtYesterday;
	UISprite _imgMySpBest;
	UISprite _imgMyPlayerIcon;
	UISprite _imgFrame;
	UISprite _imgUp;
	UISprite _imgDown;
	UISprite _imgBg;
	AsynPhalanx _phx1PvP;
	
	/// <summary>
	/// Looked up from the facade on every access, so each read sees whatever proxy is registered
	/// under PVPProxy.NAME at that moment.
	/// </summary>
	public PVPProxy proxy{
		get{
			return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
		}
	}
	
	void Awake () 
	{
		_InitReference ();
		_InitSendMessage ();
	}
	
	void OnDestroy()
	{
		ProtocolManager.instance.RemoveProtocolListent<PtAction<Pvp_player_infoDown>>(21004, _OnPvpInfoDown);
	}
	
	private void _InitSendMessage()
	{
		ProtocolManager.instance.SendMessage(21004, null);
		
		ProtocolManager.instance.AddProtocolListent<PtAction<Pvp_player_infoDown>>(21004, _OnPvpInfoDown);
	}
	
	/// <summary>
	/// The reply object is not used; the row is redrawn from the proxy. A non-zero error code
	/// leaves the row unchanged.
	/// </summary>
	private void _OnPvpInfoDown(int errCode, Pvp_player_infoDown down)
	{
		if(errCode == 0)
		{
			_UpdateMyselfInfo();
		}
	}
	
	private void _InitReference()
	{
		UILabel[] labels = GetComponentsInChildren<UILabel>(true);
		_txtMyRank = UIUtil.GetComponentByName<UILabel>(labels, "txtMyRank");
		_txtMyLevel = UIUtil.GetComponentByName<UILabel>(labels, "txtMyLevel");	
		_txtMyName = UIUtil.GetComponentByName<UILabel>(labels, "txtMyName");
		_txtPvpInfo = UIUtil.GetComponentByName<UILabel>(labels, "txtPvpInfo");
		_txtYesterday = UIUtil.GetComponentByName<UILabel>(labels, "txtYesterday");

		UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
		_imgMySpBest = UIUtil.GetComponentByName<UISprite>(sprites, "imgMySpBest");
		_imgMyPlayerIcon = UIUtil.GetComponentByName<UISprite>(sprites, "imgMyPlayerIcon");
		_imgUp = UIUtil.GetComponentByName<UISprite>(sprites, "imgUp");
		_imgDown = UIUtil.GetComponentByName<UISprite>(sprites, "imgDown");
		_imgBg = UIUtil.GetComponentByName<UISprite>(sprites, "imgBg");

		AsynPhalanx[] phxs = GetComponentsInChildren<AsynPhalanx>(true);
		_phx1PvP = UIUtil.GetComponentByName<AsynPhalanx>(phxs, "phx1PvP");

		_imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "MyPlayerIcon_Frame", true);

	}

	public void UpdateContent()
	{
		//Null Pointer OutSiders
		if (proxy.player_RankDown != null) {
			// Builds one entry per ranked player, in the order the proxy left the array, which it
			// sorted by rank when it stored it.
			int count = proxy.player_RankDown.rank_player_list.Length;
			_phx1PvP.Build<AllRankPanelPVPItem, Player_list>(count, 1, proxy.player_RankDown.rank_player_list);
		}

		_UpdateMyselfInfo ();
	}

	private void _UpdateMyselfInfo()
	{
		//Null Pointer Outsides
		if(proxy.pvp_player_down != null){

			//竞技场上下箭头表示、防止接受协议不完整时候报错
			int rank = proxy.pvp_player_down.pvp_rank - proxy.pvp_player_down.last_rank;

			// A rank of 0 forces the difference to 0, so an unranked player gets the up arrow and
			// a count of 0. Example: pvp_rank 5 and last_rank 8 give -3, so the up arrow shows
			// with text 3; pvp_rank 8 and last_rank 5 give 3, so the down arrow shows with text 3.
			if(proxy.pvp_player_down.pvp_rank == 0)
			{
				rank = 0;
			}

			if(rank > 0){
				this._imgUp.gameObject.SetActive(false);
				this._imgDown.gameObject.SetActive(true);
			}else{
				this._imgUp.gameObject.SetActive(true);
				this._imgDown.gameObject.SetActive(false);
			}

			_txtYesterday.text = Math.Abs (rank).ToString ();

			_txtMyRank.text = proxy.pvp_player_down.pvp_rank <= 0 ? OTManager.Get("guild_no") : proxy.pvp_player_down.pvp_rank.ToString();
			_txtMyLevel.text = PlayerManager.instance.player.playerLevel.ToString();
			_txtMyName.text = PlayerManager.instance.player.playerName;
			// This is formatted from the rank label before the switch below rewrites it. So for a
			// rank of 0 or less it carries the localized guild_no text.
			_txtPvpInfo.text = OTManager.Get("PVP_pvp_rank_info", _txtMyRank.text);
			_imgMyPlayerIcon.spriteName = PlayerManager.instance.player.playerIcon + string.Empty;
			_imgFrame.spriteName = ItemManager.instance.GetIconFromId(PlayerManager.instance.player.playerIconFrame);

			// Ranks 1 to 3 show a rank-specific sprite and blank the number label. Any other rank
			// clears the sprite and writes the plain number, which replaces the guild_no text set
			// above.
			switch (proxy.pvp_player_down.pvp_rank) {
				case 1:
				_imgMySpBest.spriteName = "pt_di1";
				_txtMyRank.text = string.Empty;
				break;
				case 2:
				_imgMySpBest.spriteName = "pt_di2";
				_txtMyRank.text = string.Empty;
				break;
				case 3:
				_imgMySpBest.spriteName = "pt_di3";
				_txtMyRank.text = string.Empty;
				break;	
				default:
				_imgMySpBest.spriteName = string.Empty;
				_txtMyRank.text = proxy.pvp_player_down.pvp_rank.ToString();
				break;
			}
		}
	}

	
}
