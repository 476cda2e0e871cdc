/*
 * Shows the guild ranking of robbed resources. Awake caches widgets, subscribes to protocol 21012
 * and sends the request. A successful reply that arrives while the object is active goes to
 * ShowRank, which sorts the entries by rankIndex and takes the top entry's robbedRes as the shared
 * guildRankMaxRobbedRes in GuildManager. It then fills the own-guild row and builds the
 * AsynPhalanx list. UpdateContent does not re-request 21012; it only sends the PureMVC GUILD_RANK
 * notification.
 */
using System;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using JetBrains.Annotations;
using NetProtocol;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
/// <summary>
/// Container4 All rank panel
/// </summary>
public class AllRankContainer4GuildRank : MonoBehaviour
{
    #region fields

    private UILabel _txtMyHurt;
    private UILabel _txtMyRank;
    private UILabel _txtMyName;
    private UISprite _imgMySpBest;
    private UISprite _imgMyPlayerIcon;
    private UISprite _imgBg;
    private AsynPhalanx _phx4GuildRank;
    private GameObject _goMyInfo;
    private UISprite _PlayerIcon_Frame;
    private ProgressAnimationPlayer _mySlider;
    private Guild_player_rankDown _firstRecord;
    private Component _comMyInfoEmpty;

    #endregion

    #region Method

    private void Awake()
    {
        _InitReference();
        _InitListener();
    }
    
    private void _InitReference()
    {
        var uiLabels = GetComponentsInChildren<UILabel>(true);

        _txtMyHurt = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtMyHurt");
        _txtMyRank = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtMyRank");
        _txtMyName = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtMyName");

        var uiSprites = GetComponentsInChildren<UISprite>(true);

        _imgMySpBest = UIUtil.GetComponentByName<UISprite>(uiSprites, "imgMySpBest");
        _imgMyPlayerIcon = UIUtil.GetComponentByName<UISprite>(uiSprites, "imgMyPlayerIcon");
        _imgBg = UIUtil.GetComponentByName<UISprite>(uiSprites, "imgMyBg");

        var phalanx = GetComponentsInChildren<AsynPhalanx>(true);
        _phx4GuildRank = UIUtil.GetComponentByName<AsynPhalanx>(phalanx, "phx4GuildRank");

        var progress = GetComponentsInChildren<ProgressAnimationPlayer>(true);

        _mySlider = UIUtil.GetComponentByName<ProgressAnimationPlayer>(progress, "mySlider");
        // The myInfo row is located through its Layout_PVPPlayerRankInfoItem component. It is kept
        // as a GameObject so it can be toggled against the myInfoEmpty placeholder.
        _goMyInfo = UIUtil.GetChildByName<Layout_PVPPlayerRankInfoItem>(gameObject, "myInfo").gameObject;
        _PlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(_goMyInfo, "MyPlayerIcon_Frame", true);
        _comMyInfoEmpty = UIUtil.GetChildByName<Component>(gameObject, "myInfoEmpty");
    }

    private void _InitListener()
    {
        ProtocolManager.AddListener<PtAction<GuildRobbedResourcesRankDown>>(
            21012,
            _OnGuildRank);

        ProtocolManager.instance.SendMessage(
            21012,
            null);
    }

    private void OnDestroy()
    {
        ProtocolManager.RemoveListener<PtAction<GuildRobbedResourcesRankDown>>(
            21012,
            _OnGuildRank);
    }
    
    internal void UpdateContent()
    {
        Facade.Instance.SendNotification("GUILD_RANK");
    }

    private void ShowRank(GuildRobbedResourcesRankDown down)
    {
        // The ascending sort puts the best rank at index 0, which the next line treats as the
        // leader.
        Array.Sort(down.others, (a, b) => { return a.rankIndex.CompareTo(b.rankIndex); });

        var first = down.others != null && down.others.Length > 0 ? down.others[0] : null;

        // A missing leader, or a leader with 0 robbedRes, falls back to 100 so the slider never
        // divides by zero. For example, a leader at 800 and an own value of 200 give a fill of
        // 0.25.
        GuildManager.instance.guildRankMaxRobbedRes = first == null || first.robbedRes == 0 ? 100 : first.robbedRes;

        // Must follow the maximum above, because the slider reads it.
        _UpdateMyRank(down);

        _phx4GuildRank.Build<AllRankPanel4GuildRankItem, GuildRobbedResourcesRankItemInfo>(
            down.others.Length,
            1,
            down.others);
    }

    private void _UpdateMyRank(GuildRobbedResourcesRankDown down)
    {
        // A guildId of 0 means the player has no guild row. The placeholder is shown instead, and
        // the labels keep their previous values.
        if (down.myInfo.guildId == 0)
        {
            _goMyInfo.SetActive(false);
            _comMyInfoEmpty.gameObject.SetActive(true);
            return;
        }

        _goMyInfo.SetActive(true);
        _comMyInfoEmpty.gameObject.SetActive(false);
        
        if (GuildManager.instance.playerRankMaxRobbedRes == 0)
        {
            // 未报名排行榜
            GuildManager.instance.playerRankMaxRobbedRes = 100;
        }
        // Ranks 1 to 3 use the medal sprite set below. Anything outside 1 to 3 shows the numeric
        // label.
        if (down.myInfo.rankIndex > 3 || down.myInfo.rankIndex < 1)
        {
            _txtMyRank.gameObject.SetActive(true);
            _imgMySpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtMyRank.gameObject.SetActive(false);
            _imgMySpBest.gameObject.SetActive(true);
        }
        switch (down.myInfo.rankIndex)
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
            default:
                break;
        }
        // Ranks of 0 or below show the localized guild_no text.
        _txtMyRank.text = down.myInfo.rankIndex <= 0 ? OTManager.Get("guild_no") : down.myInfo.rankIndex + "";
        _txtMyName.text = down.myInfo.guildName;
        _imgMyPlayerIcon.spriteName = down.myInfo.icon;
        _txtMyHurt.text = down.myInfo.robbedRes + "";
        // When the frame id matches no goods entity, the frame sprite name is set to empty.
        var goodsEntity = ItemManager.instance.GetGoodsEntity(down.myInfo.frameId);
        _PlayerIcon_Frame.spriteName = goodsEntity == null ? string.Empty : goodsEntity.icon;
        _mySlider.SetValue((float)down.myInfo.robbedRes / (float)GuildManager.instance.guildRankMaxRobbedRes);
    }

    private void _OnGuildRank(int errCode, GuildRobbedResourcesRankDown down)
    {
        // Replies received while this container is inactive are dropped, not queued. The panel
        // keeps its old content until a reply arrives while it is active.
        if (errCode == 0 && gameObject.activeSelf)
        {
            ShowRank(down);
        }
    }

    #endregion
}
