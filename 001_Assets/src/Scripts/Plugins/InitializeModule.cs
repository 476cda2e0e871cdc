/*
 * Starts the client over several frames: it sets engine options, brings up the core managers in a
 * fixed order, loads the language tables and drives the loading bar through staged random values.
 * It then hands control to the login module. Splash animation, splash audio and a skip overlay
 * share `_doSkip`; one tap sets it, which ends the splash wait and stops any clip that has not
 * started yet. After the login module is entered, a version entry with the key "update_package"
 * blocks platform login and offers an app update instead.
 */
using System;
using System.Collections;
using System.Reflection;
using Basic.Managers;
using Basic.Managers.Helper;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 初始化模块
/// </summary>
public class InitializeModule : BaseModule
{
    #region VARIABLE

    // 进度条
    private GameObject _bar;
    private UISlider _barSlider;

    // 闪屏图片
    private GameObject _splash;
    private string SPLASH_ANIMATION = "login_animation_3d_P";
    private string SPLASH_AINMATION_IDLE = "login_animation_3d_idle";
    private string SPLASH_AUDIO_1 = "login_a";
    private string SPLASH_AUDIO_2 = "login_b";
    /// <summary>
    /// The second delay is counted after the first one has passed, so the second clip is due about
    /// 7.5 s after the music coroutine starts.
    /// </summary>
    private float SPLASH_AUDIO_1_DELAY = 0.3f;
    private float SPLASH_AUDIO_2_DELAY = 7.2f;

    // 闪屏音频
    private AudioClip _splasAudioOne;
    private AudioClip _splashAudioTwo;


    // 跳过闪屏
    private string GUI_SkipSplashAnimation = "GUI_SkipSplashAnimation";
    private GameObject _splashSkipPanel;
    private bool _doSkip;


    #endregion

    #region CUSTOM METHOD

    public InitializeModule() : base(null) { }

    protected override void _Start()
    {
        // 初始化引擎
        Application.targetFrameRate = GameConfig.FRAME_RATE;
        // Multi-touch is turned off before any UI exists, and the rest of startup runs as a
        // coroutine on the engine object.
        Input.multiTouchEnabled = false;
        Engine.Instance.StartCoroutine(_StartLogin());
    }

    void _PixToDbAdapter()
    {
        UICamera tmpCam2D = Scene.Instance.uiCamera2D.gameObject.GetComponent<UICamera>();
        UICamera tmpCam3D = Scene.Instance.uiCamera3D.gameObject.GetComponent<UICamera>();

        // Scales the touch thresholds from the UI design width to the real screen width: a minimum
        // of 10 with a 1920 px screen and a design width of 960 gives 20.
        tmpCam2D.touchClickThreshold = GameConfig.instance.touchClickMindis * AspectUtility.screenWidth / GameConfig.UISIZE.x;
        tmpCam2D.touchDragThreshold = GameConfig.instance.touchDragMindis * AspectUtility.screenWidth / GameConfig.UISIZE.x;

        tmpCam3D.touchClickThreshold = GameConfig.instance.touchClickMindis * AspectUtility.screenWidth / GameConfig.UISIZE.x;
        tmpCam3D.touchDragThreshold = GameConfig.instance.touchDragMindis * AspectUtility.screenWidth / GameConfig.UISIZE.x;
    }

