/*
 * Builds the guild management popup, shows the action buttons the local player's office permits,
 * and routes each click to a notification or a proxy call. _PreStart sets the popup and mask flags
 * before _Init runs. _Init then resolves the child widgets by name, hooks their clicks and
 * requests the guild settings through GuildProxy. After that, UpdateContent decides which buttons
 * and the red dot are visible. Closing through the button or the mask recycles the panel into
 * Pool, and _Dispose removes each click handler that _InitListener added.
 */
using Basic;
using Basic.Data;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class GuildManagerListPanel : Panel
{
    UISprite _imgBg;
    UISprite _imgFrame;
    UIButton _btnClose;
    UIButton _btnSetting;
    UIButton _btnApplyList;
    UIButton _btnMManage;
    UIButton _btnDissolution;
    UIButton _btnDistribution;
    UISprite _imgDotRed;


    /// <summary>
    /// Fetched from the facade in _InitListener and used when dissolution is confirmed, so _Init
    /// must have run before any dissolution call.
    /// </summary>
    GuildProxy _proxy;
    protected override void _PreStart()
    {
        // Set in _PreStart, ahead of _Init; Mask can still be null later, which is why both
        // _InitListener and _Dispose test it before hooking it.
        isPopup = true;
        hasMask = true;
    }
    protected override void _Init()
    {
        // The order matters: the widgets must be found before listeners attach to them and before
        // UpdateContent toggles them, or these calls would hit null fields.
        _InitReference();
        _InitListener();
        UpdateContent();
    }

    void _InitReference()
    {
        _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgBg");
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgFrame");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnSetting = UIUtil.GetChildByName<UIButton>(gameObject, "btnSetting");
        _btnApplyList = UIUtil.GetChildByName<UIButton>(gameObject, "btnApplyList");
        _btnMManage = UIUtil.GetChildByName<UIButton>(gameObject, "btnMManage");
        _btnDissolution = UIUtil.GetChildByName<UIButton>(gameObject, "btnDissolution");
        _imgDotRed = UIUtil.GetChildByName<UISprite>(gameObject, "imgDotRed", true);
        _btnDissolution = UIUtil.GetChildByName<UIButton>(gameObject, "btnDissolution");
        _btnDistribution = UIUtil.GetChildByName<UIButton>(gameObject, "btnDistibution");
    }
    void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnSetting).onClick += _OnClickBtnSetting;
        Pool.GetComponent<UIEventListener>(_btnApplyList).onClick += _OnClickBtnApply;
        Pool.GetComponent<UIEventListener>(_btnMManage).onClick += _OnClickBtnManage;
        Pool.GetComponent<UIEventListener>(_btnDissolution).onClick += _OnClickBtnDissolution;
        Pool.GetComponent<UIEventListener>(_btnDistribution).onClick += _OnClickBtnDistribution;

        if (this.Mask != null)
        {
            Pool.GetComponent<UIEventListener>(this.Mask).onClick += _OnClickMask;
        }
        _proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // The settings request is sent every time _Init runs, not only the first time the panel
        // opens.
        _proxy.SendGuildGetSetting();
    }

	void _OnClickBtnDistribution(GameObject go)
	{
		Facade.Instance.SendNotification("SHOW_MANUAL_ALLOCATION_PANEL");
	}

    void _OnClickBtnDissolution(GameObject go)
    {
        // Dissolution is a two-step action: this only shows the pooled confirmation Alert, and the
        // request goes out only from the OK callback.
        Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
        alert.content = OTManager.Get("gui_guild_disGuild");
        alert.RegisterOnOK(_SendDisGuild); 
    }
    void _SendDisGuild()
    {
        _proxy.SendDissolutionGuild();
    }

    void _OnClickBtnManage(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_MEMBER_MANAGER");
    }
    void _OnClickBtnApply(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_APPLY_LIST");
    }
    void _OnClickBtnClose(GameObject go)
    {
        // The panel is returned to Pool rather than destroyed, so it can be shown again and run
        // its hooks a second time.
        Pool.Recycle(this.gameObject);
    }
    void _OnClickBtnSetting(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_GUILD_SETTINGS");
    }
    protected override void _Dispose()
    {
        // Each += in _InitListener has a matching -= here; without it, a panel that hooks its
        // buttons again would run each handler twice per click.
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnApplyList).onClick -= _OnClickBtnApply;
        Pool.GetComponent<UIEventListener>(_btnSetting).onClick -= _OnClickBtnSetting;
        Pool.GetComponent<UIEventListener>(_btnMManage).onClick -= _OnClickBtnManage;
        Pool.GetComponent<UIEventListener>(_btnDissolution).onClick -= _OnClickBtnDissolution;
        Pool.GetComponent<UIEventListener>(_btnDistribution).onClick -= _OnClickBtnDistribution;
        if (this.Mask != null)
        {
            Pool.GetComponent<UIEventListener>(this.Mask).onClick -= _OnClickMask;
        }
    }

    void _OnClickMask(GameObject go)
    {
        Audio.PlayClickOk();
        // The mask shares the close path; the argument is ignored by _OnClickBtnClose, so passing
        // the panel's own object is enough.
        _OnClickBtnClose(this.gameObject);
    }

    public void UpdateContent()
    {
        // Scans the manager list for the local player's entry. Office 1 (the inline comment marks
        // it as guild leader) shows settings, dissolution and distribution; any other office hides
        // them. If no entry matches, the three buttons keep whatever state they already had.
        foreach (NetProtocol.Get_guild_memberDown down in GuildManager.instance.guildManagersData)
        {
            if (down.player_id == PlayerManager.me.playerId)
            {
                if (down.office == 1) //公会长
                {
                    _btnSetting.gameObject.SetActive(true);
                    _btnDissolution.gameObject.SetActive(true);
                    _btnDistribution.gameObject.SetActive(true);
                }
                else
                {
                    _btnSetting.gameObject.SetActive(false);
                    _btnDissolution.gameObject.SetActive(false);
                    _btnDistribution.gameObject.SetActive(false);
                }
            }
        }
        // Shows the red dot when there are pending applicants, e.g. appliersNum 3 shows it and 0
        // hides it.
        if (GuildManager.instance.appliersNum > 0)
        {
            _imgDotRed.gameObject.SetActive(true);
        }
        else
        {
            _imgDotRed.gameObject.SetActive(false);
        }
    }
}
