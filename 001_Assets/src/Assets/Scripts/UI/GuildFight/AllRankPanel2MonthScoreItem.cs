/*
 * Draws one row of the guild month score ranking. Awake finds the child widgets, and Start hooks a
 * click on the whole row. A click sends message 21014 with the row's guild id and 1, while the
 * guild rank row sends the same message with 2. Assigning data redraws the row through UpdataData.
 */
using UnityEngine;
using NetProtocol;
using Basic.Managers;

public class AllRankPanel2MonthScoreItem : MonoBehaviour, IAsynPhalanxItem<GuildRankItemInfo> 
{
    UILabel _txtRank;
    UILabel _txtName;
    UISprite _imgSpBest;
    UISprite _imgBg;
    UISprite _imgPlayerIco;
    UISprite _PlayerIcon_Frame;

    GuildRankItemInfo _data;



    void Awake()
    {
        _InitReference();
    }

    
    /// <summary>
    /// Reads the guild id from the current data, so the row needs data assigned before it is
    /// clicked.
    /// </summary>
    void _OnClick(GameObject go)
    {
        ProtocolManager.instance.SendMessage(21014, 
		                                     new Get_guildInfoUp(data.guildId, 1));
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
		_txtRank = UIUtil.GetChildByName<UILabel>(gameObject, "txtRank");
		_txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtName");
		_imgSpBest = UIUtil.GetChildByName<UISprite>(gameObject, "imgSpBest");
        _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgBg");
        _imgPlayerIco = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayerIco",true);
        _PlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(gameObject, "PlayerIcon_Frame",true);
	}


    /// <summary>
    /// Redraws on every non-null assignment, even of the same object. Assigning null clears _data
    /// but leaves the old text and sprites on screen.
    /// </summary>
    public GuildRankItemInfo data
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
    /// Ranks 1 to 3 show a badge sprite and hide the number. Any other value shows the number
    /// label. Example: rank 5 shows text "5" with the fourth background, and rank 0 shows the
    /// localized "guild_no" text instead of "0".
    /// </summary>
    public void UpdataData(GuildRankItemInfo data, bool ifHighLightBackground = true)
    {
        if (data.rank_index > 3|| data.rank_index<1)
        {
            _txtRank.gameObject.SetActive(true);
            _imgSpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtRank.gameObject.SetActive(false);
            _imgSpBest.gameObject.SetActive(true);
        }
        switch (data.rank_index)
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
        _txtRank.text = data.rank_index <= 0 ? OTManager.Get("guild_no") : data.rank_index.ToString();
        _txtName.text = data.guild_name;
        _imgPlayerIco.spriteName = data.icon;
        // Uses an empty sprite name when the frame id maps to no goods entity; otherwise it uses
        // that entity's icon.
        _PlayerIcon_Frame.spriteName = ItemManager.instance.GetGoodsEntity(data.frameId) == null ? string.Empty : ItemManager.instance.GetGoodsEntity(data.frameId).icon;

    }
}