    /// <summary>
    /// 初始化游戏
    /// </summary>
    /// <returns></returns>
    private IEnumerator _StartLogin()
    {
        // Each `yield return null` pushes the next stage to a later frame, so startup is spread
        // over several frames rather than one.
        yield return null;
        _PixToDbAdapter();
        // 事件之心，IO之心，脉络之心已采用静态化调用，可直接执行初始化
        EventManager.instance.Init();
        SocketManager.instance.Init();
        // 协议之心需要自定义更新协议号列表，单独初始化
        yield return null;
        var assembly = Assembly.GetExecutingAssembly();
        ProtocolManager.instance.Init(assembly);
        AncientBridge.instance.Init(assembly);
        // 角色
        yield return null;
        AccountManager.instance.Init();
        GuildManager.instance.Init();

        // Outside the simulator, the protocol manager gets a `SimpleSender` as its offline sender.
        if (!GameConfig.ISSIMULATOR)
        {
            ProtocolManager.instance.offlineSender = new SimpleSender();
        }

        // 进度条
        yield return null;
        _bar = Engine.Instance.progressPanel;
        UILabel txtProgress = _bar.GetChildByName<UILabel>("txtProgress");
        txtProgress.text = string.Format("{0:P1}", 0f);
        _bar.GetChildByName<UILabel>("txtVerification").text = Engine.Instance.loadingLanguage;
        _barSlider = _bar.GetChildByName<UISlider>("barProgress");

        // 启用本地保存的语言设置
        int lanIndex = GamePrefs.GetInt("LORVARA_local_language", (int)GameConfig.LANGUAGE);
        // A saved language index is applied only if it maps to a defined `Language` value;
        // otherwise the configured default stays.
        bool isDef = System.Enum.IsDefined(typeof(Language), (Language)lanIndex);
        if (isDef)
        {
            GameConfig.LANGUAGE = (Language)lanIndex;
        }
        // 加载配置表（多语言）
        _barSlider.value = UnityEngine.Random.Range(0.1f, 0.2f);//加载进度
        // Bar values are random within each stage's range and shown as a percentage with one
        // decimal, so 0.153 appears as about 15.3%.
        txtProgress.text = string.Format("{0:P1}", _barSlider.value);

        // Waits for the language tables to finish loading before any localized text is used.
        yield return Engine.Instance.StartCoroutine(OTManager.instance.CoroutineLoadTplLanguage(GameConfig.LANGUAGE));
        // JZLocalize依赖于OTM, 需放在后面
        JZLocalize.Init(OTManager.instance);

        yield return null;
        _barSlider.value = UnityEngine.Random.Range(0.2f, 0.4f);
        txtProgress.text = string.Format("{0:P1}", _barSlider.value);

        // 游戏场景
        Pool.Get("SCENE_Game", "GUI").AddComponent<GameScene>();//加载提示
        // 声音
        Audio.Init();

        yield return null;
        _barSlider.value = UnityEngine.Random.Range(0.4f, 0.6f);
        txtProgress.text = string.Format("{0:P1}", _barSlider.value);

        // The logging call is made with the code 4000 and the action "log_player_action".
        HttpHelper.HttpRequest(4000, "log_player_action");
        yield return Engine.Instance.StartCoroutine(_LoadingGame());


        yield return null;
        // Guarded because `_LoadingGame` destroys the bar and clears this field.
        if (_barSlider != null)
        {
            _barSlider.value = UnityEngine.Random.Range(0.95f, 0.99f);
            txtProgress.text = string.Format("{0:P1}", _barSlider.value);
        }
        yield return null;
        // 完成, 跳转到登录界面

        _GotoGame();
        yield return null;


    }


    /// <summary>
    /// 加载游戏
    /// </summary>
    /// <returns></returns> 
    private IEnumerator _LoadingGame()
    {
        // 0.9-0.95
        _barSlider.value = UnityEngine.Random.Range(0.9f, 0.95f);
        UILabel txtProgress = _bar.GetChildByName<UILabel>("txtProgress");
        txtProgress.text = string.Format("{0:P1}", _barSlider.value);
        // Holds the bar at 0.9–0.95 for 0.3 s, then sets it to full just before the bar is
        // destroyed and both references are cleared.
        yield return new WaitForSeconds(0.3f);
        _barSlider.value = 1;
        // 关闭闪屏
        _bar.DestroyUI();
        _bar = null;
        _barSlider = null;
    }

    private void _GotoGame()
    {
        _GotoTownModule();
    }


