/*
 * Drives the town screen's button bar and a command that starts a treasure fight. WebTownUI reads
 * its widgets lazily from a Layout_WebTownUI component on the same GameObject. _Init wires click
 * handlers and manager events, and _Dispose unwires them. Clicks mostly become PureMVC
 * notifications or protocol messages. A stack of State values in _states, pushed by PushState,
 * decides in _UpdateState which of the center, bottom, chat and horn parts stay visible, and
 * UpdateIconPosition repacks the visible top icons left to right after each visibility change.
 * EnterTreasureCmd gathers the heroes and optional mercenary stored under the value 13, sends
 * request 39005, and on a zero error code builds a MutualDotaData and hands it to DotaModule.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;

/// <summary>
/// Town bar for this build: it adds its own buttons on top of TownUIBase and overrides its state
/// handling and icon layout.
/// </summary>
public class WebTownUI : TownUIBase
{
    /// <summary>
    /// Sprite names that m_spSound switches between: SOUND_OPEN when sound is on, SOUND_COLSE when
    /// it is off.
    /// </summary>
    private const string SOUND_COLSE = "an_yinyue_guan_1";
    private const string SOUND_OPEN = "an_yinyue_kai_1";
    private Layout_WebTownUI _mLayout;

    /// <summary>
    /// Sound switch shown by m_spSound. _UpdateState reloads it from the "music_active" preference,
    /// the sound button flips it, and UpdateAudioInformation applies it to Audio.
    /// </summary>
    private bool m_bOpenSound;

    /// <summary>
    /// Caches the layout on first access. If the component is missing, the cache stays null, each
    /// access queries again, and member reads through it throw.
    /// </summary>
    private Layout_WebTownUI _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_WebTownUI>();
            }

            return _mLayout;
        }
    }

    public UISprite m_spSound { get { return _layout.m_spSound; } }

    public UIButton btnHero { get { return _layout.btnHero; } }

    public UIButton btnBackPack { get { return _layout.btnBackPack; } }

    public UIButton btnActivity { get { return _layout.btnActivity; } }

    public UIButton btnMail { get { return _layout.btnMail; } }

    public UIButton btnTask { get { return _layout.btnTask; } }

    public GameObject goShowActivity { get { return _layout.goShowActivity; } }

    public GameObject goShowHero { get { return _layout.goShowHero; } }

    public GameObject goShowTask { get { return _layout.goShowTask; } }

    public GameObject goShowSign { get { return _layout.goShowSign; } }

    public UIButton btnSound { get { return _layout.btnSound; } }

    public UIButton btnSystemSeting { get { return _layout.btnSystemSeting; } }

    public GameObject bottom { get { return _layout.bottom; } }

    public GameObject chat { get { return _layout.chat; } }

    public GameObject activityShow { get { return _layout.activityShow; } }

    public UIButton btnRecommondHero { get { return _layout.btnRecommondHero; } }

    public UIButton btnSevenDayActivity { get { return _layout.btnSevenDayActivity; } }

    private UIButton _firstRechargeBtn { get { return _layout.firstRechargeBtn; } }
    private GameObject _firstRechargeFx { get { return _layout.firstRechargeFx; } }
    /// <summary>
    /// Per-instance flag. It stays true until the first-recharge button is clicked, and
    /// ShowShineShow uses it to decide whether _firstRechargeFx is visible.
    /// </summary>
    private bool isFirstClickRecharge = true;

    public UIButton btnSpecialActivity { get { return _layout.btnSpecialActivity; } }

    public UIButton btnCharge { get { return _layout.btnCharge; } }

    public UISprite sevenActivityShow { get { return _layout.sevenActivityShow; } }

    public GameObject ShineShow { get { return _layout.shineShow; } }

    public GameObject faceBook { get { return _layout.faceBook; } }

    private GameObject erWeiMaShow { get { return _layout.erWeiMaShow; } }
    private UIButton erWeiMaBtn { get { return _layout.erWeiMaBtn; } }
    private GameObject erWeiMaFx { get { return _layout.erWeiMaFx; } }
    private UIButton erWeiMaCloseBtn { get { return _layout.erWeiMaCloseBtn; } }
    private UIButton erWeiMamask { get { return _layout.erWeiMaMask; } }
    /// <summary>
    /// Same pattern for erWeiMaFx: UpdateRedbo shows the effect only until erWeiMaBtn is clicked
    /// once on this instance.
    /// </summary>
    private bool isFirstClickErWeiMa = true;

    private UIButton _btnNobleEntry { get { return _layout.btnNobleEntry; } }
    private UIButton _btnYellowVipLevel { get { return _layout.btnYellowVipLevel; } }
    private UIButton _btnQzoneInvite { get { return _layout.btnQzoneInvite; } }
    private UIButton _btnLimitedTime { get { return _layout.btnLimitedTime; } }

    private GameObject limitedRedPoint { get { return _layout.LimitedRedPoint; } }

    protected override void _Init()
    {

        // These three optional buttons start hidden. UpdateIconPosition then skips them, because
        // it only places active icons.
        if (_btnNobleEntry != null)
        {
            _btnNobleEntry.gameObject.SetActive(false);
        }

        if (_btnYellowVipLevel != null)
        {
            _btnYellowVipLevel.gameObject.SetActive(false);
        }

        if (_btnQzoneInvite != null)
        {
            _btnQzoneInvite.gameObject.SetActive(false);
        }

        // On the Facebook platform the erWeiMa button and its effect are hidden, and
        // btnBindFacebook is reskinned to the "invite" sprite, scaled to 1.2 and raised 10 units
        // from where the layout put it.
        if (GameConfig.PLATFORM == GameConfig.PlatformType.FACEBOOK)
        {
            erWeiMaBtn.gameObject.SetActive(false);
            erWeiMaFx.gameObject.SetActive(false);
            UIUtil.SetButtonSpriteName(btnBindFacebook, "invite");
            btnBindFacebook.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
            btnBindFacebook.transform.localPosition = new Vector3(btnBindFacebook.transform.localPosition.x, btnBindFacebook.transform.localPosition.y + 10, btnBindFacebook.transform.localPosition.z);
        }

        // The erWeiMa popup opens from erWeiMaBtn and closes from either the mask or the close
        // button. Both close handlers only deactivate erWeiMaShow.
        Pool.GetComponent<UIEventListener>(erWeiMamask).onClick += _OnClickerWeiMamask;
        Pool.GetComponent<UIEventListener>(erWeiMaCloseBtn).onClick += _OnClickerWeiMaCloseBtn;

        Pool.GetComponent<UIEventListener>(erWeiMaBtn).onClick += _OnClickErWeiMaBtn;

        Pool.GetComponent<UIEventListener>(btnHero).onClick += _OnBtnHeroClick;
        Pool.GetComponent<UIEventListener>(btnBackPack).onClick += _OnBtnBackPackClick;
        Pool.GetComponent<UIEventListener>(btnActivity).onClick += _OnBtnActivityClick;
        Pool.GetComponent<UIEventListener>(btnTask).onClick += _OnBtnTaskClick;
        Pool.GetComponent<UIEventListener>(btnSound).onClick += _OnBtnSoundClick;
        Pool.GetComponent<UIEventListener>(btnSystemSeting).onClick += _OnSystemSetingClick;
        Pool.GetComponent<UIEventListener>(btnMail).onClick += _OnClickBtnMail;
        Pool.GetComponent<UIEventListener>(_firstRechargeBtn).onClick += _OnClickFirstRechargeBtn;

        Pool.GetComponent<UIEventListener>(btnRecommondHero).onClick += _OnClickRecommondHero;
        Pool.GetComponent<UIEventListener>(btnSevenDayActivity).onClick += _OnClickBtnSevenDayActivity;
        Pool.GetComponent<UIEventListener>(_btnLimitedTime).onClick += _OnClickLimitedTime;

        Pool.GetComponent<WebChatPanel>(chat);

        // Both UPDATE_PLAYER listeners run on every player update, so the recommend-hero and
        // limited-time buttons both refresh on it. _Dispose removes these three subscriptions with
        // the same arguments.
        EventManager.AddListener<System.Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdate);
        EventManager.AddListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _ShowRecommondHero);
        EventManager.AddListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _ShowLimitedTimeHero);

        // Red-dot markers are refreshed before base._Init runs.
        UpdateRedbo();
        base._Init();

        // The sound sprite comes from Audio.musicActive here, and the effect switch is forced to
        // match the music switch.
        if (Audio.musicActive)
        {
            m_spSound.spriteName = SOUND_OPEN;
            Audio.sfxActive = true;
        }
        else
        {
            m_spSound.spriteName = SOUND_COLSE;
            Audio.sfxActive = false;
        }

        _ForceToRename();

        ShowShineShow();

        _ShowRecommondHero();

        // isFirstTime is static, so across all instances the right bar is shown from here only on
        // the first _Init.
        if(isFirstTime)
        {
            Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
            isFirstTime = false;
        }
    }

    /// <summary>
    /// The recommend-hero button needs player level 13 or more: level 12 hides it and 13 shows it.
    /// The icon row is then repacked, so that neighbours close the gap.
    /// </summary>
    private void _ShowRecommondHero()
    {
        bool isCanOperate = PlayerManager.me.playerLevel >= 13;
        btnRecommondHero.gameObject.SetActive(isCanOperate);
        UpdateIconPosition();
    }

    /// <summary>
    /// Hook from the base class after user info changes, so a level-up can reveal the
    /// recommend-hero button.
    /// </summary>
    protected override void _afterUpdateUserInfo()
    {
        _ShowRecommondHero();
    }

    /// <summary>
    /// The right bar is hidden before the panel opens, and then Top_Center_Bar is pushed.
    /// _UpdateState has no case for that state, so pushing it refreshes red dots and sound without
    /// changing which parts are visible.
    /// </summary>
    private void _OnClickBtnSevenDayActivity(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_SEVENDAY_ACTIVITY_PANEL");
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", State.Top_Center_Bar);
    }

    /// <summary>
    /// Only sends protocol 40001 with no payload. Any UI for the result is handled elsewhere.
    /// </summary>
    private void _OnClickLimitedTime(GameObject go)
    {
        Audio.PlayClickOk();
        ProtocolManager.instance.SendMessage(40001, null);
    }

    private void _OnClickRecommondHero(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_HERO_RECOMMONDPANEL");
    }

    private void _OnClickerWeiMamask(GameObject go)
    {
        erWeiMaShow.SetActive(false);
    }

    private void _OnClickerWeiMaCloseBtn(GameObject go)
    {
        erWeiMaShow.SetActive(false);
    }

    /// <summary>
    /// Clearing the flag keeps erWeiMaFx hidden on later UpdateRedbo calls, which reapply
    /// isFirstClickErWeiMa.
    /// </summary>
    private void _OnClickErWeiMaBtn(GameObject go)
    {
        isFirstClickErWeiMa = false;
        erWeiMaFx.SetActive(false);
        erWeiMaShow.SetActive(true);
    }

    /// <summary>
    /// Clearing the flag keeps the effect off when ShowShineShow runs again. Pushing
    /// Bar_DisableMenu hides bottom and chat while the first-recharge panel is open.
    /// </summary>
    private void _OnClickFirstRechargeBtn(GameObject go)
    {
        isFirstClickRecharge = false;
        _firstRechargeFx.SetActive(false);

        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", State.Bar_DisableMenu);
        Facade.Instance.SendNotification("SHOW_FIRSTRECHARGE_PANEL");
    }
    
    /// <summary>
    /// Removes the handlers and listeners added in _Init, then lets the base class clean up.
    /// </summary>
    protected override void _Dispose()
    {

        Pool.GetComponent<UIEventListener>(btnHero).onClick -= _OnBtnHeroClick;
        Pool.GetComponent<UIEventListener>(btnBackPack).onClick -= _OnBtnBackPackClick;
        Pool.GetComponent<UIEventListener>(btnActivity).onClick -= _OnBtnActivityClick;
        Pool.GetComponent<UIEventListener>(btnTask).onClick -= _OnBtnTaskClick;
        Pool.GetComponent<UIEventListener>(btnSound).onClick -= _OnBtnSoundClick;
        Pool.GetComponent<UIEventListener>(btnSystemSeting).onClick -= _OnSystemSetingClick;
        Pool.GetComponent<UIEventListener>(btnMail).onClick -= _OnClickBtnMail;
        Pool.GetComponent<UIEventListener>(btnRecommondHero).onClick -= _OnClickRecommondHero;
        Pool.GetComponent<UIEventListener>(btnSevenDayActivity).onClick -= _OnClickBtnSevenDayActivity;
        Pool.GetComponent<UIEventListener>(_btnLimitedTime).onClick -= _OnClickLimitedTime;
        EventManager.RemoveListener<System.Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdate);
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _ShowRecommondHero);
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _ShowLimitedTimeHero);
        base._Dispose();
    }

    /// <summary>
    /// Runs on EVENT_UPDATE_NEW_ACTIVITY. Each marker follows the manager's claimable check, and
    /// then the shine effect and the seven-day button are re-evaluated. Each of these repacks the
    /// icons.
    /// </summary>
    private void _OnActivityUpdate()
    {
        activityShow.gameObject.SetActive(NewActivityManager.instance.IsAnyNewActivityCanClaim());
        sevenActivityShow.gameObject.SetActive(NewActivityManager.instance.IsAnySevenActivityCanClaim());

        ShowShineShow();
        showSevenAcvityIcon();
    }

    static bool isFirstTime = true;
    /// <summary>
    /// The shine marker is active exactly when activityList holds an entry whose id is 1000,
    /// whatever that entry's state.
    /// </summary>
    public void ShowShineShow()
    {
        var data = NewActivityManager.instance.activityList.Find(h => h.id == 1000);
        if (data != null)
        {
            ShineShow.SetActive(true);
        }
        else
        {
            ShineShow.SetActive(false);
        }

        _firstRechargeFx.SetActive(isFirstClickRecharge);

        UpdateIconPosition();
    }

    /// <summary>
    /// Hides the seven-day button only when the elapsed value is strictly greater than the finish
    /// value. For example, with a finish value of 7, an elapsed value of 7 keeps it shown and 8
    /// hides it. Both values come from the managers in the same unit.
    /// </summary>
    private void showSevenAcvityIcon()
    {
        //已经开服的时间 
        int hasOpenServerDays = TimeManager.instance.systemTime - TimeManager.instance.OpenServerTime;
        int canShowEndDays = NewActivityManager.instance.GetSevenDayFinishTime();
        if (hasOpenServerDays > canShowEndDays)
        {
            btnSevenDayActivity.gameObject.SetActive(false);
        }
        else
        {
            btnSevenDayActivity.gameObject.SetActive(true);
        }
        UpdateIconPosition();
    }

    /// <summary>
    /// With an empty stack, the horn's current visibility is saved before any state can hide it, so
    /// that _UpdateState can restore it once the stack empties again. Every push adds one depth and
    /// one state together.
    /// </summary>
    public override void PushState(State state)
    {
        Log.Debug("--------push townui state--->" + state);

        if (_states.Count <= 0)
        {
            _bHornState = horn.activeSelf;
        }

        _depths.Add(AdjustPanelDepth());
        _states.Add(state);
        _UpdateState();
    }

    /// <summary>
    /// Each call refreshes red dots, reloads the sound flag from preferences and applies it to
    /// Audio, and then lays out the bar for the top state only.
    /// </summary>
    protected override void _UpdateState()
    {
        UpdateRedbo();
        UpdateSoundState();
        UpdateAudioInformation();

        if (_states.Count > 0)
        {
            switch (_states[_states.Count - 1])
            {
                // Menu bar shown, but chat and horn hidden.
                case State.Bar_Menu_DisableTask:
                    {
                        center.SetActive(true);
                        bottom.gameObject.SetActive(true);
                        chat.gameObject.SetActive(false);
                        horn.SetActive(false);
                    }
                    break;
                // Bottom menu, chat and horn hidden, and the hero object forced on.
                case State.Bar_DisableMenu:
                    {
                        center.SetActive(true);
                        bottom.gameObject.SetActive(false);
                        chat.gameObject.SetActive(false);
                        heroObject.gameObject.SetActive(true);
                        horn.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Empty stack: everything returns, and the horn goes back to the visibility saved by
            // PushState or CheckBackToTown, but only if _depths is also empty.
            center.SetActive(true);

            if (_depths.Count <= 0)
            {
                horn.SetActive(_bHornState);
            }

            heroObject.gameObject.SetActive(true);
            bottom.gameObject.SetActive(true);
            chat.gameObject.SetActive(true);
        }
    }

    private void _OnSystemSetingClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_SYSTEM_SETING");
    }

    /// <summary>
    /// Applies the flipped flag at once. The next _UpdateState reloads it from the "music_active"
    /// preference, so the change lasts only as far as that preference follows it.
    /// </summary>
    private void _OnBtnSoundClick(GameObject go)
    {
        m_bOpenSound = !m_bOpenSound;
        UpdateAudioInformation();
    }

    /// <summary>
    /// Same panel notification as the activity button, but with argument 2 instead of 1. The hero
    /// panel and backpack are closed first.
    /// </summary>
    private void _OnBtnTaskClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 2);
    }

    private void _OnBtnActivityClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 1);
    }

    private void _OnBtnBackPackClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("SHOW_BACKPACK");
    }

    private void _OnBtnHeroClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_HERO_PANEL");
    }

    /// <summary>
    /// Music and sound effects are always switched together, along with the sprite.
    /// </summary>
    private void UpdateAudioInformation()
    {
        if (m_bOpenSound)
        {
            m_spSound.spriteName = SOUND_OPEN;
            Audio.musicActive = true;
            Audio.sfxActive = true;
        }
        else
        {
            m_spSound.spriteName = SOUND_COLSE;
            Audio.musicActive = false;
            Audio.sfxActive = false;
        }
    }

    /// <summary>
    /// A missing "music_active" key counts as sound on. A stored 1 means on, and any other stored
    /// value means off.
    /// </summary>
    private void UpdateSoundState()
    {
        if (GamePrefs.HasKey("music_active"))
        {
            if (GamePrefs.GetInt("music_active") == 1)
            {
                m_bOpenSound = true;
            }
            else
            {
                m_bOpenSound = false;
            }

        }
        else
        {
            m_bOpenSound = true;
        }
    }

    void OnEnable()
    {
        base.OnEnable();
        // Red-dot markers may have changed while the bar was disabled, so they are recomputed each
        // time it is re-enabled.
        UpdateRedbo();
    }

    /// <summary>
    /// Each marker follows its manager's "can operate" check. erWeiMaFx is also reapplied here from
    /// its first-click flag before the icons are repacked.
    /// </summary>
    public void UpdateRedbo()
    {
        bool isOpenActivity = TaskManager.instance.CanActivityOperate();
        bool isOpenTask = TaskManager.instance.CanTaskOperate();
        bool isOpenHero = HeroManager.instance.CanOperate();
        bool isOpenSign = SignInManager.instance.isOperate;
        goShowActivity.gameObject.SetActive(isOpenActivity);
        goShowTask.gameObject.SetActive(isOpenTask);
        goShowHero.gameObject.SetActive(isOpenHero);
        goShowSign.gameObject.SetActive(isOpenSign);

        erWeiMaFx.SetActive(isFirstClickErWeiMa);
        UpdateIconPosition();
    }

    private void _OnClickBtnMail(GameObject go)
    {
        Audio.PlayClickOk();
        // The first click requests mail with protocol 19004 and sets isClickUpdate, instead of
        // opening the panel. Once GetDataOnce.hadGetData_mail is true, clicks open the panel
        // directly. This method never sets that flag itself.
        if (!GetDataOnce.hadGetData_mail)
        {
            ProtocolManager.instance.SendMessage(19004, null);
            MailManager.instance.isClickUpdate = true;
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_MAIL_PANEL");
        }
    }

    public void ShowNewPrivateChat(bool show)
    {
    }

    /// <summary>
    /// Saves the horn state as PushState does, re-applies the layout, and signals a return to the
    /// main scene only when no state is pushed, the camera is in TownNormal mode and no Panel is
    /// open.
    /// </summary>
    public override void CheckBackToTown()
    {
        if (_states.Count <= 0)
        {
            _bHornState = horn.activeSelf;
        }

        _UpdateState();
        if (_states.Count == 0 && CameraControl.instance.type == CameraData.Type.TownNormal && Panel.allPanels.Count == 0)
        {
            EventManager.instance.DispatchEvent("BACK_MAIN_SCENE", "BACK_MAIN_SCENE");
        }
    }

    /// <summary>
    /// Packs the active icons in a row starting at btnSignIn's current position, which is left
    /// unchanged. Each active icon takes the running x and keeps its own y, and then x advances by
    /// 70. For example, with sign-in at x 0, special activity hidden and charge active, charge goes
    /// to x 70 and an active first-recharge button to 140.
    /// </summary>
    protected override void UpdateIconPosition()
    {
        float iconPosShift = 70;
        Vector3 pos = btnSignIn.gameObject.transform.localPosition;

        if (btnSignIn.gameObject.activeSelf)
        {
            btnSignIn.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }

        if (btnSpecialActivity.gameObject.activeSelf)
        {
            pos.y = btnSpecialActivity.gameObject.transform.localPosition.y;
            btnSpecialActivity.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }

        if (btnCharge.gameObject.activeSelf)
        {
            pos.y = btnCharge.gameObject.transform.localPosition.y;
            btnCharge.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }

        if (_firstRechargeBtn.gameObject.activeSelf)
        {
            pos.y = _firstRechargeBtn.gameObject.transform.localPosition.y;
            _firstRechargeBtn.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }

        if (btnRecommondHero.gameObject.activeSelf)
        {
            pos.y = btnRecommondHero.gameObject.transform.localPosition.y;
            btnRecommondHero.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }

        if (btnSevenDayActivity.gameObject.activeSelf)
        {
            pos.y = btnSevenDayActivity.gameObject.transform.localPosition.y;
            btnSevenDayActivity.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }
        // This button takes the y of the previously placed icon, or of the sign-in button, instead
        // of its own.
        if (_btnLimitedTime.gameObject.activeSelf)
        {
            _btnLimitedTime.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }

        // Visibility is read from btnBindFacebook, but the faceBook object is the one moved.
        if (btnBindFacebook.gameObject.activeSelf)
        {
            pos.y = faceBook.gameObject.transform.localPosition.y;
            faceBook.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }
        if (_btnNobleEntry.gameObject.activeSelf)
        {
            pos.y = _btnNobleEntry.gameObject.transform.localPosition.y;
            _btnNobleEntry.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }
        if (_btnQzoneInvite.gameObject.activeSelf)
        {
            pos.y = _btnQzoneInvite.gameObject.transform.localPosition.y;
            _btnQzoneInvite.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }
        if (btnGrowthFund.gameObject.activeSelf)
        {
            pos.y = btnGrowthFund.gameObject.transform.localPosition.y;
            btnGrowthFund.gameObject.transform.localPosition = pos;
            pos.x += iconPosShift;
        }
    }

    /// <summary>
    /// The button follows the time manager's open check, and its red point follows
    /// GetDataOnce.login_limited_hero, whatever the button's own visibility.
    /// </summary>
    private void _ShowLimitedTimeHero()
    {
        if (TimeManager.instance.IsLimitedTimeHeroOpen())
        {
            _btnLimitedTime.gameObject.SetActive(true);
        }
        else
        {
            _btnLimitedTime.gameObject.SetActive(false);
        }
        limitedRedPoint.gameObject.SetActive(GetDataOnce.login_limited_hero);
        UpdateIconPosition();
    }

    private void _ForceToRename()
    {
        // Each flag is cleared before its panel is requested, so a later _Init does not open the
        // same rename panel again.
        if (PlayerManager.instance.isNeedForceToModifyTeamName)
        {
            PlayerManager.instance.isNeedForceToModifyTeamName = false;
            Facade.Instance.SendNotification("SHOW_FORCE_MODIFYING_PLAYERNAME_PANEL");
        }

        if (PlayerManager.instance.isNeedForceToModifyGuildName)
        {
            PlayerManager.instance.isNeedForceToModifyGuildName = false;
            Facade.Instance.SendNotification("SHOW_MODIFYING_GUILD_NAME_PANEL");
        }
    }
}





/// <summary>
/// PureMVC command that asks the server to start a treasure fight and, on success, launches the
/// battle module with both sides filled in.
/// </summary>
public class EnterTreasureCmd : PureMVC.Patterns.SimpleCommand
{
    Config.BookTurn _turn;
    List<int> _myHeros;
    GuildMercenaryData copyTeamMercenary;

    public EnterTreasureCmd() { }
    /// <summary>
    /// The request is sent only when the hero list for 13 exists and either has heroes or a
    /// mercenary is set. Otherwise only an error is logged. The listener is registered before Send,
    /// so the reply cannot arrive unhandled.
    /// </summary>
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        _myHeros = HeroManager.instance.GetTeamHeroIDs(13);

        // copyTeamMercenary is only assigned when the key exists, and stays null otherwise on a
        // fresh command.
        if (HeroManager.instance.mercenaryData.ContainsKey(13))
            copyTeamMercenary = HeroManager.instance.mercenaryData[13];

        if (_myHeros != null && (_myHeros.Count > 0 || copyTeamMercenary != null))
        {
            ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<NetProtocol.Treasure_FightDown>>(39005, _OnEnterTreasureFightComplete);
            ProtocolManager.Send(39005,
                new NetProtocol.Treasure_FightUp()
                {

                    myHeroList = _myHeros.ToArray(),
                    OppPlayerId = TreasureManager.Instance.plunderPlayerId,
                    mercenaryOwenerId = copyTeamMercenary == null ? 0 : copyTeamMercenary.mercenaryData.playerId,
                    mercenaryId = copyTeamMercenary == null ? 0 : copyTeamMercenary.mercenaryData.heroId
                }
            );
        }
        else
        {
            Debug.LogError("Enter Trensure fail");
        }
    }

    /// <summary>
    /// The listener is removed first, which makes the handler one-shot for each Execute.
    /// </summary>
    void _OnEnterTreasureFightComplete(int errCode, NetProtocol.Treasure_FightDown down = null)
    {
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction<NetProtocol.Treasure_FightDown>>(39005, _OnEnterTreasureFightComplete);

        if (errCode == 0)
        {
            // The fight factor is stored on TreasureManager, and the battle data is filled from
            // the local player for side 1 and from the reply for side 2.
            TreasureManager.Instance.fightResult = down.factor;
            MutualDotaData _dotaData = new MutualDotaData();

            _dotaData.playerFrame1 = PlayerManager.me.playerIconFrame;
            _dotaData.isSimulation = false;
            _dotaData.playerName1 = PlayerManager.me.playerName;
            _dotaData.playerName2 = down.playerName2;
            _dotaData.playerIcon1 = PlayerManager.me.playerIcon;
            _dotaData.playerIcon2 = down.playerIcon2;
            _dotaData.playerFrame2 = down.playerFrame2;
            _dotaData.playerlevel1 = (byte)PlayerManager.me.playerLevel;
            _dotaData.playerlevel2 = down.playerLevel2;
            _dotaData.isSimulation = false;
            _dotaData.type = DotaType.Snatch;
            _dotaData.id = 0;
            // The single background comes from the mine template of
            // TreasureManager.Instance.setMineId.
            _dotaData.bgs = new string[] { TPLManager.instance.GetMineById(TreasureManager.Instance.setMineId).bgs.ToString() };
            _dotaData.isAuto = false;

            #region 我方雇佣兵信息
            // The own side is the team heroes for 13, if any, followed by the mercenaries from the
            // reply, each converted through UpdateData.
            List<HeroData> mercenaryData = new List<HeroData>();
            List<HeroData> teamHeroData = HeroManager.instance.GetTeamHeroData(13);
            if (teamHeroData != null)
                mercenaryData.AddRange(teamHeroData);

            for (int i = 0; i < down.mercenaries.Length; i++) { mercenaryData.Add(HeroManager.instance.UpdateData(down.mercenaries[i])); }
            _dotaData.dotaMyData = mercenaryData;

            // Saved treasure hp and mp are looked up under "ownerID_tplID". For example, owner 5
            // with template 102 gives "5_102". A hit carries those values over, and a miss gives a
            // fresh OtherDotaData.
            for (int i = 0; i < _dotaData.dotaMyData.Count; i++)
            {
                if (HeroManager.instance.TreasureHeroData.ContainsKey(_dotaData.dotaMyData[i].dynamicData.ownerID + "_" + _dotaData.dotaMyData[i].tplID))
                {
                    _dotaData.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData()
                    {
                        hp = HeroManager.instance.TreasureHeroData[_dotaData.dotaMyData[i].dynamicData.ownerID + "_" + _dotaData.dotaMyData[i].tplID].heroHp,
                        mp = HeroManager.instance.TreasureHeroData[_dotaData.dotaMyData[i].dynamicData.ownerID + "_" + _dotaData.dotaMyData[i].tplID].heroMp
                    };
                }
                else
                    _dotaData.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData();
            }
            #endregion

            #region 对方雇佣兵信息
            // The opponents form one wave, held as the only inner list of dotaOppData.
            _dotaData.dotaOppData = new List<List<HeroData>>();
            _dotaData.dotaOppData.Add(new List<HeroData>());
            foreach (NetProtocol.TreasureOppheroes h in down.opp_heroes)
            {
                // Each opponent starts from a template clone and gets level, grade, star, skin and
                // hp values from the reply.
                HeroData d = HeroManager.instance.GetHeroDataClone(h.hero_id);
                d.dynamicData = new HeroDynamicData()
                {
                    ownerID = h.hero_player_id,
                    tplID = h.hero_id,
                    grade = h.hero_grade,
                    star = h.hero_star,
                    level = h.hero_lv,
                    UseSkin = h.skinID,
                    other = new HeroDynamicData.OtherDotaData()
                    {
                        hp = h.hero_hp,
                        maxHp = h.hero_max_hp,
                        mp = h.hero_mp
                    }

                };
                // The factor is reassigned on every pass with the same reply value.
                _dotaData.factor = down.factor;
                // Opponents whose hp is 0 are left out of the wave. For example, if two of three
                // opponents have 0 hp, only one joins.
                if (d.dynamicData.other.hp != 0)
                    _dotaData.dotaOppData[0].Add(d);
            }
            #endregion

            // Starts the battle by passing the assembled data to DotaModule as an additional
            // module.
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _dotaData);
        }
        else
        {

        }
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction<NetProtocol.Treasure_FightDown>>(39005, _OnEnterTreasureFightComplete);
    }
}
