/*
 * Draws one row of the personal ranking: rank, name, level, snatched resources, avatar and frame.
 * It also fills a progress bar with this player's snatch_res against
 * GuildManager.playerRankMaxRobbedRes. Awake finds the widgets, and assigning data redraws the
 * row. Clicking the row sends message 21015 with the row's player id. Unlike the guild rows, the
 * rank number is shown as it is, with no special text for zero or negative ranks.
 */
using UnityEngine;
using NetProtocol;
using Basic.Managers;
public class AllRankPanel3PersionalRankItem : MonoBehaviour, IAsynPhalanxItem<GuildPlayerRankItemInfo> 
{
    UILabel _txtHurt;
    UILabel _txtRank;
    UILabel _txtLevel;
    UILabel _txtName;
    UISprite _imgSpBest;
    UISprite _imgBg;
    UISprite _imgPlayerIco;

    UISprite _imgFrame;

    ProgressAnimationPlayer _slider;

    GuildPlayerRankItemInfo _data;

    /// <summary>
    /// Any non-null assignment redraws, even the same object. A null assignment clears _data but
    /// leaves the previous display in place.
    /// </summary>
    public GuildPlayerRankItemInfo data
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

        

    void Awake()
    {
       _InitReference();
    }

    
    /// <summary>
    /// Reads the player id from the current data, so data must be assigned before a click.
    /// </summary>
    void _OnClick(GameObject go)
    {
        ProtocolManager.instance.SendMessage(21015, 
		                                     new PlayerRobInfoUp(data.player_id));
        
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
        _txtLevel = UIUtil.GetComponentByName<UILabel>(labels, "txtLevel");
        _txtName = UIUtil.GetComponentByName<UILabel>(labels, "txtName");

        _imgSpBest = UIUtil.GetChildByName<UISprite>(gameObject, "imgSpBest");
        _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgBg");
        _imgPlayerIco = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayerIco", true);
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "PlayerIcon_Frame", true);

        ProgressAnimationPlayer[] sliders = this.GetComponentsInChildren<ProgressAnimationPlayer>(true);
        _slider = UIUtil.GetComponentByName<ProgressAnimationPlayer>(sliders, "slider");
	}

    /// <summary>
    /// The labels are filled from the argument, but the badge and background choice reads the data
    /// property. Through the setter these are the same object.
    /// </summary>
    public void UpdataData(GuildPlayerRankItemInfo down)
    {
        _txtRank.text = down.rank_index.ToString();
        _txtName.text = down.nickname.ToString();
        _txtLevel.text = down.player_level.ToString();
        _txtHurt.text = down.snatch_res.ToString();
        _imgPlayerIco.spriteName = down.icon;
        _imgFrame.spriteName = ItemManager.instance.GetIconFromId(down.frameId);
        // Ranks 1 to 3 swap the number label for a badge; any other rank shows the number.
        if (data.rank_index > 3 || data.rank_index < 1)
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

        // A zero maximum is replaced by 100 in the shared GuildManager so the division below
        // cannot divide by zero. The replacement stays for every later row.
        if (GuildManager.instance.playerRankMaxRobbedRes == 0)
        {
            GuildManager.instance.playerRankMaxRobbedRes = 100;
        }
        // Fill fraction is snatched resources over the maximum. Example: 50 of 200 gives 0.25;
        // with the maximum at 0 it becomes 100, so 50 gives 0.5.
        _slider.SetValue((float)down.snatch_res / GuildManager.instance.playerRankMaxRobbedRes,0);

    }
}