    /// <summary>
    ///  执行跳过逻辑
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickSplashSkip(GameObject go)
    {
        // Unsubscribes first, so later taps on the same area cannot run the skip a second time.
        UIEventListener.Get(go).onClick -= _OnClickSplashSkip;

        if (_splashSkipPanel != null)
            _splashSkipPanel.DestroyUI();
        // Setting this flag ends the wait loop in `_PlaySplashAnimation` and keeps
        // `_PlayLoginMusic` from starting clips it has not reached yet.
        _doSkip = true;
        if (_splasAudioOne != null)
            Audio.Instance.speaker1.Stop();

        if (_splash != null)
        {
            // Swaps the intro animation for the idle one, centred on the main camera's x and y,
            // and plays the second login clip at once.
            _splash.DestroyUI();

            // 放置闪屏idle动画
            _splash = SplashPanelHelper.Get(SPLASH_AINMATION_IDLE);

            Engine.Instance.splash = _splash;
            _splash.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y, 0);
            // 进入音频
            Audio.Play(Resourcer.Get<AudioClip>("MAIN", SPLASH_AUDIO_2), true);
        }
    }

    /// <summary>
    /// 初始化跳过面板
    /// </summary>
    private void _InitSkipPanel()
    {
        _splashSkipPanel = SplashPanelHelper.Get(GUI_SkipSplashAnimation);
        _splashSkipPanel.transform.parent = Scene.Instance.uiCamera2D.transform.parent;
        _splashSkipPanel.transform.localPosition = Vector3.zero;
        _splashSkipPanel.transform.localScale = Vector3.one;

        _splashSkipPanel.gameObject.SetActive(true);
        // 响应
        Component tmpTrigger = _splashSkipPanel.GetChildByName<Component>("clickArea");
        // The 2000 × 2000 collider lets a tap almost anywhere on screen count as a skip.
        tmpTrigger.GetComponent<BoxCollider>().size = new Vector3(2000f, 2000f);
        UIEventListener.Get(tmpTrigger.gameObject).onClick += _OnClickSplashSkip;
    }

    /// <summary>
    /// 播放闪屏动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator _PlaySplashAnimation()
    {
        // Logs the codes 4006 before the splash and 4007 after it, both with the action
        // "log_player_action".
        HttpHelper.HttpRequest(4006, "log_player_action");
        _splash = SplashPanelHelper.Get(SPLASH_ANIMATION);
        Engine.Instance.splash = _splash;

        _splash.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y, 0);
        // 播放闪屏背景音乐
        Engine.Instance.StartCoroutine(_PlayLoginMusic());
        // 初始化跳过
        _InitSkipPanel();

        float waitTime = 3.5f;
        float interval = 0.05f;
        float time = 0f;
        // Waits roughly 3.5 s in 0.05 s steps, and stops early once a skip sets `_doSkip`.
        while (time <= waitTime && !_doSkip)
        {
            time += interval;
            yield return new WaitForSeconds(interval);
        }

        if (_splashSkipPanel != null)
            _splashSkipPanel.DestroyUI();

        HttpHelper.HttpRequest(4007, "log_player_action");
    }

    private IEnumerator _PlayLoginMusic()
    {
        // Each clip is checked against `_doSkip` only when its delay ends, so a skip during the
        // first delay suppresses both clips.
        yield return new WaitForSeconds(SPLASH_AUDIO_1_DELAY);
        if (!_doSkip)
        {
            _splasAudioOne = SplashPanelHelper.GetAudio(SPLASH_AUDIO_1);
            Layout_Audio.instance.PlayClip(_splasAudioOne);
        }
        yield return new WaitForSeconds(SPLASH_AUDIO_2_DELAY);
        if (!_doSkip)
        {
            _splashAudioTwo = SplashPanelHelper.GetAudio(SPLASH_AUDIO_2);
            Layout_Audio.instance.Play(_splashAudioTwo, true);
        }
    }

    /// <summary>
    /// 跳转到选服界面
    /// </summary>
    private void _GotoTownModule()
    {
        //添加UI模块并进入登陆界面
        ModuleManager.instance.AddAdditionalModule(typeof(UIModule), null);
        // The UI module is added as an extra module before the move to the login module, and the
        // environment check starts after that.
        ModuleManager.instance.GotoModule(typeof(LoginModule), null, null);

        Engine.Instance.StartCoroutine(_WaitEnvironmentOK());
    }



    private void _UpdateAlertText()
    {
        if (null != Engine.Instance.gameStartPanel)
        {
            // Only the first label found under the child named "Alert_NoBtn" is changed.
            UILabel lab = Engine.Instance.gameStartPanel.transform.FindChild("Alert_NoBtn").GetComponentInChildren<UILabel>();
            if (null != lab)
            {
                lab.text = "Updating";
            }
        }
    }

    private void _DestoryGameStartPanel()
    {
        if (null != Engine.Instance.gameStartPanel)
        {
            // The reference is cleared after destruction so the null checks in these helpers treat
            // the panel as gone.
            Engine.Instance.gameStartPanel.DestroyUI();
            Engine.Instance.gameStartPanel = null;
        }
    }


    private IEnumerator _WaitEnvironmentOK()
    {
        if (_barSlider != null)
            _barSlider.value = 1f;

        // Looks at the version's extra entries only when the version, its entry array and at least
        // one entry are present.
        if (Engine.Instance.versionManager.version != null && Engine.Instance.versionManager.version.other != null && Engine.Instance.versionManager.version.other.Length > 0)
        {
            if (Array.Exists(Engine.Instance.versionManager.version.other, it => it.key == "update_package"))
            {
                Alert alert = Pool.GetUI<Alert>("GUI_Alert_BtnOK");
                // The alert can be closed neither by its OK button nor by the mask, so with this
                // entry present the player cannot go on to platform login.
                alert.isClickOKToClose = false;
                alert.isMaskEnableTouch = false;
                alert.content = OTManager.Get("updatePackage");
                alert.RegisterOnOK(_OnUpdatePackage);
                yield break;
            }
        }

        // Platform login starts only when no update entry was found and the login proxy is
        // registered.
        LoginProxy loginProxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
        if (loginProxy != null)
        {
            loginProxy.PlatformLogin();
        }
        yield return null;
    }

    void _OnUpdatePackage()
    {
        // Reads the URL from the same "update_package" entry whose presence `_WaitEnvironmentOK`
        // checked before registering this handler.
        string url = Array.Find(Engine.Instance.versionManager.version.other,
            it => it.key == "update_package").value;
        SDKHelper.instance.UpdateApp(url);
    }

    protected override void _Dispose() { }
}
#endregion
