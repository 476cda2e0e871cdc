/*
 * Runs the login loading screen through five phases with one static panel instance. Callers use
 * Show, UpdateProgress and Hide, and reporting Phase.Connect is what starts a chain of coroutines.
 * The chain initialises the managers, registers the modules, sends the startup protocol requests
 * and waits for pending sends to drain. It then loads the level-gated bundles before adding
 * GuideModule or going to TownModule, and each step reports its own phase back through
 * UpdateProgress. GamePrefs keys hold a timed-out login flag, a first-login flag and the version
 * value whose bundles finished loading for each bundle level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Log;
using PureMVC.Patterns;
using System.Collections;
using Helper.Config;
using NetProtocol;


public class LoginPrepareProgressPanel : MonoBehaviour
{
    /// <summary>
    /// Steps of login preparation in order; Awake sets _count to the number of members, five, so
    /// each newly reported phase moves the bar by one fifth.
    /// </summary>
    public enum Phase
    {
        Connect,
        Manager,
        Module,
        Protocol,
        Game,
    }

    /// <summary>
    /// Prefix of GamePrefs int keys that end with a bundle level and store the version value whose
    /// bundles for that level finished loading, e.g. resource_update_3.
    /// </summary>
    public const string RESOURCE_LEVEL_PREFIX = "resource_update_";
    /// <summary>
    /// Seconds _WaitProtocol counts while sends are pending before the login is flagged as timed
    /// out.
    /// </summary>
    public const int LOGIN_TIME_OUT = 30;

    /// <summary>
    /// GamePrefs key for the timed-out flag; _WaitProtocol sets it, reports it with a guide-action
    /// message and deletes it.
    /// </summary>
    public const string LOGIN_FAILD = "loginFaild";
    /// <summary>
    /// GamePrefs key that _WaitProtocol sets to "true" on its first completed wait on this device
    /// and to "false" on every later one; it picks which step is sent when a timeout is reported.
    /// </summary>
    public const string FIRST_LOGIN = "firstLogin";



    private const int loadingProgressLength = 600;

    private UISlider _barLoading;
    private UILabel _txtLoading;
    private GameObject _goFx;
    private UILabel _txtProcess;
    private Vector3 _initFxPos = new Vector3(-300f, 0f, 0f);
    /// <summary>
    /// Replaced in Awake by the Phase member count; it is the divisor for bar progress.
    /// </summary>
    private int _count = 5;
    /// <summary>
    /// Phases already reported, so a repeated report neither moves the bar nor restarts the manager
    /// chain.
    /// </summary>
    private List<Phase> _passedPhase = new List<Phase>();

    /// <summary>
    /// The single live panel; it is non-null between Show and Hide, and the static calls do nothing
    /// while it is null.
    /// </summary>
    private static LoginPrepareProgressPanel _panel;

    public static bool isShowing { get { return _panel != null; } }

    public static void Show()
    {
        // A second Show while a panel exists returns early, so a live panel is never replaced.
        if (_panel != null)
        {
            return;
        }

        _panel = Pool.GetUI<LoginPrepareProgressPanel>("GUI_LoginPrepareProgressPanel");
    }

    /// <summary>
    /// Reports made before Show or after Hide are dropped, so Connect must be reported after Show
    /// or the chain never starts.
    /// </summary>
    public static void UpdateProgress(Phase phase)
    {
        if (_panel == null)
        {
            return;
        }

        _panel._UpdateContent(phase);
    }

    public static void Hide()
    {
        if (_panel == null)
        {
            return;
        }
        _panel._Hide();
    }


    void Awake()
    {
        // Depth 100 draws this panel above NGUI panels with a lower depth.
        GetComponent<UIPanel>().depth = 100;

        _count = Enum.GetNames(typeof(Phase)).Length;
        // GetComponentInChildren returns the first slider found, and the bar code uses it.
        _barLoading = GetComponentInChildren<UISlider>();
        _txtProcess = UIUtil.GetChildByName<UILabel>(gameObject, "txtProcess",true);
        UILabel[] labs = GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labs.Length; i++)
        {
            // The search stops at the first label named txtLoading; if there is none, the field
            // stays null and the text assignment below throws.
            if (labs[i].gameObject.name == "txtLoading")
            {
                _txtLoading = labs[i];
                break;
            }
        }
        _barLoading.value = 0;
        _txtLoading.text = OTManager.Get("login_prepare_progress_hint");

        // Two HTTP log requests, codes 4011 and 4012, go out each time Awake runs.
        HttpHelper.HttpRequest(4011, "log_player_action");
        HttpHelper.HttpRequest(4012, "log_player_action");
    }


    /// <summary>
    /// Records a phase once and starts the manager chain on Connect. It then sets the bar from the
    /// number of distinct phases passed, not from the phase's position in the enum.
    /// </summary>
    private void _UpdateContent(Phase phase)
    {
        if (_passedPhase.Contains(phase))
        {
            return;
        }

        _passedPhase.Add(phase);

        // Connect is the only entry point to the chain, because the coroutines report every later
        // phase themselves.
        if (phase == Phase.Connect)
        {
            StartCoroutine(_InitManagers());
        }

        // Bar value is (passed − 1 + r) / _count, with r a random float in [0, 1]. For example, a
        // third distinct phase with r = 0.4 gives (2 + 0.4) / 5 = 0.48, shown as "48%".
        _UpdateContent((_passedPhase.Count - 1 + UnityEngine.Random.Range(0.0f, 1.0f)) / _count);
    }

    private void _UpdateContent(float value)
    {
        _barLoading.value = value;
        // The int cast truncates, so 0.999 shows "99%" and only 1.0 shows "100%".
        _txtProcess.text = (int)(value * 100) + "%";
    }

    private void _Hide()
    {
        if (_panel == null)
        {
            return;
        }

        // _panel is cleared after the object goes back to the pool, so a later Show fetches a
        // panel again.
        Pool.Recycle(_panel.gameObject);
        _panel = null;
    }


    #region Init
    /// <summary>
    /// Waits a frame, then starts TPLManager and polls once a frame. When the version check is done
    /// and nothing is pending, it saves the template version, runs every manager Init in this
    /// frame, waits another frame, reports Module and starts _InitModules.
    /// </summary>
    private IEnumerator _InitManagers()
    {
        yield return null;
        TPLManager.instance.Init();
        // The poll has no time limit; it passes only when the version check is done, the send
        // count is zero and the offline sender holds no unsent package.
        while (!TPLManager.instance.isVersionChecked || SenderWatcher.instance.sendCount > 0 || ProtocolManager.instance.offlineSender.existUnsendPkg)
            yield return null;
        TPLManager.instance.SaveTplVersion();
        // Goes through the static method, so it reaches whichever panel is current, or is dropped
        // if the panel was hidden.
        UpdateProgress(Phase.Manager);

        // These Init calls run in the written order within one frame.
        PlayerManager.instance.Init();
        ItemManager.instance.Init();
        AnnouncementManager.instance.Init();
        MailManager.instance.Init();
        TaskManager.instance.Init();
        BookManager.instance.Init();
        HornManager.instance.Init();
        PVPManager.instance.Init();
        ShopGoodsManager.instance.Init();
        HeroManager.instance.Init();
        SignInManager.instance.Init();
        SkillTimeManager.instance.Init();
        LotteryGoodsManager.Instance.Init();
        VipIntroductionManager.Instance.Init();
        HeroToStoneManager.Instance.Init();
        ChatManager.instance.Init();
        PlayerPhysicalStrengthManager.Instance.Init();
        MysteryShopTimeManager.Instance.Init();
        ShopBossSpeakManager.Instance.Init();

        ShopProductIdManager.instance.Init();
        EnchantingManager.instance.Init();
        NewActivityManager.instance.Init();
        QTEManager.Instance.Init();
        TreasureManager.Instance.Init();

        GuildManager.instance.Init();

        yield return null;
        UpdateProgress(Phase.Module);
        // Each stage starts the next as a new coroutine rather than yielding to it, so this
        // coroutine ends here.
        StartCoroutine(_InitModules());
    }

    private IEnumerator _InitModules()
    {
        // Every module type is registered in one frame, before the Protocol phase is reported.
        ModuleManager.instance.AddAdditionalModule(typeof(SetupModule));
        ModuleManager.instance.AddAdditionalModule(typeof(MailModule));
        ModuleManager.instance.AddAdditionalModule(typeof(TaskModule));
        ModuleManager.instance.AddAdditionalModule(typeof(HornMoudule));
        ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
        ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
        ModuleManager.instance.AddAdditionalModule(typeof(EquipmentStrengthenModule));
        ModuleManager.instance.AddAdditionalModule(typeof(HeroModule));
        ModuleManager.instance.AddAdditionalModule(typeof(SignInModule));
        ModuleManager.instance.AddAdditionalModule(typeof(LotteryModule));
        ModuleManager.instance.AddAdditionalModule(typeof(PlayerModule));
        ModuleManager.instance.AddAdditionalModule(typeof(ExpeditionModule));
        ModuleManager.instance.AddAdditionalModule(typeof(ChatMoudule));
        ModuleManager.instance.AddAdditionalModule(typeof(PVPModule));
        ModuleManager.instance.AddAdditionalModule(typeof(ActivityModule));
        ModuleManager.instance.AddAdditionalModule(typeof(EnchantingModule));
        ModuleManager.instance.AddAdditionalModule(typeof(SocialModule));
        ModuleManager.instance.AddAdditionalModule(typeof(NewActivityModule));
        ModuleManager.instance.AddAdditionalModule(typeof(AnnouncementModule));
        ModuleManager.instance.AddAdditionalModule(typeof(NoticesModule));
        ModuleManager.instance.AddAdditionalModule(typeof(SuperLotteryModule));
        ModuleManager.instance.AddAdditionalModule(typeof(LostQteModule));
        ModuleManager.instance.AddAdditionalModule(typeof(FirstRechargeModule));
        ModuleManager.instance.AddAdditionalModule(typeof(TreasureModule));
        ModuleManager.instance.AddAdditionalModule(typeof(SevenDayActivityModule));
        ModuleManager.instance.AddAdditionalModule(typeof(HandbookModule));
        ModuleManager.instance.AddAdditionalModule(typeof(LimitedTimeModule));
        ModuleManager.instance.AddAdditionalModule(typeof(GrowthFundMoudule));

        yield return null;
        UpdateProgress(Phase.Protocol);
        // The requests are sent before _WaitProtocol starts, so its loop waits for them too.
        _SendInitPts();
        StartCoroutine(_WaitProtocol());
    }

    /// <summary>
    /// After sends drain, this updates FIRST_LOGIN, then reports an earlier or current timeout by
    /// sending step 3001 (first login) or 3002 (later login) and deleting the flag. It re-flags a
    /// current timeout, reports Game and loads bundles. For example, a second login whose queue
    /// drains at 35s sets the flag at about 30s, sends 3002, deletes the flag, then sets it again.
    /// </summary>
    private IEnumerator _WaitProtocol()
    {
        float _time = 0;
        while (SenderWatcher.instance.sendCount > 0 || ProtocolManager.instance.offlineSender.existUnsendPkg)
        {
            _time += Time.deltaTime;
            // The flag is written at most once per wait, after 30 seconds; the wait itself keeps
            // going until the queue drains.
            if (_time > LOGIN_TIME_OUT&&!(GamePrefs.HasKey(LOGIN_FAILD)))
            {
                GamePrefs.SetString(LOGIN_FAILD, "true");
                
            }
            yield return null;
        }
        if(!(GamePrefs.HasKey(FIRST_LOGIN)))
        {
            GamePrefs.SetString(FIRST_LOGIN, "true");
        }
        else
        {
            GamePrefs.SetString(FIRST_LOGIN, "false");
        }
        // True for a flag left by an earlier wait as well as for a timeout in this one.
        if (GamePrefs.HasKey(LOGIN_FAILD) || _time>LOGIN_TIME_OUT)
        {
            if (GamePrefs.GetString(FIRST_LOGIN) == "true")
            {
                ProtocolManager.instance.SendMessage(66001, new Record_guide_actionUp { step = 3001 });
            }
            else
            {
                ProtocolManager.instance.SendMessage(66001, new Record_guide_actionUp { step = 3002 });
            }

            GamePrefs.DeleteKey(LOGIN_FAILD);
        }
        // Sets the flag again after the delete above when this wait timed out, so it is still
        // present on the next completed wait.
        if (_time > LOGIN_TIME_OUT)
        {
            GamePrefs.SetString(LOGIN_FAILD, "true");
        }
        UpdateProgress(Phase.Game);
        _LoadPlayerBundle();

    }



    /// <summary>
    /// Uses the same filter as _LoadPlayerBundle and calls Loads again with itself as the error
    /// callback, so each error starts another load of the same set.
    /// </summary>
    private void _OnBundleError()
    {
        VersionBundle[] vbs = Array.FindAll<VersionBundle>(Engine.Instance.versionManager.shouldLoadBundles, it => (it.level > 0 && it.level <= PlayerManager.me.playerLevel) || it.id == "MAIN");
        if (vbs.Length > 0)
        {
            Engine.Instance.bundleManger.Loads(new List<VersionBundle>(vbs), new Action(_OnBundleComplete), new Action(_OnBundleError));
        }
    }
    /// <summary>
    /// Empty; _WaitEnterGame polls the loaders for progress and completion.
    /// </summary>
    private void _OnBundleComplete()
    {
    }
    /// <summary>
    /// Picks the bundles whose level is from 1 to the player level, plus MAIN, and finds their
    /// highest level (never below 1). If the saved version for that level is at least the current
    /// one, loading starts and the game is entered at once. Otherwise the player waits. For
    /// example, bundles at levels 3 and 5 plus MAIN with a lower level, player level 4, select MAIN
    /// and 3, so the key is resource_update_3.
    /// </summary>
    private void _LoadPlayerBundle()
    {
        VersionBundle[] vbs = Array.FindAll<VersionBundle>(Engine.Instance.versionManager.shouldLoadBundles, it => (it.level > 0 && it.level <= PlayerManager.me.playerLevel) || it.id == "MAIN");
        if (vbs.Length > 0)
        {
            int maxLevel = 1;
            for (int i = 0; i < vbs.Length; i++)
            {
                if (vbs[i].level > maxLevel)
                {
                    maxLevel = vbs[i].level;
                }
            }

            int loaded = 0;
            // With no saved key, loaded stays 0, so the first run takes the waiting branch
            // whenever the current version value is positive.
            if (maxLevel > 0 && GamePrefs.HasKey(RESOURCE_LEVEL_PREFIX + maxLevel))
            {
                loaded = GamePrefs.GetInt(RESOURCE_LEVEL_PREFIX + maxLevel);
            }
            if (loaded >= Engine.Instance.versionManager.version.versionValue)
            {
                Engine.Instance.bundleManger.Loads(new List<VersionBundle>(vbs), new Action(_OnBundleComplete), new Action(_OnBundleError));
                _EnterGame();
            }
            else
            {
                Engine.Instance.bundleManger.Loads(new List<VersionBundle>(vbs), new Action(_OnBundleComplete), new Action(_OnBundleError));
                StartCoroutine(_WaitEnterGame(maxLevel));
            }
        }
        else
        {
            // No matching bundles means nothing to load, so the game is entered directly.
            _EnterGame();
        }
    }

    /// <summary>
    /// Fills the bar, then every 0.2s shows the combined loading progress as a percentage with one
    /// decimal. When every loader is done, it records the version for the level, unloads MAIN,
    /// saves MAIN's url and level, and enters the game.
    /// </summary>
    private IEnumerator _WaitEnterGame(int level)
    {
        // This full bar is replaced by the first progress poll.
        _UpdateContent(1.0f);
        yield return null;
        string update_level_resources = OTManager.Get("update_level_resources");
        float progress = 0;
        _txtLoading.text = update_level_resources + string.Format("{0:P1}", progress);
        // Waits on every registered loader, while _GetProcess counts only the filtered ones.
        while (!_IsAllLoaded())
        {
            progress = _GetProcess();
            _UpdateContent(progress);
            _txtLoading.text = update_level_resources + " " + string.Format("{0:P1}", progress);
            yield return new WaitForSeconds(0.2f);
        }
        _txtLoading.text = update_level_resources + "100.0%";
        IDictionary<string, IBundleLoader> loaders = Engine.Instance.bundleManger.GetAllBundleLoader();
        // Stores the current version against the level, so the next login with the same version
        // and level skips this wait.
        GamePrefs.SetInt(RESOURCE_LEVEL_PREFIX + level, Engine.Instance.versionManager.version.versionValue);
        //设置下次下载hd包的URL和VERSION
        VersionBundle main = Array.Find<VersionBundle>(Engine.Instance.versionManager.shouldLoadBundles, it => it.id == "MAIN");
        if (main != null)
        {
            // MAIN's level, not the game version value, is what gets saved as the main resource
            // version.
            Engine.Instance.bundleManger.Unload(main.id, true);
            GamePrefs.SetString("zszb_resource_main_url", main.url);
            GamePrefs.SetInt("zszb_resource_main_version", main.level);
        }
        yield return null;
        _EnterGame();
    }

    /// <summary>
    /// Sends an HTTP log, starts PingManager, fills the bar, switches to the player's language and
    /// sends enter-server notices through SDKHelper. It then adds GuideModule when tutorials are
    /// on, or goes to TownModule otherwise.
    /// </summary>
    private void _EnterGame()
    {
        HttpHelper.HttpRequest(HttpProtocal.Proto_Load_Program_Assets_End, HttpHelper.LogPlayer);
        PingManager.instance.Init();
        _UpdateContent(1.0f);
        OTManager.instance.ReplaceLanguage((Language)PlayerManager.me.playerLanguage);
        SDKHelper.instance.SendUserInfoToLJ(SDKHelper.MessageType.enterServer);
        SDKHelper.instance.SendUserInfoToUc(SDKHelper.MessageType.enterServer);
        if (GameConfig.instance.hasToturial)
        {
            ModuleManager.instance.AddAdditionalModule(typeof(GuideModule));
        }
        else
        {
            ModuleManager.instance.GotoModule(typeof(TownModule));
        }
    }

    /// <summary>
    /// True only when every loader is complete; with no loaders it returns true at once.
    /// </summary>
    private bool _IsAllLoaded()
    {
        IDictionary<string, IBundleLoader> loaders = Engine.Instance.bundleManger.GetAllBundleLoader();
        foreach (IBundleLoader loader in loaders.Values)
        {
            if (!loader.isLoadComplete)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Size-weighted progress over the filtered loaders. For example, sizes 300 and 100 at progress
    /// 0.5 and 1.0 give (150 + 100) / 400 = 0.625; a total size of 0 returns 0.
    /// </summary>
    private float _GetProcess()
    {
        IDictionary<string, IBundleLoader> loaders = Engine.Instance.bundleManger.GetAllBundleLoader();
        uint _sumSize = 0;
        float _loadedSize = 0;
        foreach (IBundleLoader loader in loaders.Values)
        {
            if ((loader.versionBundle.level > 0 && loader.versionBundle.level <= PlayerManager.me.playerLevel) || loader.versionBundle.id == "MAIN")
            {
                _sumSize += loader.versionBundle.size;
                _loadedSize += loader.versionBundle.size * loader.GetProgress();
            }
        }

        return _sumSize > 0 ? (_loadedSize / _sumSize) : 0;
    }
    #endregion Init


    /// <summary>
    /// Sends the startup requests in a fixed order, most without a body. 12900 goes twice, with
    /// type 1 and type 2, 64004 carries hero ids 1, 2 and 3, and 41004 goes through the static
    /// Send.
    /// </summary>
    private void _SendInitPts()
    {
        ProtocolManager.instance.SendMessage(13117);
        ProtocolManager.instance.SendMessage(30000);
        ProtocolManager.instance.SendMessage(10006);
        ProtocolManager.instance.SendMessage(64016);
        ProtocolManager.instance.SendMessage(13107);
        ProtocolManager.instance.SendMessage(13001);
        ProtocolManager.instance.SendMessage(31001);
        ProtocolManager.instance.SendMessage(64012);
        ProtocolManager.instance.SendMessage(15510);
        ProtocolManager.instance.SendMessage(64001);
        //获取远征的数据
        ProtocolManager.instance.SendMessage(12900, new Get_copy_dataUp() { type = 1 });
        ProtocolManager.instance.SendMessage(12900, new Get_copy_dataUp() { type = 2 });
        ProtocolManager.instance.SendMessage(64004, new Update_teamUp() { hero_id = new int[] { 1, 2, 3 } });
        // 神秘商店
        ProtocolManager.instance.SendMessage(17002);
        // 获取附魔数据
        ProtocolManager.instance.SendMessage(28006);
        // boss限时活动上线通知
        ProtocolManager.Send(41004);
        // 角色转聊天室频道
        ProtocolManager.instance.SendMessage(29000);
        //请求聊天记录
        ProtocolManager.instance.SendMessage(29011);
    }
}
