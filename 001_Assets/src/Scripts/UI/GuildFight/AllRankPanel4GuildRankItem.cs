/*
 * Draws one row of the guild ranking by robbed resources: rank or badge, guild name, robbed
 * amount, icon, frame, and a progress bar against GuildManager.guildRankMaxRobbedRes. Awake finds
 * the widgets, and assigning data redraws through UpdataData. Start hooks a click on the row that
 * sends message 21014 with the guild id and 2. The month score row sends the same message id with
 * 1.
 */
using UnityEngine;
using NetProtocol;
using Basic.Managers;

public class AllRankPanel4GuildRankItem : MonoBehaviour, IAsynPhalanxItem<GuildRobbedResourcesRankItemInfo> 
{
    UILabel _txtHurt;
    UILabel _txtRank;
    UILabel _txtName;
    UISprite _imgSpBest;
    UISprite _imgBg;
    UISprite _imgPlayerIco;
    UISprite _PlayerIcon_Frame;

    UISlider _slider;
    ProgressAnimationPlayer _progressAnimationPlayer;

    GuildRobbedResourcesRankItemInfo _data;

    void Awake()
    {
        _InitReference();
    }

    
    /// <summary>
    /// Uses the guild id of the current data, so the row must have data before it is clicked.
    /// </summary>
    void _OnClick(GameObject go)
    {
        ProtocolManager.instance.SendMessage(21014,
                                             new Get_guildInfoUp(data.guildId, 2));
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClick;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClick;

    }


    void _InitReference()
    {
        // Labels are matched by name among all children, inactive ones included.
        UILabel[] labels = this.GetComponentsInChildren<UILabel>(true);

        _txtHurt = UIUtil.GetComponentByName<UILabel>(labels, "txtHurt");
        _txtRank = UIUtil.GetComponentByName<UILabel>(labels, "txtRank");
        _txtName = UIUtil.GetComponentByName<UILabel>(labels, "txtName");

        _imgSpBest = UIUtil.GetChildByName<UISprite>(gameObject, "imgSpBest");
        _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgBg");
        _imgPlayerIco = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayerIco", true);
        _PlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(gameObject, "PlayerIcon_Frame", true);

        ProgressAnimationPlayer[] sliders = this.GetComponentsInChildren<ProgressAnimationPlayer>(true);
        _progressAnimationPlayer = UIUtil.GetComponentByName<ProgressAnimationPlayer>(sliders, "slider");
    }


    /// <summary>
    /// Every non-null assignment triggers a full redraw. Assigning null clears _data but keeps the
    /// old display.
    /// </summary>
    public GuildRobbedResourcesRankItemInfo data
    {
        get
        {
            return _data;
        }
        set
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                UpdataData(_data);
            }
        }
    }


    /// <summary>
    /// Ranks 1 to 3 show a badge instead of the number label; other ranks show the label.
    /// </summary>
    public void UpdataData(GuildRobbedResourcesRankItemInfo data, bool ifHighLightBackground = true)
    {
        if (data.rankIndex > 3 || data.rankIndex < 1)
        {
            _txtRank.gameObject.SetActive(true);
            _imgSpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtRank.gameObject.SetActive(false);
            _imgSpBest.gameObject.SetActive(true);
        }
        switch (data.rankIndex)
        {
            case 1:
                _imgSpBest.spriteName = AllRankPanel.FIRSTSP;
                _imgBg.spriteName = AllRankPanel.FIRST_BG;
                break;
            case 2:
                _imgSpBest.spriteName = AllRankPanel.SECONDSP;
                _imgBg.spriteName = AllRankPanel.SECOND_BG;
                break;
            case 3:
                _imgSpBest.spriteName = AllRankPanel.THIRDSP;
                _imgBg.spriteName = AllRankPanel.THIRD_BG;
                break;
            default:
                _imgBg.spriteName = AllRankPanel.FOURTH_BG;
                break;
        }
        // Rank 0 or below shows the localized "guild_no" text. Example: rank 7 shows "7" and rank
        // -1 shows the guild_no text.
        _txtRank.text = data.rankIndex <= 0 ? OTManager.Get("guild_no") : data.rankIndex.ToString();
        _txtName.text = data.guildName;
        _txtHurt.text = data.robbedRes.ToString();
        _imgPlayerIco.spriteName = data.icon;
        // Empty sprite name when the frame id has no goods entity; otherwise that entity's icon.
        _PlayerIcon_Frame.spriteName = ItemManager.instance.GetGoodsEntity(data.frameId) == null ? string.Empty : ItemManager.instance.GetGoodsEntity(data.frameId).icon;

        // Guards the division below by replacing a zero maximum with 100 in the shared
        // GuildManager. The change stays in effect for later rows.
        if (GuildManager.instance.guildRankMaxRobbedRes == 0)
        {
            GuildManager.instance.guildRankMaxRobbedRes = 100;
        }

        // Example: 300 robbed against a maximum of 1200 fills the bar to 0.25; with a zero maximum
        // replaced by 100, 300 gives 3.0.
        _progressAnimationPlayer.SetValue((float)data.robbedRes / (float)GuildManager.instance.guildRankMaxRobbedRes,0);


    }
}
