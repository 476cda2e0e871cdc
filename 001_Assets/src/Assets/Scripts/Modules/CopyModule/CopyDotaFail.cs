/*
 * Defeat screen for a dota fight, with a menu exit, a button that opens GUI_DotaDataUI, and two
 * buttons that leave and open the hero panel. _Init wires the buttons and subscribes to a guild
 * event. When the shared DotaProxy reports an unprocessed fight, _Init also starts a five-second
 * countdown that leaves the panel by itself. The menu and hero buttons leave through ExitDotaFail,
 * which recycles this panel before sending EXTERNAL_EXIT_DOTA. _Dispose undoes the subscriptions
 * made in _Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class CopyDotaFail : Panel
{

    private Layout_CopyDotaFail _mLayout;
    private Layout_CopyDotaFail _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_CopyDotaFail>();
            }
            return _mLayout;
        }
    }

	public UIButton btnMenu
	{
		get
		{
			return _layout.btnMenu;
		}
	}

	public UIButton btnData
    {
        get
        {
            return _layout.btnData;
        }
    }

    private UIButton _btnLevelUp;
    private UIButton _btnAddExp;
    /// <summary>
    /// Set once, when the component instance is constructed, so every method here works on that
    /// same proxy instead of looking it up again.
    /// </summary>
    DotaProxy proxy = (DotaProxy)Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

    protected override void _Init()
    {
        _btnLevelUp = UIUtil.GetChildByName<UIButton>(gameObject, "btnLevelUp");
        _btnAddExp = UIUtil.GetChildByName<UIButton>(gameObject, "btnAddExp");
        Pool.GetComponent<UIEventListener>(btnMenu).onClick += _OnClickBtnMenu;
        Pool.GetComponent<UIEventListener>(btnData).onClick += _OnClickBtnData;
        Pool.GetComponent<UIEventListener>(_btnLevelUp).onClick += _OnClickBtnLevelUp;
        Pool.GetComponent<UIEventListener>(_btnAddExp).onClick += _OnClickBtnAddExp;

        Basic.Managers.EventManager.instance.AddEventListener(GuildManager.instance,
            "GUILD_UPDATE_ONESELF_INFO",
            UpdatePanel);

        // When the proxy reports an unprocessed fight, _Countdown leaves this panel on its own
        // without waiting for a button.
        if (proxy.ExistUnProcessFight())
        {
            StartCoroutine(_Countdown());
        }

        // The return-to-hero tutorial is offered for Normal fights, and for Elite fights only
        // while the player is below level 30. In both cases BookProxy must record no pending arrow
        // tutorial.
        if (proxy.type == DotaType.Normal
            || (proxy.type == DotaType.Elite && PlayerManager.me.playerLevel < 30))
        {
            BookProxy bookProxy = (BookProxy)Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
            if ((ToturialType)bookProxy.lastArrowType == ToturialType.NONE)
            {
                Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.Normal_Lose_Goback_Hero);
            }
        }

        // Both hero buttons lead to _GotoHero, which acts only for Normal and Elite, so the
        // buttons are hidden for every other type.
        if (proxy.type != DotaType.Normal
            && proxy.type != DotaType.Elite)
        {
            _btnAddExp.gameObject.SetActive(false);
            _btnLevelUp.gameObject.SetActive(false);
        }
    }

    void _OnClickBtnAddExp(GameObject go)
    {
        _GotoHero();
    }

    void _GotoHero()
    {
        if(proxy.type == DotaType.Normal
            || proxy.type == DotaType.Elite)
        {
            // ExitDotaFail runs first: it recycles the panel, removes the DotaModule (the type is
            // not GuildDota here) and sends the exit. Only after that are the battle pieces hidden
            // and the hero panel shown.
            ExitDotaFail();
            Facade.Instance.SendNotification("HIDE_TOTURIAL");
            Facade.Instance.SendNotification("HIDE_BATTLE_LEVEL_PANEL");
            Audio.PlayClickOk();
            Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
            Facade.Instance.SendNotification("HIDE_BACKPACK");
            Facade.Instance.SendNotification("SHOW_HERO_PANEL");

            HeroData hero = HeroManager.instance.GetNbHero();
            if(hero != null)
            {
                Action callback = () =>
                {
                    Facade.Instance.SendNotification("SHOW_ALLHERO_DETAIL_PANEL", new object[] { hero.tplID, true});
                };
                VersionHelper.instance.LoadHeroCard(hero.tplID, callback, false);
            }
            
        }
    }

    void _OnClickBtnLevelUp(GameObject go)
    {
        _GotoHero();
    }

    IEnumerator _Countdown()
    {
        _hint = Pool.GetUI("GUI_Hint");
        UILabel txtHint = UIUtil.GetChildByName<UILabel>(_hint, "Label");


        // left shows 5, 4, 3, 2, 1 for one second each, so the panel acts about five seconds after
        // the coroutine starts.
        int left = 5;
        while (left > 0)
        {
            txtHint.text = OTManager.Get("guild_fight_left_time", new string[] { left.ToString() });
            left--;
            yield return new WaitForSeconds(1);
        }
        Pool.Recycle(gameObject);
        DotaModule module = ModuleManager.instance.FindAdditionalModule<DotaModule>();
        if (module.PrepareFight())
        {
            module.Fight();
        }
        else
        {
            Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { proxy.data, false });
        }
    }

    private void UpdatePanel(params object[] args)
    {

    }

    void _OnClickBtnData(GameObject go)
    {
        Pool.GetUI("GUI_DotaDataUI");
    }

    public void ExitDotaFail()
    {
        Pool.Recycle(gameObject);

        MutualDotaData data = proxy.data;
        // For GuildDota, a successful PrepareFight starts another fight and returns before the
        // exit notification. If it fails, the module is kept and the exit is still sent. Other
        // types drop the module first.
        if(proxy.type == DotaType.GuildDota)
        {
            DotaModule module = ModuleManager.instance.FindAdditionalModule<DotaModule>();
            if (module.PrepareFight())
            {
                module.Fight();
                return;
            }
        }
        else
        {
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        }

        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { data, false });
    }

    void _OnClickBtnMenu(GameObject go)
    {
        ExitDotaFail();
    }

    GameObject _hint;

    protected override void _Dispose()
    {
        if (_hint != null)
        {
            Pool.Recycle(_hint);
            _hint = null;
        }

        // These removals mirror the += lines in _Init one for one, so no handler of this panel
        // stays attached after disposal.
        Pool.GetComponent<UIEventListener>(btnMenu).onClick -= _OnClickBtnMenu;
        Pool.GetComponent<UIEventListener>(btnData).onClick -= _OnClickBtnData;
        Pool.GetComponent<UIEventListener>(_btnLevelUp).onClick -= _OnClickBtnLevelUp;
        Pool.GetComponent<UIEventListener>(_btnAddExp).onClick -= _OnClickBtnAddExp;

        Basic.Managers.EventManager.instance.RemoveEventListener(GuildManager.instance,
            "GUILD_UPDATE_ONESELF_INFO",
            UpdatePanel);

        base._Dispose();
    }
}
