/*
 * Drives the town screen's top bar, which shows the player's name, level, icon, VIP tier, coins,
 * diamonds, stamina, sign-in month and the mail, month-card, guild, growth-fund and social
 * buttons. Awake attaches child controllers and records the panel depth. _Init wires the click
 * handlers, event listeners and one protocol listener, and fills the labels; _Dispose removes most
 * of those subscriptions. Overlays push and pop a State stack whose parallel depth list also
 * decides whether the horn banner may appear. Subclasses fill in the virtual hooks such as
 * _UpdateState, _afterUpdateUserInfo and _UpdateHotArea.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Basic;
using Basic.Managers;
using NetProtocol;
using TORTARA.Data;
using SYVOLIAAssets.Scripts.TORTARA.Modules.Growth;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Facebook;

public class TownUIBase : Panel
{
    private Layout_TownUIBase _mTheLayout;
    /// <summary>
    /// Looks up the layout component on first access and caches it, so later widget getters skip
    /// the GetComponent call.
    /// </summary>
    private Layout_TownUIBase _theLayout
    {
        get
        {
            if (_mTheLayout == null)
            {
                _mTheLayout = GetComponent<Layout_TownUIBase>();
            }

            return _mTheLayout;
        }
    }

    /// <summary>
    /// Layout modes that overlays push onto the town UI; None is what GetCurrentState returns when
    /// the stack is empty.
    /// </summary>
    public enum State
    {
        None,
        Bar_Menu_DisableTask,
        Bar_DisableMenu,
        Top_Center_Bar
    }

    /// <summary>
    /// _states and _depths act as parallel stacks: PushState adds to both and PopState removes the
    /// last entry of each, so their counts stay equal.
    /// </summary>
    protected List<State> _states = new List<State>();
    protected List<int> _depths = new List<int>();
    public TownUIBase() { }
    public GameObject monthCardTipsShow { get { return _theLayout.MonthCardTipsShow; } }
    public UILabel MonthCardTipsLabel { get { return _theLayout.MonthCardTipsLabel; } }
    public UILabel MouthCardLabel { get { return _theLayout.MouthCardLabel; } }
    public GameObject horn { get { return _theLayout.horn; } }

    public UIButton btnSignIn { get { return _theLayout.btnSignIn; } }
    public UIButton btnBindFacebook { get { return _theLayout.btnBindFacebook; } }
    public GameObject heroObject { get { return _theLayout.heroObject; } }
    public GameObject center { get { return _theLayout.center; } }
    public UILabel txtPlayerCoin { get { return _theLayout.txtPlayerCoin; } }
    public UILabel txtPlayerDiamond { get { return _theLayout.txtPlayerDiamond; } }
    public UILabel txtPlayerPhysicalStrength { get { return _theLayout.txtPlayerPhysicalStrength; } }
    public UILabel txtPlayerLevel { get { return _theLayout.txtPlayerLevel; } }
    public UILabel txtPlayerName { get { return _theLayout.txtPlayerName; } }
    public GameObject goVIPParent { get { return _theLayout.goVIPParent; } }
    public UILabel vipLevel { get { return _theLayout.vipLevel; } }
    public UIButton vip { get { return _theLayout.vip; } }
    public UISprite pngPlayerIcon { get { return _theLayout.pngPlayerIcon; } }
    public UISprite pngPlayerIconFrame { get { return _theLayout.pngPlayerIconFrame; } }
    public UILabel txtSignMonth { get { return _theLayout.txtSignMonth; } }
    public GameObject showMailIn { get { return _theLayout.showMailIn; } }
    public GameObject monthCardBtn { get { return _theLayout.monthCardBtn; } }
    public GameObject guildBtn { get { return _theLayout.guildBtn; } }
    public UIButton btnGrowthFund { get { return _theLayout.btnGrowthFund; } }
    public UISprite imgGrowthFundRedhot { get { return _theLayout.imgGrowthFundRedhot; } }

    private string MAIN_DOWN = "main_down_button";
    private string MAIN_UP = "main_up_button";
    protected UIPanel _panel;

    /// <summary>
    /// Returning true tells the Panel base to apply its own depth handling to this panel.
    /// </summary>
    protected override bool _fixDepth { get { return true; } }

    protected void OnEnable()
    {
        base.OnEnable();
        // The coroutine is started by name so that _Dispose can stop it with the same string; the
        // base version yields nothing, so it only matters when a subclass overrides it.
        StartCoroutine("_UpdateHotArea");
    }

    protected void Awake()
    {
        base.Awake();
        _panel = GetComponent<UIPanel>();
        Pool.GetComponent<HornPanel>(horn);

        // Keeps the panel depth from scene setup so subclasses can restore or offset from it after
        // overlays change depths.
        _baseDepth = _panel.depth;

        // Each controller is added at runtime to a child found by component type or by name; if
        // the prefab lacks one of these children, the dereference fails during Awake.
        Layout_TownTopBar layout_toptor = GetComponentInChildren<Layout_TownTopBar>();
        layout_toptor.gameObject.AddComponent<TownTopBar>();
        Transform uiHandle1 = UIUtil.GetChildByName<Transform>(this.gameObject, "group_phy_strength", true);
        uiHandle1.gameObject.AddComponent<PhyStrengthUpdateControl>();
        // 体力框控制脚本
        Layout_PhyStrengthHintControl uiHandle3 = UIUtil.GetChildByName<Layout_PhyStrengthHintControl>(this.gameObject, "group_phy_strength_hint", true);        
        uiHandle3.gameObject.AddComponent<PhyStrengthHintControl>();

    }
    protected override void _Init()
    {
        // monthCardBtn, guildBtn and vip are subscribed here but not in _Dispose, so this method
        // must run only once per instance or those handlers stack up.
        Pool.GetComponent<UIEventListener>(monthCardBtn).onClick += _OnClickMonthCardBtn;
        Pool.GetComponent<UIEventListener>(monthCardBtn).onPress += _OnPressMonthCardBtn;   
        Pool.GetComponent<UIEventListener>(guildBtn).onClick += _OnClickGuildBtn;
        Pool.GetComponent<UIEventListener>(vip.gameObject).onClick += _OnClickVip;
        Pool.GetComponent<UIEventListener>(pngPlayerIcon).onClick += _OnClickBtnPlayerInfo;
        Pool.GetComponent<UIEventListener>(btnSignIn).onClick += _OnClickSignIn;
        Pool.GetComponent<UIEventListener>(btnGrowthFund).onClick += _OnClickBtnGrowthFund;
        Pool.GetComponent<UIEventListener>(btnBindFacebook).onClick += _OnClickBindFacebook;
        // UpdateInfo may detach the month-card click handler right after it is attached here, when
        // the month card is still active.
        UpdateInfo();
        UpdatePlayerInfo();
        UpdateSignMonth();
        _isPop = false;

        // UPDATE_PLAYER is heard twice so that the common labels and the subclass hook
        // _afterUpdateUserInfo are both refreshed.
        EventManager.AddListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, UpdatePlayerInfo);
        EventManager.AddListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, UpdateInfo);

        EventManager.AddListener<System.Action>(HornManager.instance, HornManager.SYSTEM_NOTICE, _OnHornGetData);
        EventManager.AddListener<System.Action>(SignInManager.instance, SignInManager.UPDATESIGNINSHOW, _UpdateSignShow);
        EventManager.AddListener<System.Action>(MailManager.instance, MailManager.UPDATE_MAILS, _OnMailUpdate);
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<UpdatePhysicalStrength>>(64016, _OnGetPhysicalStrength);

        Audio.PlayBGM();

        // Shows the mail marker from the login-time flag until MailManager reports an update.
        showMailIn.gameObject.SetActive(GetDataOnce.login_mail);
       // Runs after UpdateSignMonth, so at init the month computed from server time replaces any
       // month taken from the sign-in proxy.
       _setSignInMonth();
       CheckShowGrowthFund();
    }

    /// <summary>
    /// Builds the current month in a fixed UTC+8 offset by starting from the epoch shifted eight
    /// hours and adding the server time as seconds. For example, a server time of 0 gives
    /// 1970-01-01 08:00, month 1, and 2,678,400 seconds (31 days) gives February.
    /// </summary>
    private void _setSignInMonth()
    {
        // 2018/8/30 对于月份更靠谱的值，先进行 8时区 运算
        System.DateTime mTime = new System.DateTime(1970, 1, 1, 8, 0, 0, 0);
        long mBaseZeroTickTime = mTime.Ticks; // 获得基准时间点的Tick值
        long mTimeTick = mBaseZeroTickTime + TimeManager.instance.GetTimeServerTime(0) * TimeSpan.TicksPerSecond;//根据传来的时间-基准时间的Tick值+现在的Tick值=现在时间的Tick值
        DateTime gMTTime = new System.DateTime(mTimeTick);//然后利用DateTime函数的构造函数得到现在的时间
        txtSignMonth.text = gMTTime.Month.ToString();
    }

    void _OnPressMonthCardBtn(GameObject go, bool isPress)
    {
        // Shows the tooltip only while pressed and only if the month card still has time left;
        // releasing the button always hides it.
        if (isPress)
        {
            // The negated interval is taken as the seconds left before vipTime; a zero or negative
            // value means it has expired, and no tooltip appears.
            if (-TimeManager.instance.GetTimeInterval(PlayerManager.instance.player.vipTime) > 0)
            {
                // Converts the remaining seconds to days by dividing by 86400; for example, 172800
                // seconds shows 2.
                MonthCardTipsLabel.text = Basic.Managers.OTManager.instance.GetOT("mouthCardDay", new string[] { (-TimeManager.instance.GetTimeInterval(PlayerManager.instance.player.vipTime) / 86400).ToString() });
                MouthCardLabel.text = Basic.Managers.OTManager.instance.GetOT("mouthCardText");
                monthCardTipsShow.SetActive(true);
            }


        }
        else
        {
            monthCardTipsShow.SetActive(false);
        }


    }

    void _OnClickMonthCardBtn(GameObject go)
    {
        // Only reachable while the card is inactive, because UpdateInfo removes this handler when
        // vipTime has not yet passed.
        Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
    }

    void _OnClickGuildBtn(GameObject go)
    {
        // Below the configured level the button only shows a hint with the required level; the
        // guild module is not opened.
        if(PlayerManager.me.playerLevel<PlayerManager.instance.showGuildLevel)
        {
            Hint.Show(OTManager.Get("town_open_limit", new[] { PlayerManager.instance.showGuildLevel.ToString() }));
        }
        else
        {
            Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
            ModuleManager.instance.AddAdditionalModule(typeof(GuildModule));
        }

    }

    void _OnClickVip(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_DIAMONDSHOP_VIP");
    }

    protected void _OnMailUpdate()
    {
        if (MailManager.instance.isHaveReadableMail)
        {
            showMailIn.gameObject.SetActive(true);
        }
        else
       showMailIn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Not wired to any button in this class; subclasses can attach it to open the right-hand town
    /// bar.
    /// </summary>
    protected void _OnClickRightTownBar(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
    }

    /// <summary>
    /// Guards against starting a second bind or login flow while one is pending; every branch that
    /// finishes at once, and both login callbacks, clear it.
    /// </summary>
    private bool _isOnClickBindFacebook;

    void _OnClickBindFacebook(GameObject go)
    {
        Audio.PlayClickOk();
        // The right bar is hidden before the guard check, so repeated taps still close it even
        // when they are ignored.
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        if (_isOnClickBindFacebook)
        {
            return;
        }
        _isOnClickBindFacebook = true;
        // On this platform value the social panel opens directly, with no Facebook check.
        if (((int)GameConfig.PLATFORM) == 20000000)
        {
            Facade.Instance.SendNotification("SHOW_SOCIAL_PANEL");
            _isOnClickBindFacebook = false;
        } 
        else
        { 
        Debug.Log("BINDED is: ---------> 1 " + GamePrefs.GetInt("fb_BINDED"));
        // The saved fb_BINDED value picks the flow: 0 asks for binding, 1 checks that the
        // logged-in Facebook account matches the bound one, and any other value just clears the
        // guard.
        if (GamePrefs.GetInt("fb_BINDED") == 0)
        {
            Debug.Log("BINDED is: ---------> 2 ");
            Facade.Instance.SendNotification("FACEBOOK_BIND");
                _isOnClickBindFacebook = false;
            }
        else if (GamePrefs.GetInt("fb_BINDED") == 1)
        {
            Debug.Log("BINDED is: ---------> 3 ");
                // If Facebook is not logged in, a login is started and the result arrives in one
                // of the two handlers below, which clear the guard.
                if (!(FaceBookHelper.instance as FaceBookHelper).IsFaceBookLoginSuccess())
                {
                    SDKHelper.instance.SetLoginHandler(_AndroidFaceBookBindingLogin, _AndroidFaceBookBindingLoginFail);
                    (FaceBookHelper.instance as FaceBookHelper).FaceBookLogin();
                }
                else
                {
                    string userName = SDKHelper.instance.GetUserInfo().id;
                    Debug.Log(" ========= Android : user name : " + userName + " fbBindedUserId : " + AccountManager.instance.fbBindedUserId);
                    // A different Facebook account is logged in, so a fresh login is started; the
                    // result is checked again in _AndroidFaceBookBindingLogin.
                    if (userName.Equals(AccountManager.instance.fbBindedUserId))
                    {
                        Facade.Instance.SendNotification("SHOW_SOCIAL_PANEL");
                        _isOnClickBindFacebook = false;
                    }
                    else
                    {
                        SDKHelper.instance.SetLoginHandler(_AndroidFaceBookBindingLogin, _AndroidFaceBookBindingLoginFail);
                        (FaceBookHelper.instance as FaceBookHelper).FaceBookLogin();
                    }
                }
        }
        else
        {
            _isOnClickBindFacebook = false;
        }
        }
    }

    /// <summary>
    /// Clears the guard and unregisters both handlers so a later, unrelated login does not run this
    /// binding logic.
    /// </summary>
    private void _AndroidFaceBookBindingLoginFail()
    {
        _isOnClickBindFacebook = false;
        SDKHelper.instance.SetLoginHandler(null, null);
    }

    /// <summary>
    /// After a successful SDK login, opens the social panel only if the Facebook id equals the
    /// bound id; otherwise it hints that the bound account must be used.
    /// </summary>
    private void _AndroidFaceBookBindingLogin()
    {
        _isOnClickBindFacebook = false;
        SDKHelper.instance.SetLoginHandler(null, null);

        string userName = SDKHelper.instance.GetUserInfo().id;
        if (userName.Equals(AccountManager.instance.fbBindedUserId))
        {
            Debug.Log("Android BINDED is: ---------> 5.3 ");
            Facade.Instance.SendNotification("SHOW_SOCIAL_PANEL");
        }
        else
        {
            Debug.Log("Android BINDED is: ---------> 5.4 ");
            Hint.Show(OTManager.Get("youShouldLoginWithBindedAccount"));
        }

        Debug.Log("Run in _name is: ------->" + userName);
    }

    /// <summary>
    /// Callback for a login made through the Facebook SDK; when logged in, it requests the MEINFO
    /// graph path so that GetFBNameCallBack can compare ids.
    /// </summary>
    void LoginCallBack(FBResult result)
    {
        _isOnClickBindFacebook = false;
        Debug.Log("BINDED is: ---------> 3.1 ");
        if (FB.IsLoggedIn)
        {
            Debug.Log("BINDED is: ---------> 4 ");
            FB.API(MEINFO, Facebook.HttpMethod.GET, GetFBNameCallBack);
        }
    }

    /// <summary>
    /// Reads the "id" field from the JSON graph response and applies the same bound-account check
    /// as _AndroidFaceBookBindingLogin; on a request error it only logs.
    /// </summary>
    void GetFBNameCallBack(FBResult result)
    {
        Debug.Log("BINDED is: ---------> 5 ");
        if (result.Error != null)
        {
            Debug.Log("AccountManager result.Error -------->" + result.Error);
            return;
        }

        Debug.Log("Run in AccountManager GetFBNameCallBack ------->" + result.Text);
        var dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        string _name = (string)dict["id"];
        Debug.Log("BINDED is: ---------> 5.1 " + _name);
        Debug.Log("BINDED is: ---------> 5.2 " + AccountManager.instance.fbBindedUserId);
        if (_name.Equals(AccountManager.instance.fbBindedUserId))
        {
            Debug.Log("BINDED is: ---------> 5.3 ");
            Facade.Instance.SendNotification("SHOW_SOCIAL_PANEL");
        }
        else
        {
            Debug.Log("BINDED is: ---------> 5.4 ");
            Hint.Show(OTManager.Get("youShouldLoginWithBindedAccount"));
        }

        Debug.Log("Run in _name is: ------->" + _name);
    }

    void _OnHornGetData()
    {
        // The horn is shown only while no overlay state is pushed; _bHornState records that a
        // notice arrived, so a subclass can show it once the stack empties.
        if (_depths.Count <= 0)
        {
            horn.SetActive(true);
        }

        _bHornState = true;
    }

    protected bool _bHornState = false;

    /// <summary>
    /// The payload is read only when errCode is 0; on any other code the label is left unchanged.
    /// </summary>
    void _OnGetPhysicalStrength(int errCode, UpdatePhysicalStrength down = null)
    {
        if (errCode == 0)
        {
            int count = down.physicalStrength;
            int max = PlayerManager.me.playerMaxPhysicalStrength;
            // Stamina above the cap is wrapped in an NGUI color tag; for example, 120 of max 100
            // becomes "[03e2fc]120[-]/100", and 80 of 100 stays plain as "80/100".
            if (count > max)
            {
                txtPlayerPhysicalStrength.text = "[03e2fc]" + count.ToString() + 
                    "[-]/" + max.ToString();
            }
            else
            {
                txtPlayerPhysicalStrength.text = count.ToString() + 
                    "/" + max.ToString();
            }
        }
    }

    /// <summary>
    /// Uses the month from the sign-in proxy's daily data when the proxy and its data exist;
    /// otherwise the label keeps its current text.
    /// </summary>
    public void UpdateSignMonth()
    {
        var sp = Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        if (sp != null)
        {
            if (sp.dailySignData != null)
            {
                
                txtSignMonth.text = sp.dailySignData.month.ToString();
            }
        }
    }

    public void UpdatePlayerInfo()
    {
        // Public entry point for UPDATE_PLAYER; the real work is left to subclasses through the
        // hook.
        _afterUpdateUserInfo();
    }

    public void UpdateInfo()
    {
        var me = PlayerManager.me;
        txtPlayerName.text = me.playerName;
        txtPlayerLevel.text = me.playerLevel.ToString();

        // The frame sprite changes only when the frame id resolves to a goods entity; otherwise
        // the previous sprite stays.
        GoodsEntity e = ItemManager.instance.GetGoodsEntity(me.playerIconFrame);
        if (e != null)
        {
            pngPlayerIconFrame.spriteName = e.icon;
        }

        UIUtil.SetPlayerIconSprite(pngPlayerIcon, me.playerIcon.ToString());
        if (goVIPParent != null)
        {
            // The VIP group is hidden only for negative VIP levels; level 0 is shown grayed out
            // and positive levels are shown in full color.
            goVIPParent.SetActive((PlayerManager.me.playerVipLevel >= 0));
        }
        if (PlayerManager.me.playerVipLevel == 0)
        {
            vipLevel.text = PlayerManager.me.playerVipLevel.ToString();
            vipLevel.color = new Color32(186, 186, 186, 255);
            vipLevel.effectColor = new Color32(0, 0, 0, 63);
            UIUtil.SetButtonColor(vip, UIUtil.GrayColor);
        }
        else if (PlayerManager.me.playerVipLevel > 0)
        {
            vipLevel.text = PlayerManager.me.playerVipLevel.ToString();
            vipLevel.color = new Color32(255, 255, 255, 255);
            vipLevel.effectColor = new Color32(17, 0, 109, 255);
            UIUtil.SetButtonColor(vip, Color.white);
        }
        // A vipTime at or after the server's current time means the month card is active. The
        // button turns white and loses its shop-opening click, while the press tooltip stays. An
        // expired card keeps the click and is grayed.
        if (PlayerManager.instance.player.vipTime >= TimeManager.instance.GetTimeServerTime(0))
        {
            Pool.GetComponent<UIEventListener>(monthCardBtn).onClick -= _OnClickMonthCardBtn;
            UIUtil.SetButtonColor(monthCardBtn.GetComponent<UIButton>(), Color.white);
        }
        else
        {
            UIUtil.SetButtonColor(monthCardBtn.GetComponent<UIButton>(), UIUtil.GrayColor);
        }
        // The guild button is grayed when the player has no guild but stays clickable;
        // _OnClickGuildBtn only checks the level.
        if (!GuildManager.instance.IsHaveGuild)
        {
            UIUtil.SetButtonColor(guildBtn.GetComponent<UIButton>(), UIUtil.GrayColor);
        }
        else
        {
            UIUtil.SetButtonColor(guildBtn.GetComponent<UIButton>(), Color.white);
        }
    }
    public void UpdateTownModule()
    {
    }

    void _OnClickBtnPlayerInfo(GameObject go)
    {
        Audio.PlayClickOk();

        Facade.Instance.SendNotification("SHOW_PLAYER_PANEL");
    }

    void _OnClickSignIn(GameObject go)
    {
        // If the day-sign data has not been fetched, this requests it and sets isClickUpdate; the
        // panel itself is not opened here.
        if (GetDataOnce.hadGetData_day_sign == false)
        {
           ProtocolManager.instance.SendMessage((int)ProtocolId.C17002_DayActivityInfo);
           SignInManager.instance.isClickUpdate = true;
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_SIGNIN_PANEL");
        }
        Audio.PlayClickOk();
    }

    /// <summary>
    /// Stops the coroutine started in OnEnable and removes the listeners added in _Init, including
    /// the protocol listener.
    /// </summary>
    protected override void _Dispose()
    {
        StopCoroutine("_UpdateHotArea");
        Pool.GetComponent<UIEventListener>(pngPlayerIcon).onClick -= _OnClickBtnPlayerInfo;
        Pool.GetComponent<UIEventListener>(btnSignIn).onClick -= _OnClickSignIn;
        Pool.GetComponent<UIEventListener>(btnGrowthFund).onClick -= _OnClickBtnGrowthFund;
        Pool.GetComponent<UIEventListener>(btnBindFacebook).onClick -= _OnClickBindFacebook;
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, UpdatePlayerInfo);
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, UpdateInfo);

        EventManager.RemoveListener<System.Action>(HornManager.instance, HornManager.SYSTEM_NOTICE, _OnHornGetData);
        EventManager.RemoveListener<System.Action>(SignInManager.instance, SignInManager.UPDATESIGNINSHOW, _UpdateSignShow);
        EventManager.RemoveListener<System.Action>(MailManager.instance, MailManager.UPDATE_MAILS, _OnMailUpdate);
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction<UpdatePhysicalStrength>>(64016, _OnGetPhysicalStrength);
    }
    protected virtual void _afterUpdateUserInfo()
    {
    }
    protected virtual void _UpdateSignShow()
    {
    }
    /// <summary>
    /// Graph API path requested in LoginCallBack to get the logged-in user's id.
    /// </summary>
    protected const string MEINFO = "/v2.2/me";

    /// <summary>
    /// Refreshes only the coin and diamond labels, which the other update methods here do not
    /// touch.
    /// </summary>
    public void UpdateContent()
    {
        txtPlayerCoin.text = PlayerManager.me.playerCoin.ToString();
        txtPlayerDiamond.text = PlayerManager.me.playerDiamond.ToString();

    }

    /// <summary>
    /// Same formatting as _OnGetPhysicalStrength, but it reads the stamina cached on the player
    /// instead of a server message.
    /// </summary>
    public void UpdatePs()
    {
        int count = PlayerManager.me.playerPhysicalStrength;
        int max = PlayerManager.me.playerMaxPhysicalStrength;
        if (count > max)
        {
            txtPlayerPhysicalStrength.text = "[03e2fc]" + count.ToString() + "[-]/" + max.ToString();
        }
        else
        {
            txtPlayerPhysicalStrength.text = count.ToString() + "/" + max.ToString();
        }

    }
    bool _isPop;
    /// <summary>
    /// Flips _isPop on each finished tween, so its value depends on the tweens finishing in
    /// open/close pairs after the reset in _Init.
    /// </summary>
    public void OnTweenUIlistFinish()
    {
        _isPop = !_isPop;
    }

    /// <summary>
    /// Records the depth returned by AdjustPanelDepth together with the state, then lets subclasses
    /// re-layout through _UpdateState.
    /// </summary>
    public virtual void PushState(State state)
    {
        _depths.Add(base.AdjustPanelDepth());
        _states.Add(state);
        _UpdateState();
    }

    /// <summary>
    /// Pops only when the given state is on top; a mismatched or empty pop is ignored, so overlays
    /// must pop in reverse order of their pushes.
    /// </summary>
    public void PopState(State state)
    {
        Log.Debug("--------pop townui state--->" + state);
        if (_states.Count < 1)
            return;

        if (_states[_states.Count - 1] != state)
            return;

        _states.RemoveAt(_states.Count - 1);
        _depths.RemoveAt(_depths.Count - 1);
        _UpdateState();
        // Once the last state is gone, the camera has no hero and no panels are open, this
        // dispatches the event to return to the main scene.
        if (_states.Count == 0 && CameraControl.instance.type == CameraData.Type.NoHero && Panel.allPanels.Count == 0)
            EventManager.instance.DispatchEvent(CameraControl.BACK_MAIN_SCENE, CameraControl.BACK_MAIN_SCENE);
    }
    public State GetCurrentState()
    {
        if (_states.Count > 0)
            return _states[_states.Count - 1];
        return State.None;
    }

    protected virtual void _UpdateState()
    {
    }
    /// <summary>
    /// Resolved once when the instance is constructed, so it holds whatever HeroProxy the facade
    /// has registered at that moment.
    /// </summary>
    private HeroProxy proxy =
        Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;

    HeroProxy.FilterType _filterType;
    protected int _baseDepth;

    protected virtual IEnumerator _UpdateHotArea() { yield break; }

    /// <summary>
    /// Re-applies the layout and performs the same return-to-main-scene check as PopState without
    /// changing the stack.
    /// </summary>
    public virtual void CheckBackToTown()
    {
        _UpdateState();
        if (_states.Count == 0 && CameraControl.instance.type == CameraData.Type.NoHero && Panel.allPanels.Count == 0)
            EventManager.instance.DispatchEvent(CameraControl.BACK_MAIN_SCENE, CameraControl.BACK_MAIN_SCENE);
    }

    protected virtual void _ShowToturial()
    { }

    protected virtual void UpdateIconPosition()
    {
    }

    void _OnClickBtnGrowthFund(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_GROWTH_FUND_PANEL");
    }

    public GrowthFundProxy growthFundProxy
    {
        get { return Facade.Instance.RetrieveProxy(GrowthFundProxy.NAME) as GrowthFundProxy; }
    }

    /// <summary>
    /// The button shows while the player is below fund_1's maximum_level. At or above it, the
    /// button stays only if fund_1 was bought and some reward in fund_1 or fund_2 is still
    /// unclaimed.
    /// </summary>
    public void CheckShowGrowthFund()
    {
        // Relies on the template table containing a fund_1 entry; tplItemFund is used without a
        // null check.
        GrowthFundTplItem tplItemFund = Array.Find(TPLManager.instance.growthFundTplItems,
            it => { return it.id == (int)GrowthFundType.fund_1; });
        if (PlayerManager.me.playerLevel < tplItemFund.maximum_level)
        {
            if (!btnGrowthFund.gameObject.activeSelf)
            {
                btnGrowthFund.gameObject.SetActive(true);
            }
        }
        else
        {
            bool bFund1 = growthFundProxy.HasBoughtFund(GrowthFundType.fund_1);
            if (!bFund1)
            {
                btnGrowthFund.gameObject.SetActive(false);
            }
            else
            {
                GrowthFundTplItem tplItemFund2 = Array.Find(TPLManager.instance.growthFundTplItems,
                    it => { return it.id == (int)GrowthFundType.fund_2; });
                List<int> levelList1 = new List<int>();
                List<int> levelList2 = new List<int>();
                // Collects every reward level of both funds, reached or not, so the button hides
                // only when all rewards of both funds are claimed.
                for (int i = 0; i < tplItemFund.rewards.Length; i++)
                {
                    levelList1.Add(tplItemFund.rewards[i].level);
                }
                for (int i = 0; i < tplItemFund2.rewards.Length; i++)
                {
                    levelList2.Add(tplItemFund2.rewards[i].level);
                }
                if (growthFundProxy.HaveGottenFundRewardAll(GrowthFundType.fund_1, levelList1.ToArray()) &&
                    growthFundProxy.HaveGottenFundRewardAll(GrowthFundType.fund_2, levelList2.ToArray()))
                {
                    btnGrowthFund.gameObject.SetActive(false);
                }
                else
                {
                    btnGrowthFund.gameObject.SetActive(true);
                }
            }
        }
        // Called on every path so that subclasses can reposition icons after the button's
        // visibility changes.
        UpdateIconPosition();
    }

    /// <summary>
    /// Lights the red dot when a bought fund has an unclaimed reward at or below the player's
    /// level. fund_2 is checked only when fund_1 is bought and all of its reached rewards are
    /// claimed.
    /// </summary>
    protected void UpdateGrowthFundRedhot()
    {
        bool bFund1 = growthFundProxy.HasBoughtFund(GrowthFundType.fund_1);
        if (bFund1)
        {
            GrowthFundTplItem tplItemFund = Array.Find(TPLManager.instance.growthFundTplItems,
            it => { return it.id == (int)GrowthFundType.fund_1; });
            List<int> levelList1 = new List<int>();
            // Only rewards the player has reached count; for example, rewards at levels 10, 20 and
            // 30 with the player at level 25 give the list [10, 20].
            for (int i = 0; i < tplItemFund.rewards.Length; i++)
            {
                if (tplItemFund.rewards[i].level <= PlayerManager.me.playerLevel)
                {
                    levelList1.Add(tplItemFund.rewards[i].level);
                }
            }
            if (!growthFundProxy.HaveGottenFundRewardAll(GrowthFundType.fund_1, levelList1.ToArray()))
            {
                imgGrowthFundRedhot.gameObject.SetActive(true);
            }
            else
            {
                bool bFund2 = growthFundProxy.HasBoughtFund(GrowthFundType.fund_2);
                if (bFund2)
                {
                    GrowthFundTplItem tplItemFund2 = Array.Find(TPLManager.instance.growthFundTplItems,
                    it => { return it.id == (int)GrowthFundType.fund_2; });
                    List<int> levelList2 = new List<int>();
                    for (int i = 0; i < tplItemFund2.rewards.Length; i++)
                    {
                        if (tplItemFund2.rewards[i].level <= PlayerManager.me.playerLevel)
                        {
                            levelList2.Add(tplItemFund2.rewards[i].level);
                        }
                    }
                    if (!growthFundProxy.HaveGottenFundRewardAll(GrowthFundType.fund_2, levelList2.ToArray()))
                    {
                        imgGrowthFundRedhot.gameObject.SetActive(true);
                    }
                    else
                    {
                        imgGrowthFundRedhot.gameObject.SetActive(false);
                    }
                }
                else
                {
                    imgGrowthFundRedhot.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            imgGrowthFundRedhot.gameObject.SetActive(false);
        }
    }
}
