/*
 * Shows the guild activity ranking. Awake only subscribes to protocol 21013; the request is sent
 * by UpdateContent, so nothing is shown until that is called. A successful reply is sorted by
 * rank_index and built into the AsynPhalanx list. It is then used to fill the own-guild row, and
 * the reply is kept in _data.
 */
using System;
using UnityEngine;

using Basic;
using Basic.Managers;
using Basic.Net.Protocol;

using NetProtocol;

/// <summary>
/// Container5 activity rank of all rank panel.
/// </summary>
public class AllRankContainer5ActivityRank : MonoBehaviour
{
    #region fields

    private UILabel _txtCRank;
    private UILabel _txtCName;
    private UISprite _imgCSpBest;
    private UISprite _imgCBg;
    private UISprite _imgCPlayerIco;
    private UISprite _imgCPlayerIcon_Frame;
    private UISprite _imgCSpritebg;
    private UILabel _txtCActivity;
    private AsynPhalanx _phx5ActivityRank;
    private UISlider _mySlider;
    private Guild_rankDown _data;
    private GameObject _goMyInfo;
    private UISprite _PlayerIcon_Frame;
    private Component _comMyInfoEmpty;

    #endregion

    #region methods

    void Awake()
    {
        _InitReference();
        _InitListener();
    }

    private void _InitReference()
    {
        _txtCRank = UIUtil.GetChildByName<UILabel>(gameObject, "txtCRank", true);
        _txtCName = UIUtil.GetChildByName<UILabel>(gameObject, "txtCName", true);
        _txtCActivity = UIUtil.GetChildByName<UILabel>(gameObject, "txtCActivity", true);

        _imgCSpBest = UIUtil.GetChildByName<UISprite>(gameObject, "imgCSpBest", true);
        _imgCBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgCBg", true);
        _imgCPlayerIco = UIUtil.GetChildByName<UISprite>(gameObject, "imgCPlayerIco", true);
        _imgCPlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(gameObject, "imgCPlayerIcon_Frame", true);
        _imgCSpritebg = UIUtil.GetChildByName<UISprite>(gameObject, "imgCSpritebg", true);

        // The list component is looked up by the child name Container.
        _phx5ActivityRank = UIUtil.GetChildByName<AsynPhalanx>(gameObject, "Container", true);
        _goMyInfo = UIUtil.GetChildByName<Transform>(gameObject, "myInfo", true).gameObject;
        // This is the frame sprite that _UpdateContent updates, looked up inside the myInfo row.
        _PlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(_goMyInfo, "imgCPlayerIcon_Frame", true);
        _comMyInfoEmpty = UIUtil.GetChildByName<Component>(gameObject, "myInfoEmpty");
    }

    private void _InitListener()
    {
        Log.Debug("_________OnGuildActivityRank add");
        ProtocolManager.AddListener<PtAction<Guild_rankDown>>(
            21013,
            _OnGuildActivityRank);
    }

    private void _ShowRank(Guild_rankDown down)
    {
        // Sorting before Build gives the list ascending rank order. An empty array skips Build and
        // keeps the previous rows.
        Array.Sort(down.others, (a, b) => { return a.rank_index.CompareTo(b.rank_index); });

        if (down.others.Length > 0)
        {
            _phx5ActivityRank.Build<AllRankContainer5ActivityRankItem, GuildRankItemInfo>(down.others.Length, 1, down.others);
        }
        // The own row is filled after the list, and it is also filled when the list is empty.
        _UpdateContent(down);
    }

    private void _OnGuildActivityRank(int errCode, Guild_rankDown down = null)
    {
        // Every reply is logged with its error code, but only code 0 updates the view.
        Log.Debug("_OnGuildActivityRank ___errcode = " + errCode);

        if (errCode == 0)
        {
            _ShowRank(down);
        }
    }

    private void OnDestroy()
    {
        ProtocolManager.RemoveListener<PtAction<Guild_rankDown>>(
            21013,
            _OnGuildActivityRank);
    }

    private void _UpdateContent(Guild_rankDown down)
    {
        _data = down;
        // A guildId of 0 means no guild. The myInfo row is hidden, the myInfoEmpty placeholder is
        // shown, and the labels keep their last values.
        if (down.myInfo.guildId == 0)
        {
            _goMyInfo.SetActive(false);
            _comMyInfoEmpty.gameObject.SetActive(true);
            return;
        }

        _goMyInfo.SetActive(true);
        _comMyInfoEmpty.gameObject.SetActive(false);

        // Ranks 1 to 3 show the medal sprite chosen below. Other values, including 0 or below,
        // show the label, which then reads the localized guild_no text.
        if (_data.myInfo.rank_index > 3 || _data.myInfo.rank_index < 1)
        {
            _txtCRank.gameObject.SetActive(true);
            _imgCSpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtCRank.gameObject.SetActive(false);
            _imgCSpBest.gameObject.SetActive(true);
        }
        switch (down.myInfo.rank_index)
        {
            case 1:
                _imgCSpBest.spriteName = "pt_di1";
                break;
            case 2:
                _imgCSpBest.spriteName = "pt_di2";
                break;
            case 3:
                _imgCSpBest.spriteName = "pt_di3";
                break;
            default:
                break;
        }
        _txtCRank.text = _data.myInfo.rank_index <= 0 ? OTManager.Get("guild_no") : _data.myInfo.rank_index + "";
        _txtCName.text = _data.myInfo.guild_name;
        // The activity text is the localized prefix followed directly by myInfo.others.
        _txtCActivity.text = OTManager.Get("guild_activity_value") + _data.myInfo.others + "";
        _imgCPlayerIco.spriteName = _data.myInfo.icon;
        var goodsEntity = ItemManager.instance.GetGoodsEntity(down.myInfo.frameId);
        // An unknown frame id yields an empty sprite name.
        _PlayerIcon_Frame.spriteName = goodsEntity == null ? string.Empty : goodsEntity.icon;
    }

    internal void UpdateContent()
    {
        // Sends the 21013 request with no payload. The reply reaches _OnGuildActivityRank through
        // the listener added in Awake.
        ProtocolManager.instance.SendMessage(21013, null);
    }

    #endregion
}
