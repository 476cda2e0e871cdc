/*
 * Draws one guild team row: a numbered, coloured badge and a hero photo for each member id. The
 * row's change button adds the team id to GuildProxy's selection and sends
 * CHANGE_EDITOR_GUILD_TEAM_STATE. The editor panel drives rows through UpdateBtnChangeState,
 * UpdateGuildTeamItemSelectState and UpdateGuildTeamItem. The widget and button references are
 * cached in OnEnable, so data must not be assigned before the object is enabled.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class GuildTeamItem : MonoBehaviour, IAsynPhalanxItem<GuildTeam>
{
    private Phalanx _phylanx;
    private Phalanx phylanx
    {
        get
        {
            if (_phylanx == null)
            {
                _phylanx = UIUtil.GetChildByName<Phalanx>(gameObject, "Phalanx");
            }
            return _phylanx;
        }
    }

    private UILabel _txtTeamNum;
    private UISprite _imgTeamBg;
    private UIButton _btnChange;
    private UIWidget _widget;

    private NetProtocol.GuildTeam _data;
    /// <summary>
    /// Assigning data redraws the row at once, and that redraw also clears the proxy's selected
    /// teams.
    /// </summary>
    public NetProtocol.GuildTeam data
    {
        get { return _data; }
        set
        {
            _data = value;
            UpdateGuildTeamItem();
        }
    }

    private GuildProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy; }
    }

    /// <summary>
    /// Subscribes on every enable and unsubscribes on every disable, so the click handler is
    /// attached once per enabled period; the button starts out hidden.
    /// </summary>
    void OnEnable()
    {
        _widget = Pool.GetComponent<UIWidget>(phylanx.gameObject);
        if (_btnChange == null)
        {
            _btnChange = UIUtil.GetChildByName<UIButton>(gameObject, "btnChange");
        }
        if (_btnChange != null)
        {
            _btnChange.gameObject.SetActive(false);
            Pool.GetComponent<UIEventListener>(_btnChange).onClick += _OnClickChange;
        }
    }

    void OnDisable()
    {
        if (_btnChange != null)
        {
            Pool.GetComponent<UIEventListener>(_btnChange).onClick -= _OnClickChange;
        }
    }

    private void _OnClickChange(GameObject go)
    {
        proxy.AddSelectTeam(_data.teamID);
        Facade.Instance.SendNotification("CHANGE_EDITOR_GUILD_TEAM_STATE");
    }

    /// <summary>
    /// Teams already in editorTeamList stay fully opaque with no button. Every other team is dimmed
    /// to 0.2 alpha and shows a clickable arrow button as a swap target.
    /// </summary>
    public void UpdateGuildTeamItemSelectState()
    {
        if (proxy.editorTeamList.Contains(_data.teamID))
        {
            _widget.alpha = 1;
            _btnChange.gameObject.SetActive(false);
        }
        else
        {
            _widget.alpha = 0.2f;
            _btnChange.GetComponent<BoxCollider>().enabled = true;
            _btnChange.gameObject.SetActive(true);
            UIUtil.SetButtonSpriteName(_btnChange, "an_jiantou_01");
        }
    }

    public void UpdateBtnChangeState(bool isChanging)
    {
        _btnChange.GetComponent<BoxCollider>().enabled = isChanging;
        _btnChange.gameObject.SetActive(isChanging);
    }

    /// <summary>
    /// Clears the proxy's shared selection list on every redraw, then restores full alpha and a
    /// hidden, non-clickable button with the other arrow sprite.
    /// </summary>
    public void UpdateGuildTeamItem()
    {
        proxy.ClearSelectTeam();
        _widget.alpha = 1;
        _btnChange.GetComponent<BoxCollider>().enabled = false;
        UIUtil.SetButtonSpriteName(_btnChange, "an_jiantou_02");
        _btnChange.gameObject.SetActive(false);
        if(_imgTeamBg == null)
        {
            _imgTeamBg = UIUtil.GetChildByName<UISprite>(gameObject, "teamBg");
        }
        if (_txtTeamNum == null)
        {
            _txtTeamNum = UIUtil.GetChildByName<UILabel>(_imgTeamBg.gameObject, "Label");
        }
        // The label key follows the team id, so team 3 reads "guild_team_3"; ids outside 1 to 4
        // keep the badge's current colour.
        _txtTeamNum.text = OTManager.Get("guild_team_" + _data.teamID);
        switch (_data.teamID)
        {
            case 1: _imgTeamBg.color = GuildManager.instance.teamColor_1; break;
            case 2: _imgTeamBg.color = GuildManager.instance.teamColor_2; break;
            case 3: _imgTeamBg.color = GuildManager.instance.teamColor_3; break;
            case 4: _imgTeamBg.color = GuildManager.instance.teamColor_4; break;
        }


        // Sizes the photo grid to the number of member ids before filling it, so items[i] exists
        // for each index in the loop.
        phylanx.Reset(1, _data.teamersId.Length, _data.teamersId.Length);
        for (int i = 0; i < _data.teamersId.Length; i++)
        {
            HeroPhoto heroPhoto = Pool.GetComponent<HeroPhoto>(phylanx.items[i]);
            heroPhoto.UpdateContent(HeroManager.instance.GetHeroByPetid(_data.teamersId[i]));
        }
    }
}
