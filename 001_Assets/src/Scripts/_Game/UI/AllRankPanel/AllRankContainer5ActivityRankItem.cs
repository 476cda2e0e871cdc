/*
 * Renders one row of the guild activity list and opens that guild's details when clicked. The
 * AsynPhalanx list assigns records through the data property, whose setter redraws the row through
 * _UpdataData. A click sends protocol 21014 with the current record's guildId. Child widgets are
 * cached in Awake, and the click handler is attached in Start and detached in OnDestroy.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

using Basic;
using Basic.Managers;
using Basic.Net.Protocol;

using NetProtocol;
/// <summary>
/// Container5 Activity rank item of all rank panel.
/// </summary>
public class AllRankContainer5ActivityRankItem : MonoBehaviour, IAsynPhalanxItem<GuildRankItemInfo> {
    #region fields

    private UILabel _txtRank;
    private UILabel _txtName;
    private UILabel _txtActivity;
    private UISprite _imgBest;
    private UISprite _imgBg;
    private UISprite _imgPlayerIco;
    private UISprite _imgPlayerIcon_Frame;
    private UISprite _imgSpritebg;
    private GuildRankItemInfo _data;

    #endregion

    #region methods

    void Awake()
    {
        _InitReference();

    }

    void _OnClick(GameObject go)
    {
        // The request carries data.guildId and a byte value of 3, so a record must have been
        // assigned before a click.
        ProtocolManager.instance.SendMessage(21014,
            new Get_guildInfoUp(data.guildId, (byte) 3));
    }

    void Start()
    {
        // The handler is attached to the UIEventListener returned by Pool.GetComponent, and
        // OnDestroy removes the same delegate.
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClick;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClick;
    }

    private void _InitReference()
    {
        _txtRank = UIUtil.GetChildByName<UILabel>(gameObject, "txtRank");
        _txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtName");
        _txtActivity = UIUtil.GetChildByName<UILabel>(gameObject, "txtActivity");
        _imgBest = UIUtil.GetChildByName<UISprite>(gameObject, "imgSpBest");
        _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgBg");
        _imgPlayerIco = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayerIco", true);
        _imgPlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayerIcon_Frame", true);
        _imgSpritebg = UIUtil.GetChildByName<UISprite>(gameObject, "imgSpritebg");
    }

    void _UpdataData(GuildRankItemInfo tData)
    {
        _data = tData;

        // Ranks 1 to 3 show the medal sprite; any other value shows the numeric label.
        if (data.rank_index > 3 || data.rank_index < 1)
        {//非前3
            _txtRank.gameObject.SetActive(true);
            _imgBest.gameObject.SetActive(false);
        }
        else
        {
            _txtRank.gameObject.SetActive(false);
            _imgBest.gameObject.SetActive(true);
        }
        // Every case sets the same background sprite, so only the medal differs between the top
        // ranks.
        switch (data.rank_index)
        {
            case 1:
                _imgBest.spriteName = "pt_di1";
                _imgBg.spriteName = "bk_cz_diban";
                break;
            case 2:
                _imgBest.spriteName = "pt_di2";
                _imgBg.spriteName = "bk_cz_diban";
                break;
            case 3:
                _imgBest.spriteName = "pt_di3";
                _imgBg.spriteName = "bk_cz_diban";
                break;
            default:
                _imgBg.spriteName = "bk_cz_diban";
                break;
        }
        // A rank of 0 or below reads the localized guild_no text.
        _txtRank.text = data.rank_index <= 0 ? OTManager.Get("guild_no") : data.rank_index + "";
        _txtName.text = data.guild_name;
        _txtActivity.text =
            OTManager.Get("guild_activity_value") + data.others.ToString();
        _imgPlayerIco.spriteName = data.icon;
        GoodsEntity entity = ItemManager.instance.GetGoodsEntity(data.frameId);
        // A frame id with no goods entity leaves the frame sprite name empty.
        _imgPlayerIcon_Frame.spriteName = entity == null ? String.Empty : entity.icon;
    }

    #endregion

    #region properties implementation of  IAsynPhalanxItem

    public GuildRankItemInfo data
    {
        get { return _data; }
        set
        {
            // A null assignment clears the stored record but skips the redraw, so the row keeps
            // showing its previous values.
            if (value != _data)
            {
                _data = value;
            }

            // Any non-null assignment redraws the row, even when the same record is assigned
            // again.
            if (_data != null)
            {
                _UpdataData(_data);
            }

        }
    }


    #endregion
}
