/*
 * Fills the monthly score tab with a guild ranking list and a row for the player's own guild.
 * Awake caches child widgets, registers the handler for reply 21002 and only then sends that
 * request, so the handler is in place before any reply. OnDestroy unregisters it. The handler
 * sorts the list, builds it, and then updates the own-guild row. That update may also open a
 * top-three tips panel or show a hint.
 */
using UnityEngine;
using Basic.Net.Protocol;
using NetProtocol;
using Basic.Managers;
using PureMVC.Patterns;
using System;

public class AllRankContainer2MonthScore : MonoBehaviour {

	UILabel _txtMyRank;
	UILabel _txtMyName;
	UISprite _imgMySpBest;
	UISprite _imgMyPlayerIcon;
	UISprite _imgBg;
	UISprite _PlayerIcon_Frame;
	AsynPhalanx _phx2MonthScore;
	GameObject _goMyInfo;
	GameObject _goMyInfoEmpty;

	void Awake () {
		_InitReference ();
		_InitListener();
	}

	private void _InitListener()
	{
		ProtocolManager.AddListener<PtAction<Guild_rankDown>>(21002, _OnGuildRank);
		ProtocolManager.instance.SendMessage(21002, null);
	}

	void OnDestroy()
	{
		ProtocolManager.RemoveListener<PtAction<Guild_rankDown>>(21002, _OnGuildRank);
	}

	private void _InitReference()
	{
		UILabel[] labels = GetComponentsInChildren<UILabel>(true);
		_txtMyRank = UIUtil.GetComponentByName<UILabel>(labels, "txtMyRank");
		_txtMyName = UIUtil.GetComponentByName<UILabel>(labels, "txtMyName");
		
		UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
		_imgMySpBest = UIUtil.GetComponentByName<UISprite>(sprites, "imgMySpBest");
		_imgMyPlayerIcon = UIUtil.GetComponentByName<UISprite>(sprites, "imgMyPlayerIcon");
		_imgBg = UIUtil.GetComponentByName<UISprite>(sprites, "imgBg");
		
		AsynPhalanx[] phxs = GetComponentsInChildren<AsynPhalanx>(true);
		_phx2MonthScore = UIUtil.GetComponentByName<AsynPhalanx>(phxs, "phx2MonthScore");
        // myInfo is found through its Layout_PVPPlayerRankInfoItem component. The frame sprite is
        // then searched only inside that row.
        _goMyInfo = UIUtil.GetChildByName<Layout_PVPPlayerRankInfoItem>(gameObject, "myInfo").gameObject;
		_PlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(_goMyInfo, "MyPlayerIcon_Frame", true);
		_goMyInfoEmpty = UIUtil.GetChildByName<Component>(gameObject, "myInfoEmpty").gameObject;
	}

	/// <summary>
	/// Sends no request itself; it only broadcasts GUILD_RANK through the facade.
	/// </summary>
	public void UpdateContent()
	{
		Facade.Instance.SendNotification("GUILD_RANK");
	}

	private void ShowRank(Guild_rankDown down)
	{
		// Sorts down.others in place by ascending rank_index before the list is built, so entry 0
		// holds the best rank.
		System.Array.Sort(down.others, delegate(GuildRankItemInfo a, GuildRankItemInfo b) {
			return a.rank_index.CompareTo(b.rank_index);
		});
		_phx2MonthScore.Build<AllRankPanel2MonthScoreItem, GuildRankItemInfo>(down.others.Length, 1, down.others);
		_UpdateMyRank(down);
	}

	private void _UpdateMyRank(Guild_rankDown down)
	{
		// With guildId 0, the empty placeholder replaces the row and nothing else in the row is
		// updated.
		if (down.myInfo.guildId == 0)
		{
			this._goMyInfo.SetActive(false);
			this._goMyInfoEmpty.gameObject.SetActive(true);
			return ;
		}
		_goMyInfo.SetActive(true);
		this._goMyInfoEmpty.gameObject.SetActive(false);
		// Ranks 1 to 3 use the sprite instead of the label, but the label text is still written
		// below even when hidden. Example: rank_index 0 keeps the label visible with the localized
		// guild_no text; rank_index 2 shows only the sprite.
		if (down.myInfo.rank_index > 3 || down.myInfo.rank_index < 1)
		{
			this._txtMyRank.gameObject.SetActive(true);
			this._imgMySpBest.gameObject.SetActive(false);
		}
		else
		{
			this._txtMyRank.gameObject.SetActive(false);
			this._imgMySpBest.gameObject.SetActive(true);
		}
		switch(down.myInfo.rank_index)
		{
		case 1:
			_imgMySpBest.spriteName = "pt_di1";
			break;
		case 2:
			_imgMySpBest.spriteName = "pt_di2";
			break;
		case 3:
			_imgMySpBest.spriteName = "pt_di3";
			break;
		}

		_txtMyRank.text = down.myInfo.rank_index <= 0 ? OTManager.Get("guild_no") : down.myInfo.rank_index.ToString();
		_txtMyName.text = down.myInfo.guild_name;
        _imgMyPlayerIcon.spriteName = down.myInfo.icon;
        GoodsEntity goods = ItemManager.instance.GetGoodsEntity(down.myInfo.frameId);
        // A frameId with no goods entry leaves the frame sprite blank.
        _PlayerIcon_Frame.spriteName = goods == null ? string.Empty : goods.icon;

		// Only an unread result (isRead 0) gives feedback: ranks 1 to 3 open the tips panel, ranks
		// above 3 show a hint with the rank, and ranks 0 or below show nothing.
		if (down.isRead == 0 && down.myInfo.guildId != 0)
		{
			if (down.myInfo.rank_index > 0 && down.myInfo.rank_index <= 3)
			{
				this._ShowMyGuildRankTipsPanel(down);
			}
			else if (down.myInfo.rank_index > 3)
			{
				Hint.Show(OTManager.Get("pvp_rank_up", down.myInfo.rank_index.ToString()));
			}
		}
	}

	private void _ShowMyGuildRankTipsPanel(Guild_rankDown down) 
	{
		GuildContributeRankTop3TipsPanel panel = Pool.GetUI<GuildContributeRankTop3TipsPanel>("GUI_GuildContributeRankTop3TipsPanel");
		panel.UpdateContent(down);
	}

	private void _OnGuildRank(int errCodde, Guild_rankDown down)
	{
		// Replies that arrive while this object is inactive are dropped, not kept for later.
		if (errCodde == 0 && this.gameObject.activeSelf)
		{
			ShowRank(down);
		}
	}
}
