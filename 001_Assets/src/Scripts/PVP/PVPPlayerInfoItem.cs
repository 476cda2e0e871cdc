/*
 * One opponent row on the PVP screen. UpdatePVPPlayerInfo stores the server's Player_list_hero
 * entry and fills the labels. The two click handlers read that stored entry to open the player
 * info panel or to request a challenge. Awake adds the handlers and OnDestroy removes them.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

public class PVPPlayerInfoItem : MonoBehaviour
{
	Layout_PVPPlayerInfoItem _mLayout;
	Layout_PVPPlayerInfoItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_PVPPlayerInfoItem>();
			}
			return _mLayout;
		}
	}
	public PVPProxy proxy { get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; } }

	public UISprite playerIcon { get{return _layout.playerIcon;} }
	public UILabel txtplayerName { get{return _layout.txtplayerName;} }
	public UILabel txtplayerFightPower { get{return _layout.txtplayerFightPower;} }
	public UILabel txtplayerLevel { get{return _layout.txtplayerLevel;} }
	public UILabel txtplayerRank { get{return _layout.txtplayerRank;} }

	public UIButton challengeBtn { get{return _layout.challengeBtn;} }

	UISprite _imgFrame;

	private long _player_Id;

	private Player_list_hero _playerListInfo;

	private void Awake()
	{
		_imgFrame = UIUtil.GetChildByName<UISprite>(gameObject,"PlayerIcon_Frame",true);
		Pool.GetComponent<UIEventListener>(playerIcon.gameObject).onClick += _OnBtnPlayerImageClick;
		Pool.GetComponent<UIEventListener>(challengeBtn.gameObject).onClick += _OnBtnChallengeClick;
	}

	private void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(playerIcon.gameObject).onClick -= _OnBtnPlayerImageClick;
		Pool.GetComponent<UIEventListener>(challengeBtn.gameObject).onClick -= _OnBtnChallengeClick;
		_playerListInfo = null;
	}

	/// <summary>
	/// UpdatePVPPlayerInfo must run before the icon is clicked, because this handler reads
	/// _playerListInfo.
	/// </summary>
	private void _OnBtnPlayerImageClick(GameObject go)
	{
		Audio.PlayClickOk();
		proxy.GetPlayerInfo(_playerListInfo.player_id);
		// Requests full details by id, then sends a Player_list copied field by field from the
		// stored entry. playerFrame is not part of the copy.
		Facade.Instance.SendNotification(PVPNote.SHOW_PVP_PLAYERINFO_PANEL,new Player_list(){nickname = _playerListInfo.nickname,player_id = _playerListInfo.player_id,player_level = _playerListInfo.player_level,playerIcon = _playerListInfo.playerIcon,power = _playerListInfo.power,rank = _playerListInfo.rank,win_count = _playerListInfo.win_count});
	}

	private void _OnBtnChallengeClick(GameObject go)
	{
		Audio.PlayClickOk();
		// A challenge is refused with a hint when no PVP defending team is saved.
		if(HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)TeamKind.PVP).Count == 0)
		{
			Hint.Show(OTManager.Get("PVP_no_pvp_defend_team"));
			return;
		}
		// The target id is passed through the proxy, so it must be set before CHECK_CHALLENGE_TIME
		// is sent.
		proxy.currentChallengePlayerId = _player_Id;
		Facade.Instance.SendNotification(PVPNote.CHECK_CHALLENGE_TIME);

	}

	public void UpdatePVPPlayerInfo(Player_list_hero playerinfo)
	{
		_playerListInfo = playerinfo;
		playerIcon.spriteName = playerinfo.playerIcon.ToString();
		_imgFrame.spriteName = ItemManager.instance.GetIconFromId(playerinfo.playerFrame);
		txtplayerName.text = playerinfo.nickname;
		txtplayerFightPower.text = playerinfo.power.ToString();
		txtplayerLevel.text = playerinfo.player_level.ToString();
		txtplayerRank.text = playerinfo.rank.ToString();
		_player_Id = playerinfo.player_id;
	}
}
