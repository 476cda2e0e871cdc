/*
 * One entry in the PVP ranking list, filled through its data setter. Ranks 1 to 3 get a medal
 * sprite and a background colour from the layout; every other rank gets localised text and a white
 * background. Clicking the entry requests that player's details and opens the info panel with the
 * stored Player_list.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

public class PVPPlayerRankInfoItem : MonoBehaviour,IAsynPhalanxItem<Player_list>
{
	/// <summary>
	/// Medal sprite names for ranks 1 to 3.
	/// </summary>
	const string FIRSTSP = "pvp_rank_1st";
	const string SECONDSP = "pvp_rank_2nd";
	const string THIRDSP = "pvp_rank_3rd";
	const string LV = "LV.";


	Layout_PVPPlayerRankInfoItem _mLayout;
	Layout_PVPPlayerRankInfoItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_PVPPlayerRankInfoItem>();
			}
			return _mLayout;
		}
	}
	public PVPProxy proxy { get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; } }
	
	public Color FIRSTCOLOR{get{return _layout.FIRSTCOLOR;}}
	public Color SECONDCOLOR{get{return _layout.SECONDCOLOR;}}
	public Color THIRDCOLOR{get{return _layout.THIRDCOLOR;}}

	public UILabel txtRank{get{return _layout.txtRank;}}
	public UILabel txtNickName{get{return _layout.txtNickName;}}
	public UILabel txtLevel{get{return _layout.txtLevel;}}
	public UISprite imgPlayerIcon{get{return _layout.imgPlayerIcon;}}
	public UISprite spRank{get{return _layout.spRank;}}
	public UISprite spBg{get{return _layout.spBg;}}


	Player_list _playerRankInfo;

	/// <summary>
	/// Setting data stores the value and redraws only when it is non-null. Assigning null clears
	/// the stored entry but leaves the labels as they were.
	/// </summary>
	public Player_list data 
	{
		set
		{
			if(_playerRankInfo != value)
			{
				_playerRankInfo = value;
			}
			if(_playerRankInfo != null)
			{
				UpdatePlayerRankInfo(_playerRankInfo);
			}
		}
		get
		{
			return _playerRankInfo;
		}
	}

	private void Start()
	{
		// The whole item is the click target. OnDestroy removes this listener.
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnPVPPlayerRankInfoItemClick;
	}

	private void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnPVPPlayerRankInfoItemClick;
		_playerRankInfo = null;
	}

	private void _OnPVPPlayerRankInfoItemClick(GameObject go)
	{
		Audio.PlayClickOk();
		proxy.GetPlayerInfo(_playerRankInfo.player_id);
		// Passes the stored entry itself, so the info panel receives the same object this item
		// displays.
		Facade.Instance.SendNotification(PVPNote.SHOW_PVP_PLAYERINFO_PANEL,_playerRankInfo);
	}

	public void UpdatePlayerRankInfo(Player_list playerRankInfo)
	{
		_playerRankInfo = playerRankInfo;

		txtNickName.text = playerRankInfo.nickname;
		imgPlayerIcon.spriteName = playerRankInfo.playerIcon.ToString();
		// Rank 5, for example, gets no medal sprite, the PVP_pvp_rank_list text built with "5",
		// and a white background. Ranks 1 to 3 clear the text instead.
		switch(playerRankInfo.rank)
		{
		case 1:
			spRank.spriteName = FIRSTSP;
			txtRank.text = string.Empty;
			spBg.color = FIRSTCOLOR;
			break;
		case 2:
			spRank.spriteName = SECONDSP;
			txtRank.text = string.Empty;
			spBg.color = SECONDCOLOR;
			break;
		case 3:
			spRank.spriteName = THIRDSP;
			txtRank.text = string.Empty;
			spBg.color = THIRDCOLOR;
			break;
		default:
			spRank.spriteName = string.Empty;
			txtRank.text = OTManager.Get("PVP_pvp_rank_list",playerRankInfo.rank.ToString());
			spBg.color = Color.white;
			break;
		}

		txtLevel.text = playerRankInfo.player_level.ToString();
	}
}
