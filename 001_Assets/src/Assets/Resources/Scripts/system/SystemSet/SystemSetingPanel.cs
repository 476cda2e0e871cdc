/*
 * Settings panel that shows sound and notification-reminder toggles and opens the exchange,
 * invitation and language screens. _Init reads the sound preference, wires the button clicks and
 * loads reminder states from the player's jpushFlag bits. Each toggle flips a bool and calls
 * UpdateInformation, which redraws the labels and applies the sound state to Audio. On close, the
 * four server-backed reminders are packed back into a flag byte, which is sent only when it
 * differs from the player's current value. _Dispose removes the "UPDATE_PLAYER" listener and pops
 * the town UI state that _Init added.
 */
using UnityEngine;
using PureMVC.Patterns;
using Config;
using Basic.Managers;
using NetProtocol;

public class SystemSetingPanel : Panel {
    private Layout_SystemSetingPanel _mLayout;
    public PlayerProxy proxy { get { return Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy; } }
    /// <summary>
    /// Looks up the layout component once and caches it; every button and label property below goes
    /// through this getter.
    /// </summary>
    private Layout_SystemSetingPanel _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_SystemSetingPanel>(); } return _mLayout; } }
    public UIButton m_btnClose { get { return _layout.m_btnClose; } }
    public UIButton m_btnExchange { get { return _layout.m_btnExchange; } }
    public UIButton m_btnInvitation { get { return _layout.m_btnInvitation; } }
    public UIButton m_btnSound { get { return _layout.m_btnSound; } }
    public UIButton m_btnStrength1 { get { return _layout.m_btnStrength1; } }
    public UIButton m_btnStrength2 { get { return _layout.m_btnStrength2; } }
    public UIButton m_btnShop1 { get { return _layout.m_btnShop1; } }
    public UIButton m_btnPVP { get { return _layout.m_btnPVP; } }
    public UIButton m_btnFullPhyStrength { get { return _layout.m_btnFullPhyStrength; } }
    public UIButton m_btnFullSkillPoint { get { return _layout.m_btnFullSkillPoint; } }
    public UILabel m_labStrength1 { get { return _layout.m_labStrength1; } }
    public UILabel m_labStrength2 { get { return _layout.m_labStrength2; } }
    public UILabel m_labShop1 { get { return _layout.m_labShop1; } }
    public UILabel m_labPVP { get { return _layout.m_labPVP; } }
    public UILabel m_labFullPhyStrength { get { return _layout.m_labFullPhyStrength; } }
    public UILabel m_labFullSkillPoint { get { return _layout.m_labFullSkillPoint; } }
    public UILabel m_labSound { get { return _layout.m_labSound; } }
    public UISprite m_spSound { get { return _layout.m_spSound; } }
    public UILabel m_labBarrage { get { return _layout.m_labBarrage; } }
    public UIButton m_btnBarrage { get { return _layout.m_btnBarrage; } }
    #region Define
    const string SOUND_COLSE = "playerinfo_button_sound_off_1";
    const string SOUND_OPEN = "playerinfo_button_sound_on_1";
    #endregion
    private UIButton _btnLanguage; //语言选择

    private bool m_bOpenSound; //声音音效

    /// <summary>
    /// Strength1, Shop1, PVP and Barrage mirror bits of the player's jpushFlag and are packed into
    /// the flag sent on close; Strength2, FullPhyStrength and FullSkillPoint are not part of that
    /// flag.
    /// </summary>
    private bool m_bRemindStrength1; //耐力提醒
    private bool m_bRemindStrength2; //体力进度
    private bool m_bRemindShop1; //商店物品
    private bool m_bRemindPVP; //竞技场
    private bool m_bRemindFullPhyStrength;//体力是否已满
    private bool m_bRemindFullSkillPoint; //技能点是否已满
    private bool m_bRemindBarrage;//弹幕消息

    /// <summary>
    /// Localized label texts, loaded in _Init and loaded again on every UpdateInformation call.
    /// </summary>
    string _open;
    string _close;
    string _soundOpen;
    string _soundClose;
    protected override void _Init()
    {
        // Refreshes the reminder toggles whenever player data is updated; _Dispose removes the
        // same listener.
        EventManager.AddListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerSetingUpdate);
        _soundOpen = OTManager.Get("sound_open");
        _soundClose = OTManager.Get("sound_close");
        _open = OTManager.Get("open");
        _close = OTManager.Get("close");
        _btnLanguage = UIUtil.GetChildByName<UIButton>(gameObject, "btnLanguage", true);
        Pool.GetComponent<UIEventListener>(m_btnClose).onClick += _OnClose;
        Pool.GetComponent<UIEventListener>(m_btnSound).onClick += _OnClickSound;
        Pool.GetComponent<UIEventListener>(m_btnInvitation).onClick += _OnClickInvitation;
        Pool.GetComponent<UIEventListener>(m_btnStrength1).onClick += _OnClickStrength1;
        Pool.GetComponent<UIEventListener>(m_btnStrength2).onClick += _OnClickStrength2;
        Pool.GetComponent<UIEventListener>(m_btnShop1).onClick += _OnClickShop;
        Pool.GetComponent<UIEventListener>(m_btnPVP).onClick += _OnClickPVP;
        Pool.GetComponent<UIEventListener>(m_btnFullPhyStrength).onClick += _OnClickFullPhyStrength;
        Pool.GetComponent<UIEventListener>(m_btnFullSkillPoint).onClick += _OnClickFullSkillPoint;
        Pool.GetComponent<UIEventListener>(m_btnExchange).onClick += _OnClickExchange;
        Pool.GetComponent<UIEventListener>(_btnLanguage).onClick += _OnClickLanguage;

        Pool.GetComponent<UIEventListener>(m_btnBarrage).onClick += _OnClickBarrage;

        if (Mask != null) { Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask; }
        // After these three lines the exchange button is shown and the invitation button is
        // hidden.
        m_btnExchange.gameObject.SetActive(true);
        m_btnInvitation.gameObject.SetActive(true);
        m_btnInvitation.gameObject.SetActive(false);

        // A stored "music_active" of 1 means on, any other stored value means off, and a missing
        // key defaults to on.
        if (GamePrefs.HasKey("music_active")){
            if (GamePrefs.GetInt("music_active") == 1){
                m_bOpenSound = true;
            }else{
                m_bOpenSound = false;
            }
        }else{
            m_bOpenSound = true;
        }

        // These three always start on when the panel initializes, since no stored value is read
        // for them.
        m_bRemindStrength2 = true;
        m_bRemindFullPhyStrength = true;
        m_bRemindFullSkillPoint = true;

        // Loads the four server-backed reminders and draws every label for the first time.
        _OnPlayerSetingUpdate();

        // Pushes a town UI state while the panel is open; _Dispose pops the same state.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }
    void _OnClickLanguage(GameObject go) {
        Facade.Instance.SendNotification("SHOW_LANGUAGE_SETTING");
    }
    void _OnPlayerSetingUpdate()
    {
        // Each of bits 1 to 4 is clear when its reminder is on. Example: jpushFlag 5 (binary 0101)
        // gives Strength1 off, Shop1 on, PVP off and Barrage on.
        int jpushFlag = PlayerManager.me.jpushFlag;
        m_bRemindStrength1 = _GetBitValue(1, jpushFlag);
        m_bRemindShop1 = _GetBitValue(2, jpushFlag);
        m_bRemindPVP = _GetBitValue(3, jpushFlag);
        m_bRemindBarrage = _GetBitValue(4, jpushFlag);
        UpdateInformation();
    }

    /// <summary>
    /// Mirrors _Init: removes each click handler, the player update listener, the pushed town UI
    /// state and the mask handler.
    /// </summary>
    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(m_btnClose).onClick -= _OnClose;
        Pool.GetComponent<UIEventListener>(m_btnSound).onClick -= _OnClickSound;
        Pool.GetComponent<UIEventListener>(m_btnInvitation).onClick -= _OnClickInvitation;
        Pool.GetComponent<UIEventListener>(m_btnStrength1).onClick -= _OnClickStrength1;
        Pool.GetComponent<UIEventListener>(m_btnStrength2).onClick -= _OnClickStrength2;
        Pool.GetComponent<UIEventListener>(m_btnShop1).onClick -= _OnClickShop;
        Pool.GetComponent<UIEventListener>(m_btnPVP).onClick -= _OnClickPVP;
        Pool.GetComponent<UIEventListener>(m_btnFullPhyStrength).onClick -= _OnClickFullPhyStrength;
        Pool.GetComponent<UIEventListener>(m_btnFullSkillPoint).onClick -= _OnClickFullSkillPoint;
        Pool.GetComponent<UIEventListener>(m_btnExchange).onClick -= _OnClickExchange;
        Pool.GetComponent<UIEventListener>(_btnLanguage).onClick -= _OnClickLanguage;
        Pool.GetComponent<UIEventListener>(m_btnBarrage).onClick -= _OnClickBarrage;
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerSetingUpdate);
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

        if ( Mask != null) { Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask; }
    }

    /// <summary>
    /// Clicking the background mask closes the panel the same way the close button does, including
    /// the flag upload.
    /// </summary>
    void _OnClickMask(GameObject go) {
        _OnClose(gameObject);
    }

    /// <summary>
    /// Only toggles the local state; UpdateInformation then switches music and sound effects
    /// together.
    /// </summary>
    void _OnClickSound(GameObject go)
    {
        m_bOpenSound = !m_bOpenSound;
        UpdateInformation();
    }

    void _OnClickInvitation(GameObject go)
    {
        // Requires level 11 or above; level 10 and below gets the limit hint.
        if (PlayerManager.me.playerLevel > 10)
        {
            Facade.Instance.SendNotification("SHOW_INVITATION_CODE");
        }
        else
        {
            Hint.Show(OTManager.Get("invite_friends_limit"));
        }
    }
    void _OnClickExchange(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_EXCHANGE_CODE");
    }
    void _OnClickStrength1(GameObject go)
    {
        m_bRemindStrength1 = !m_bRemindStrength1;
        UpdateInformation();
    }

    void _OnClickStrength2(GameObject go)
    {
        m_bRemindStrength2 = !m_bRemindStrength2;
        UpdateInformation();
    }
    void _OnClickFullSkillPoint(GameObject go)
    {
        m_bRemindFullSkillPoint = !m_bRemindFullSkillPoint;
        UpdateInformation();
    }
    void _OnClickFullPhyStrength(GameObject go)
    {
        m_bRemindFullPhyStrength = !m_bRemindFullPhyStrength;
        UpdateInformation();
    }
    void _OnClickShop(GameObject go)
    {
        m_bRemindShop1 = !m_bRemindShop1;
        UpdateInformation();
    }

    void _OnClickPVP(GameObject go)
    {
        m_bRemindPVP = !m_bRemindPVP;
        UpdateInformation();
    }

    void _OnClickBarrage(GameObject go)
    {
        m_bRemindBarrage = !m_bRemindBarrage;
        UpdateInformation();
    }
    /// <summary>
    /// Reloads the localized strings so the text follows the current language, then sets each label
    /// to the open or close text for its flag. The sound branch also sets Audio music and effects,
    /// so this call is what actually applies a sound toggle.
    /// </summary>
    public void UpdateInformation()
    {
        _soundOpen = OTManager.Get("sound_open");
        _soundClose = OTManager.Get("sound_close");
        _open = OTManager.Get("open");
        _close = OTManager.Get("close");
        if (m_bOpenSound)
        {
            m_spSound.spriteName = SOUND_OPEN;
            Audio.musicActive = true;
            Audio.sfxActive = true;
            m_labSound.text = _soundOpen;
        }else{
            m_spSound.spriteName = SOUND_COLSE;
            Audio.musicActive = false;
            Audio.sfxActive = false;
            m_labSound.text = _soundClose;
        }

        m_labStrength1.text = m_bRemindStrength1 ? _open : _close;

        if (m_bRemindStrength2)
        {
            m_labStrength2.text = _open;
        }else{
            m_labStrength2.text = _close;
        }

        m_labShop1.text = m_bRemindShop1 ? _open : _close;
        m_labPVP.text = m_bRemindPVP ? _open : _close;
        m_labFullPhyStrength.text = m_bRemindFullPhyStrength ? _open : _close;
        m_labBarrage.text = m_bRemindBarrage ? _open : _close;
        if (m_bRemindFullSkillPoint)
        {
            m_labFullSkillPoint.text = _open;
        }else{
            m_labFullSkillPoint.text = _close;
        }
    }
    /// <summary>
    /// Returns true when the bit at 1-based Pos is clear in Num. Example: Pos 3 masks 4, so Num 6
    /// gives false and Num 3 gives true.
    /// </summary>
    private bool _GetBitValue(int Pos, int Num)
    {
        int temp = 1 << (Pos - 1);
        return (temp & Num) == 0;
    }
    /// <summary>
    /// Inverse of _GetBitValue: sets bit value 1, 2, 4 or 8 for Strength1, Shop1, PVP or Barrage
    /// when that reminder is off. Example: only Shop1 and Barrage off gives 2 | 8 = 10.
    /// </summary>
    byte _GetJpushFlag()
    {
        int flag1 = 0;
        if (!m_bRemindStrength1)
            flag1 |= 1;
    
        if (!m_bRemindShop1)
            flag1 |= 2;
        if (!m_bRemindPVP)
            flag1 |= 4;
        if (!m_bRemindBarrage)
            flag1 |= 1 << 3;
        return (byte)flag1;
    }
    void _OnClose(GameObject go)
    {
        // Sends message 13105 only when the packed flag differs from the player's stored one, so
        // closing without changes sends nothing to the server.
        byte jpush_flag = _GetJpushFlag();
        if (jpush_flag != PlayerManager.me.jpushFlag)
        {
            ProtocolManager.instance.SendMessage(13105, new SetJpushFlagUp { flag = jpush_flag });
        }
        Facade.Instance.SendNotification("HIDE_SYSTEM_SETING");
    }
    enum JPushFag
    {
        Strength = 0,
        Shop = 1,
        PVP = 3,
    }
}
