/*
 * Draws one row of the PVP ranking from a Player_list record: name, avatar, frame, level, and
 * either a top-three badge or a formatted rank text. Assigning data stores the record and redraws
 * it. Clicking the row plays a sound, asks the PVP proxy for that player's info and sends
 * SHOW_PVP_PLAYERINFO_PANEL with the same record. OnDestroy detaches the click handler and drops
 * the record.
 */
using UnityEngine;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using StoryManager;
public class AllRankPanelPVPItem : MonoBehaviour, IAsynPhalanxItem<Player_list>
{
    UILabel _txtRank;
    UILabel _txtLevel;
    UILabel _txtName;

    UISprite _imgSpBest;
    UISprite _imgPlayerIco;
    UISprite _imgFrame;
    UISprite _imgBg;

    Player_list _playerRankInfo;

    /// <summary>
    /// Fetched from the Facade on every access rather than cached.
    /// </summary>
    public PVPProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    void Awake()
    {
       _InitReference();
    }

   

	void _InitReference()
	{
        _txtRank = UIUtil.GetChildByName<UILabel>(gameObject, "txtRank");
        _txtLevel = UIUtil.GetChildByName<UILabel>(gameObject, "txtLevel");
        _txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtName");
        _imgSpBest = UIUtil.GetChildByName<UISprite>(gameObject, "imgSpBest");
        _imgPlayerIco = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayerIco",true);
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "PlayerIcon_Frame", true);
        _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgBg");
	}


    /// <summary>
    /// Redraws on every non-null assignment. Null clears the stored record but leaves the old
    /// display.
    /// </summary>
    public Player_list data
    {
        get
        {
            return _playerRankInfo;
        }
        set
        {
            if (_playerRankInfo != value)
            {
                _playerRankInfo = value;
            }
            if (_playerRankInfo != null)
            {
                UpdatePlayerRankInfo(_playerRankInfo);
            }
        }
    }

    /// <summary>
    /// Also stores the record itself, so calling it directly sets which player a click refers to.
    /// </summary>
    public void UpdatePlayerRankInfo(Player_list playerRankInfo)
    {
        _playerRankInfo = playerRankInfo;

        //初始
        _txtName.text = playerRankInfo.nickname;
        _imgPlayerIco.spriteName = playerRankInfo.playerIcon.ToString();
        _imgFrame.spriteName =ItemManager.instance.GetIconFromId(playerRankInfo.playerFrame);
        // Nothing is activated or deactivated here. Top three ranks get a badge and an empty rank
        // text. Every other value, including zero or negative, clears the badge sprite and formats
        // the rank into the localized "PVP_pvp_rank_list" text.
        switch (playerRankInfo.rank)
        {
            case 1:
                _imgSpBest.spriteName = AllRankPanel.FIRSTSP;
                _txtRank.text = string.Empty;
                _imgBg.spriteName = AllRankPanel.FIRST_BG;
                break;
            case 2:
                _imgSpBest.spriteName = AllRankPanel.SECONDSP;
                _txtRank.text = string.Empty;
                _imgBg.spriteName = AllRankPanel.SECOND_BG;
                break;
            case 3:
                _imgSpBest.spriteName = AllRankPanel.THIRDSP;
                _txtRank.text = string.Empty;
                _imgBg.spriteName = AllRankPanel.THIRD_BG;
                break;
            default:

                _imgSpBest.spriteName = string.Empty;
                _txtRank.text = OTManager.Get("PVP_pvp_rank_list", playerRankInfo.rank.ToString());
                _imgBg.spriteName = AllRankPanel.FOURTH_BG;
                break;
        }
        _txtLevel.text = playerRankInfo.player_level.ToString();
    }
    
	void Start()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnPVPPlayerRankInfoItemClick;
	}
	
	/// <summary>
	/// Detaches the handler and drops the record so the destroyed row keeps no reference to it.
	/// </summary>
	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnPVPPlayerRankInfoItemClick;
        _playerRankInfo = null;
	}

    /// <summary>
    /// PVP排行榜上单个玩家头像点击处理
    /// </summary>
    /// <param name="go"></param>
    private void _OnPVPPlayerRankInfoItemClick(GameObject go)
    {
        // The proxy request and the notification both receive the same player from the stored
        // record, which must be set before a click.
        Audio.PlayClickOk();
        proxy.GetPlayerInfo(_playerRankInfo.player_id);

        Facade.Instance.SendNotification("SHOW_PVP_PLAYERINFO_PANEL", _playerRankInfo);
    }
    
}
