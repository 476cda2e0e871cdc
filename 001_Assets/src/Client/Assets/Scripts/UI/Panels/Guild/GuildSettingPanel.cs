/*
 * Shows a guild-settings popup that edits a working copy of the settings held by GuildProxy rather
 * than the committed ones. On init it caches named child widgets, seeds the working copy's
 * required level from settingData clamped to 11..90, and draws the content. Only after that are
 * the click handlers attached, and _Dispose removes the same nine. The level and join-mode buttons
 * change tempSettingData in place and redraw just their label. The name, icon and close buttons
 * raise PureMVC notifications, and the frame and confirm buttons hand off to proxy requests.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class GuildSettingPanel : Panel
{
    private UILabel _txtIcon;
    private UILabel _txtGuildName;
    private UILabel _txtType;
    private UILabel _txtLevel;

    private UISprite _imgGuildIcon;
    private UISprite _imgGuildFrame;
    private UISprite _imgBg;
    private UISprite _imgFrame;

    private UIButton _btnClose;
    private UIButton _btnChangIcon;
    private UIButton _btnChangFrame;
    private UIButton _btnChange;
    private UIButton _btnChangeName;
    private UIButton _btnUptype;
    private UIButton _btnNexttype;
    private UIButton _btnUplevel;
    private UIButton _btnNextlevel;

    private GuildProxy _proxy;
    /// <summary>
    /// Inclusive bounds for tempSettingData.needLv, enforced both when the panel opens and by the
    /// step buttons.
    /// </summary>
    private int _minLevel = 11;
    private int _maxLevel = 90;

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    private void _InitReference()
    {
        // Passing true also collects components on inactive children, so widgets hidden when the
        // panel opens are still found by name.
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        _txtIcon = UIUtil.GetComponentByName<UILabel>(labels, "txtIcon");
        _txtGuildName = UIUtil.GetComponentByName<UILabel>(labels, "txtGuildName");
        _txtType = UIUtil.GetComponentByName<UILabel>(labels, "txtType");
        _txtLevel = UIUtil.GetComponentByName<UILabel>(labels, "txtLevel");

        UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
        _imgGuildIcon = UIUtil.GetComponentByName<UISprite>(sprites, "imgGuildIcon");
        _imgGuildFrame = UIUtil.GetComponentByName<UISprite>(sprites, "imgGuildFrame");
        _imgBg = UIUtil.GetComponentByName<UISprite>(sprites, "imgBg");
        _imgFrame = UIUtil.GetComponentByName<UISprite>(sprites, "imgFrame");

        UIButton[] btns = GetComponentsInChildren<UIButton>(true);
        _btnClose = UIUtil.GetComponentByName<UIButton>(btns, "btnClose");
        _btnChangIcon = UIUtil.GetComponentByName<UIButton>(btns, "btnChangIcon");
        _btnChangFrame = UIUtil.GetComponentByName<UIButton>(btns, "btnChangFrame");
        _btnChange = UIUtil.GetComponentByName<UIButton>(btns, "btnChange");
        _btnChangeName = UIUtil.GetComponentByName<UIButton>(btns, "btnChangName");
        _btnUptype = UIUtil.GetComponentByName<UIButton>(btns, "btnUptype");
        _btnNexttype = UIUtil.GetComponentByName<UIButton>(btns, "btnNexttype");
        _btnUplevel = UIUtil.GetComponentByName<UIButton>(btns, "btnUplevel");
        _btnNextlevel = UIUtil.GetComponentByName<UIButton>(btns, "btnNextlevel");

        // The working copy must already exist on the proxy here, because needLv is written before
        // UpdateContent's null check runs.
        _proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // Seeds the working level from the committed value and then clamps it; for example, a
        // stored 5 becomes 11 and a stored 120 becomes 90.
        _proxy.tempSettingData.needLv = _proxy.settingData.needLv;
        if(_proxy.tempSettingData.needLv < _minLevel)
        {
            _proxy.tempSettingData.needLv = _minLevel;
        }

        if(_proxy.tempSettingData.needLv > _maxLevel)
        {
            _proxy.tempSettingData.needLv = _maxLevel;
        }

        // Drawn before _InitListener runs, so no click can reach a handler while references are
        // still being cached.
        UpdateContent();
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnChangIcon).onClick += _OnClickBtnChangIcon;
        Pool.GetComponent<UIEventListener>(_btnChangFrame).onClick += _OnClickBtnChangFrame;
        Pool.GetComponent<UIEventListener>(_btnChange).onClick += _OnClickBtnChange;
        Pool.GetComponent<UIEventListener>(_btnChangeName).onClick += _OnClickBtnChangeName;
        Pool.GetComponent<UIEventListener>(_btnUptype).onClick += _OnClickBtnUptype;
        Pool.GetComponent<UIEventListener>(_btnNexttype).onClick += _OnClickBtnNexttype;
        Pool.GetComponent<UIEventListener>(_btnUplevel).onClick += _OnClickBtnUplevel;
        Pool.GetComponent<UIEventListener>(_btnNextlevel).onClick += _OnClickBtnNextlevel;
    }

    /// <summary>
    /// Raises the required level by one, stopping at 90; the label is redrawn even when the cap
    /// blocks the change.
    /// </summary>
    private void _OnClickBtnNextlevel(GameObject go)
    {
        if(_proxy.tempSettingData.needLv < _maxLevel)
        {
            _proxy.tempSettingData.needLv += 1;
        }
        UpdateNeedLevel();
    }

    /// <summary>
    /// Lowers the required level by one, stopping at 11; the label is redrawn either way.
    /// </summary>
    private void _OnClickBtnUplevel(GameObject go)
    {
        if(_proxy.tempSettingData.needLv > _minLevel)
        {
            _proxy.tempSettingData.needLv -= 1;
        }
        UpdateNeedLevel();
    }

    private void UpdateNeedLevel()
    {
        _txtLevel.text = _proxy.tempSettingData.needLv.ToString();
    }

    /// <summary>
    /// Builds a localisation key from the enum's integer value; for example, a joinMode of 2 looks
    /// up "gui_guildtypename2".
    /// </summary>
    private void UpdateJoinMode()
    {
        string taskName = "gui_guildtypename" + (int)_proxy.tempSettingData.joinMode;
        _txtType.text = OTManager.Get(taskName);
    }


    /// <summary>
    /// Steps the join mode forward by enum arithmetic, so it depends on JoinMode values being
    /// consecutive; it moves only while the mode is below JoinMode.Null and redraws only when it
    /// moved.
    /// </summary>
    private void _OnClickBtnNexttype(GameObject go)
    {
        if(_proxy.tempSettingData.joinMode < JoinMode.Null)
        {
            _proxy.tempSettingData.joinMode += 1;
            UpdateJoinMode();
        }
    }

    /// <summary>
    /// Steps backward the same way, with JoinMode.Free as the floor.
    /// </summary>
    private void _OnClickBtnUptype(GameObject go)
    {
        if(_proxy.tempSettingData.joinMode > JoinMode.Free)
        {
            _proxy.tempSettingData.joinMode -= 1;
            UpdateJoinMode();
        }
    }

    private void _OnClickBtnChangeName(GameObject go)
    {
        Facade.Instance.SendNotification("SHOT_GUILDMOTIFYNAME_PANEL");
    }

    /// <summary>
    /// Redraws every field from the current state; a null working copy leaves the widgets as they
    /// are.
    /// </summary>
    public void UpdateContent()
    {
        if(_proxy.tempSettingData == null)
        {
            return;
        }
        _imgGuildIcon.spriteName = _proxy.tempSettingData.guildIcon;
        // The frame is stored as a goods id, so its sprite name comes from the item table; an
        // unknown id keeps whatever frame sprite was shown before.
        GoodsEntity goodEntity = ItemManager.instance.GetGoodsEntity(_proxy.tempSettingData.guildFrameId);
        if(goodEntity != null)
        {
            _imgGuildFrame.spriteName = goodEntity.icon;
        }

        _txtGuildName.text = GuildManager.instance.GuildData.guild_name;

        // The join-mode label here is read from the committed settingData, while the step buttons
        // redraw it from tempSettingData.
        string taskName = "gui_guildtypename" + (int)_proxy.settingData.joinMode;
        _txtType.text = OTManager.Get(taskName);

        UpdateNeedLevel();
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_GUILD_SETTINGS");
    }

    private void _OnClickBtnChangIcon(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_GUILD_MOTIFY_ICON");
    }

    /// <summary>
    /// Only asks the proxy to request the guild frame list; nothing opens from this panel directly.
    /// </summary>
    private void _OnClickBtnChangFrame(GameObject go)
    {
        _proxy.SendGetGuildFrameList();
    }

    /// <summary>
    /// Submits through the proxy; what gets sent is decided by GuildProxy.SendGuildSetSetting.
    /// </summary>
    private void _OnClickBtnChange(GameObject go)
    {
        _proxy.SendGuildSetSetting();
    }

    /// <summary>
    /// Detaches exactly the handlers added in _InitListener, so the listener components keep no
    /// delegates pointing at this panel after it closes.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnChangIcon).onClick -= _OnClickBtnChangIcon;
        Pool.GetComponent<UIEventListener>(_btnChangFrame).onClick -= _OnClickBtnChangFrame;
        Pool.GetComponent<UIEventListener>(_btnChange).onClick -= _OnClickBtnChange;
        Pool.GetComponent<UIEventListener>(_btnChangeName).onClick -= _OnClickBtnChangeName;
        Pool.GetComponent<UIEventListener>(_btnUptype).onClick -= _OnClickBtnUptype;
        Pool.GetComponent<UIEventListener>(_btnNexttype).onClick -= _OnClickBtnNexttype;
        Pool.GetComponent<UIEventListener>(_btnUplevel).onClick -= _OnClickBtnUplevel;
        Pool.GetComponent<UIEventListener>(_btnNextlevel).onClick -= _OnClickBtnNextlevel;
    }
}
