/*
 * Runs the town map screen, where each building is a clickable object that opens a game panel.
 * Awake fills the building labels with localized text. OnEnable builds the building list,
 * subscribes to touch events, the 30030 guild-fight reply and several manager events, syncs the
 * current state, and starts a coroutine that ticks about once per second. Taps are matched to a
 * building, checked against its unlock level, and then either show a hint or send a PureMVC
 * notification that opens the panel. The coroutine refreshes red dots and the guild-fight flag and
 * polls the server for guild-fight info, whose reply resets the countdown it decrements. OnDisable
 * and OnDestroy both call _Dispose, which removes the handlers OnEnable added.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Basic.Net.Protocol;
using System.Collections;
using Config;
using Basic;
using NetProtocol;
using Basic.Views;
using PureMVC.Patterns;
using Basic.Entities;
using Basic.Managers;

/// <summary>
/// Needs a Layout_HollUI on the same GameObject and child objects with the names looked up in Awake
/// and goProphesyRedDot.
/// </summary>
public class HollUI : MonoBehaviour
{
    /// <summary>
    /// Used as both the dispatcher key and the event type when listening with EventManager, so
    /// senders must use this same string for both.
    /// </summary>
    public const string BACK_MAIN_SCENE = "BACK_MAIN_SCENE";         

    /// <summary>
    /// Lets _UpdateCameraPos place the camera only on the first UPDATE_PLAYER event this instance
    /// handles. It is never set back to true, so disabling and enabling the screen again does not
    /// move the camera.
    /// </summary>
    bool _isFirstLogin = true;

    private Layout_HollUI _mLayout;

    /// <summary>
    /// Fetched on first access and then cached. Every button, object and camera property below
    /// reads through it, so those properties throw if the layout component is absent.
    /// </summary>
    private Layout_HollUI _layout
    {
        get
        {
            if(_mLayout == null)
                _mLayout = GetComponent<Layout_HollUI>();                                
            return _mLayout;
        }
    }

    /// <summary>
    /// These properties only forward to the layout. Note that btnSuperShop returns the layout's
    /// btnHideShop field.
    /// </summary>
    public BtnSet btnPVP { get { return _layout.btnPVP; } }

    public BtnSet btnshop                   {       get { return _layout.btnshop;                               } }
    public BtnSet btnGuild                  {       get { return _layout.btnGuild;                              } }
    public BtnSet btnBattle                 {       get { return _layout.btnBattle;                             } }
    public BtnSet btnLottery                {       get { return _layout.btnLottery;                            } }
    public BtnSet btnExpedition             {       get { return _layout.btnExpedition;                         } }
    public BtnSet btnSuperShop              {       get { return _layout.btnHideShop;                           } }
    public BtnSet btnActivityBattle         {       get { return _layout.btnActivityBattle;                     } }
    public BtnSet btnEnchant                {       get { return _layout.btnEnchant;                            } }
    public BtnSet btnProphesy               {       get { return _layout.btnProphesy;                           } }
    public BtnSet btnTreasure               {       get { return _layout.btnTreasure;                           } }

    public GameObject goGuildFightFlag      {       get { return _layout.goGuildFightFlag;                      } }
    public GameObject goPvpShow             {       get { return _layout.goPvpShow;                             } }
    public GameObject goRewardShow          {       get { return _layout.goRewardShow;                          } }
    public GameObject goActivityShow        {       get { return _layout.goActivityShow;                        } }    
    public GameObject goGuildAppliersShow   {       get { return _layout.goGuildAppliersShow;                   } }
    
    public Vector3 afterOpenGuildCameraPos  {       get { return _layout.afterOpenGuildCameraPos;               } }        
    public Vector3 beforeOpenGuildCameraPos {       get { return _layout.beforeOpenGuildCameraPos;              } }        

    GameObject _goProphesyRedDot;
    /// <summary>
    /// Found by the child name "prophesyRedDot", searching inactive children too, and cached after
    /// the first lookup.
    /// </summary>
    public GameObject goProphesyRedDot
    {
        get
        {
            if (null == _goProphesyRedDot)
                _goProphesyRedDot = UIUtil.GetChildByName<Transform>(gameObject,"prophesyRedDot",true).gameObject;
            return _goProphesyRedDot;
        }
    }

    /// <summary>
    /// Both flags are recomputed by _OnUpdateActivityChapter. The coroutine shows them only after
    /// the matching server data has been fetched; before that it uses the login flags.
    /// </summary>
    bool _canEnterActivity = false;    
    bool _canEnterPrediction = false;
    List<BookChapter> _activityBooksToday;
    List<BookChapter> _pridictionBooksToday;

    /// <summary>
    /// Rebuilt on every OnEnable, and cleared and nulled in _Dispose. Within this class it is only
    /// filled and cleared.
    /// </summary>
    List<BtnSet> _allBuilding;


    /// <summary>
    /// _isGuildFightStarted and _guildSeconds are set by the 30030 reply. The coroutine then
    /// decrements _guildSeconds once per tick and uses it to decide when to poll again.
    /// </summary>
    bool _isGuildFightStarted;
    long _guildSeconds;
    private tk2dTextMesh _txtMystery;
    private tk2dTextMesh _txtEnchant;
    private tk2dTextMesh _txtExpedition;
    private tk2dTextMesh _txtActivity;
    private tk2dTextMesh _txtSacrifice;
    private tk2dTextMesh _txtGuild;
    private tk2dTextMesh _txtShop;
    private tk2dTextMesh _txtBattle;
    private tk2dTextMesh _txtPvp;
    private tk2dTextMesh _txtBlack;
    private tk2dTextMesh _txtInterstellar;


    #region Life Cycle
    /// <summary>
    /// Runs once per instance, so the labels keep the text from the language active at load time,
    /// even if the screen is enabled again later.
    /// </summary>
    void Awake() 
    {
        _txtMystery = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtMystery", true);
        _txtEnchant = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtEnchant", true);
        _txtExpedition = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtExpedition", true);
        _txtActivity = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtActivity", true);
        _txtSacrifice = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtSacrifice", true);
        _txtGuild = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtGuild", true);
        _txtShop = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtShop", true);
        _txtBattle = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtBattle", true);
        _txtPvp = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtPvp", true);
        _txtBlack = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtBlack", true);
        _txtInterstellar = UIUtil.GetChildByName<tk2dTextMesh>(gameObject, "txtInterstellar", true);
        _txtMystery.text = OTManager.Get("gui_town_Mystery");
        _txtEnchant.text = OTManager.Get("gui_town_Enchant");
        _txtExpedition.text = OTManager.Get("gui_town_Expedition");
        _txtActivity.text = OTManager.Get("gui_town_Activity");
        _txtSacrifice.text = OTManager.Get("gui_town_Sacrifice");
        _txtGuild.text = OTManager.Get("gui_town_League");
        _txtShop.text = OTManager.Get("gui_town_Shop");
        _txtBattle.text = OTManager.Get("gui_town_Battle");
        _txtPvp.text = OTManager.Get("gui_town_arena");
        _txtBlack.text = OTManager.Get("gui_town_Black");
        _txtInterstellar.text = OTManager.Get("gui_town_Interstellar");
    }


    /// <summary>
    /// In simulator mode nothing is set up: no list, no listeners, no coroutine. In that case the
    /// red dots and flags are never refreshed.
    /// </summary>
    void OnEnable()
    {
        if (GameConfig.ISSIMULATOR)
            return;
        _allBuilding = new List<BtnSet>();
        _ShowSuperShop();
        _allBuilding.Add(btnPVP);
        _allBuilding.Add(btnshop);
        _allBuilding.Add(btnGuild);
        _allBuilding.Add(btnBattle);
        _allBuilding.Add(btnLottery);
        _allBuilding.Add(btnExpedition);
        _allBuilding.Add(btnSuperShop);
        _allBuilding.Add(btnActivityBattle);
        _allBuilding.Add(btnEnchant);
        _allBuilding.Add(btnProphesy);
        _allBuilding.Add(btnTreasure);

        TouchWatcher.onClickTargetHandler += TouchWatcher_onTouchTargetHandler;
        TouchWatcher.onMouseDownTargetHandler += TouchWatcher_onMouseDownTargetHandler;
        TouchWatcher.onMouseUp += TouchWatcher_onMouseUpHandler;

        // The same id, 30030, is used for the request the coroutine sends, so each reply comes
        // back to _OnGuildFightInfo.
        ProtocolManager.AddListener(30030,new PtAction<Guild_fight_infoDown>(_OnGuildFightInfo));
    
        EventManager.instance.AddEventListener(BACK_MAIN_SCENE,BACK_MAIN_SCENE, _OnBackMainScene);
        EventManager.instance.AddEventListener(MailManager.instance,"UPDATE_MAILS",_OnMailUpdate);
        EventManager.instance.AddEventListener(BookManager.instance, "UPDATE_ACTIVITY_TIME_DATA", _OnUpdateActivityChapter);
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_APPLIER_NUM_UPDATED", _OnGuildAppliersNumUpdated);
        // Two separate handlers listen to UPDATE_PLAYER: one places the camera, the other
        // refreshes button visibility.
        EventManager.instance.AddEventListener(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _UpdateCameraPos);
        EventManager.instance.AddEventListener(MysteryShopTimeManager.Instance, MysteryShopTimeManager.UPDATE_SUPER_SHOP_TIME, _ShowSuperShop);
        EventManager.instance.AddEventListener(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnUpdatePlayerLongDate);
        EventManager.instance.AddEventListener(PlayerManager.instance, PlayerManager.SHOW_HIDE_MODULE, _DealHideModule);
        // Started by name so that StopCoroutine("_Start") in _Dispose can stop it. A coroutine
        // started from an IEnumerator could not be stopped by name.
        StartCoroutine("_Start");

        // Events raised while the screen was disabled are missed, so these calls bring the badges
        // and buttons up to date straight away.
        _OnMailUpdate();
        _OnUpdateActivityChapter();
        _OnGuildAppliersNumUpdated();
        _ShowHideBtnCheck();

    }

    /// <summary>
    /// The treasure building is drawn only when the player's level is at least
    /// mineCommonTplItem[0].openLevel and updateModuleArray[4] equals 1. A null array, or one with
    /// fewer than five entries, counts as hidden. For example, at level 20 with openLevel 15 and
    /// array {0,0,0,0,1} it is shown; with an array of length 4 it is hidden.
    /// </summary>
    private void _DealHideModule()
    {        
        //如果第5位为1，说明这个模块显示，否则就隐藏
        bool dealHideModule = false;
        if (PlayerManager.instance.updateModuleArray != null && PlayerManager.instance.updateModuleArray.Length > 4)
        {
            dealHideModule = PlayerManager.instance.updateModuleArray[4] == 1;
        }        

        if (PlayerManager.me.playerLevel < TPLManager.instance.mineCommonTplItem[0].openLevel || !dealHideModule)
        {
            // Only renderers are switched off; the GameObject stays active. That is why the click
            // handler makes its own level and module checks.
            if (btnTreasure.goBtn)
            {
                var mr = btnTreasure.goBtn.transform.GetComponent<MeshRenderer>();
                if (null != mr)
                    mr.enabled = false;

                // GetComponentsInChildren includes the root object, so the root renderer is set a
                // second time here. This has no extra effect.
                var mrs = btnTreasure.goBtn.transform.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0, count = mrs.Length; i < count; i++)
                {
                    mrs[i].enabled = false;
                }
            }            
        }
        else
        {
            if (btnTreasure.goBtn)
            {
                var mr = btnTreasure.goBtn.transform.GetComponent<MeshRenderer>();
                if (null != mr)
                    mr.enabled = true;

                var mrs = btnTreasure.goBtn.transform.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0, count = mrs.Length; i < count; i++)
                {
                    mrs[i].enabled = true;
                }
            }            
        }
    }

    /// <summary>
    /// Shows at most one tutorial per return to the main scene. The first branch whose tutorial is
    /// not yet passed and whose condition holds wins, so the order of branches is the priority
    /// order. For example, a level-12 player who has passed neither GUIDE_POINT1010 nor
    /// GUIDE_COMMON_FIGHT gets GUIDE_POINT1010 first.
    /// </summary>
    void _OnBackMainScene()
    {

        if(!GuideModule.IsToturialPassed(ToturialType.GUIDE_POINT1010)&& PlayerManager.me.playerLevel >= 7)            
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, new object[] { ToturialType.GUIDE_POINT1010, 1 });
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_POINT1008)&& PlayerManager.me.playerLevel >= PlayerManager.instance.showPvPLevel 
            && Basic.Views.Panel.allPanels.Count == 0 && HeroManager.instance.GetTeamHeroIDs(TeamKind.PVP).Count == 0)
        {
            // Scrolls the map so the building being taught is on screen before the tutorial
            // begins.
            CameraControl.instance.dragger.AutoDrag(DragAlign.Left);
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, new object[] { ToturialType.GUIDE_POINT1008, 1 });
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_COMMON_FIGHT)&&PlayerManager.me.playerLevel >= 12)
        {
            // Some branches pass the tutorial type alone and others pass an object[] with the type
            // and 1. The receiver handles each form, so keep each branch's argument shape as it
            // is.
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_COMMON_FIGHT);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_Common_SHOP) && PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel)
        {
            CameraControl.instance.dragger.AutoDrag(DragAlign.Left);
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_Common_SHOP);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_Common_ENCHANTING) && PlayerManager.me.playerLevel >= PlayerManager.instance.showEnchantingLevel)
        {
            CameraControl.instance.dragger.AutoDrag(DragAlign.Right);
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_Common_ENCHANTING);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_Common_ACTIVITY) && PlayerManager.me.playerLevel >= PlayerManager.instance.showActivityBattleLevel)
        {
            CameraControl.instance.dragger.AutoDrag(DragAlign.Center);
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_Common_ACTIVITY);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_Common_EXPEDITION) && PlayerManager.me.playerLevel >= PlayerManager.instance.showExpeditionLevel)
        {
            CameraControl.instance.dragger.AutoDrag(DragAlign.Right);
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_Common_EXPEDITION);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_Common_GUILD) && PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildLevel)
        {
            CameraControl.instance.dragger.AutoDrag(DragAlign.Center);
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_Common_GUILD);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_Common_GUILD_EXPEDITION) && PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel)
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_Common_GUILD_EXPEDITION);
            CameraControl.instance.dragger.AutoDrag(DragAlign.Center);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_FIRST) && TaskManager.instance.IsFinishedTaskById(7000))
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_FIRST);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_NEWREWARD) && TaskManager.instance.IsFinishedTaskById(7002))
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_NEWREWARD);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_UPGRADETIP) && TaskManager.instance.IsFinishedTaskById(7001))
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_UPGRADETIP);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_UPGRADETIP2) && TaskManager.instance.IsFinishedTaskById(7003))
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_UPGRADETIP2);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_NEWBIE) && TaskManager.instance.IsFinishedTaskById(1305))
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_NEWBIE);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_PROPHESY) && TaskManager.instance.IsFinishedTaskById(1500) && BookManager.instance.IsTurnPassed(BookManager.instance.turns[12]))
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_PROPHESY);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_TREASURE) && PlayerManager.me.playerLevel >= PlayerManager.instance.showTreasureLevel)
        {
            CameraControl.instance.dragger.AutoDrag(DragAlign.Right);
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_TREASURE);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_RECOMMANDHERO) && PlayerManager.me.playerLevel >= PlayerManager.instance.showRecommandHero)
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.GUIDE_RECOMMANDHERO);
            return;
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.GUIDE_NEWBIEHERE))
        {
            var heroProxy = Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
            var filtertype = HeroProxy.FilterType.All;
            var canCallHeros = heroProxy.GetFilterCanCallHeroes(filtertype);
            if (canCallHeros.Count > 0)
            {
                Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, new object[] { ToturialType.GUIDE_NEWBIEHERE, 1 });
                return;
            }
        }


    }

    /// <summary>
    /// On teardown Unity calls OnDisable and then OnDestroy, so _Dispose can run twice. Removing a
    /// C# event handler that is not subscribed does nothing.
    /// </summary>
    void OnDestroy()
    {
        _Dispose();
    }
    void OnDisable()
    {
        _Dispose();
        // Asks Unity to release assets that are no longer referenced, each time the town screen is
        // disabled.
        Resources.UnloadUnusedAssets();
    }

    void _Dispose()
    {
        TouchWatcher.onClickTargetHandler -= TouchWatcher_onTouchTargetHandler;
        TouchWatcher.onMouseDownTargetHandler -= TouchWatcher_onMouseDownTargetHandler;
        TouchWatcher.onMouseUp -= TouchWatcher_onMouseUpHandler;

        EventManager.instance.RemoveEventListener(BACK_MAIN_SCENE, BACK_MAIN_SCENE, _OnBackMainScene);
        EventManager.instance.RemoveEventListener(MailManager.instance, "UPDATE_MAILS", _OnMailUpdate);
        EventManager.instance.RemoveEventListener(BookManager.instance, "UPDATE_ACTIVITY_TIME_DATA", _OnUpdateActivityChapter);
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_APPLIER_NUM_UPDATED", _OnGuildAppliersNumUpdated);
        EventManager.instance.RemoveEventListener(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _UpdateCameraPos);
        EventManager.instance.RemoveEventListener(MysteryShopTimeManager.Instance, MysteryShopTimeManager.UPDATE_SUPER_SHOP_TIME, _ShowSuperShop);
        EventManager.instance.RemoveEventListener(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnUpdatePlayerLongDate);
        EventManager.instance.RemoveEventListener(PlayerManager.instance, PlayerManager.SHOW_HIDE_MODULE, _DealHideModule);

        // Builds a new delegate over the same method and target. C# delegates compare equal by
        // method and target, so this matches the one that was added.
        ProtocolManager.RemoveListener(30030,new PtAction<Guild_fight_infoDown>(_OnGuildFightInfo));
        // Checked because _Dispose may run twice, or after OnEnable returned early in simulator
        // mode.
        if (_allBuilding != null)
        {
            _allBuilding.Clear();
            _allBuilding = null;
        }
        StopCoroutine("_Start");
    }

    /// <summary>
    /// If the player's level is at or above showGuildLevel, the camera goes to
    /// afterOpenGuildCameraPos; otherwise it goes to beforeOpenGuildCameraPos. For example, with
    /// showGuildLevel 20, a level-25 player gets the after position. The same position is also
    /// written into the cameraData entry of type DontKnow, so that entry must exist.
    /// </summary>
    void _UpdateCameraPos()
    {
        if (_isFirstLogin)
        {
            _isFirstLogin = false;
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildLevel)
            {
                Camera.main.transform.position = afterOpenGuildCameraPos;
                CameraControl.instance.cameraData.Find((item) => { return item.type == CameraData.Type.DontKnow; }).position = afterOpenGuildCameraPos;
            }
            else
            {
                Camera.main.transform.position = beforeOpenGuildCameraPos;
                CameraControl.instance.cameraData.Find((item) => { return item.type == CameraData.Type.DontKnow; }).position = beforeOpenGuildCameraPos;
            }
        }
    }
    

    /// <summary>
    /// Loops until _Dispose stops it, waiting one second of scaled game time between passes. For
    /// each badge it uses the login-time flag until the real data has been fetched, and the
    /// computed value after that.
    /// </summary>
    IEnumerator _Start()
    {
        while(true)
        {
            if (GetDataOnce.hadGetData_copy_active)
            {
                goActivityShow.SetActive(_canEnterActivity);
            }
            else
            {
                goActivityShow.SetActive(GetDataOnce.login_copy_active);
            }

            if (GetDataOnce.hadGetData_lottery)
            {
                goRewardShow.SetActive(LotteryGoodsManager.Instance.IsFree(LotteryId.MYSTERY) || LotteryGoodsManager.Instance.IsFree(LotteryId.GOLD));
            }
            else
            {
                goRewardShow.SetActive(GetDataOnce.login_lottery);
            }
            // Runs once per session: the login PVP flag is copied into PVPManager.isOperate, and
            // hadGetData_pvp is set so later ticks keep whatever value PVPManager holds.
            if (!GetDataOnce.hadGetData_pvp)
            {
                GetDataOnce.hadGetData_pvp = true;
                PVPManager.instance.isOperate = GetDataOnce.login_pvp;
            }

            goPvpShow.SetActive(PVPManager.instance.isOperate);

           
            if (GetDataOnce.hadGetData_high_copy_active)
            {
                goProphesyRedDot.SetActive(_canEnterPrediction);
            }
            else
            {
                goProphesyRedDot.SetActive(GetDataOnce.login_high_copy_active);
            }

            if (GuildManager.instance.isHaveGuild)
            {
                // Sends a request whenever the counter is divisible by 30, including zero and
                // negative values, since C# % keeps the sign. For example, if a reply sets 95, the
                // next request goes at 90. Starting from 0, the counter goes -1, -2, and so on,
                // and the first request goes at -30, because -30 % 30 == 0. Each reply resets the
                // counter to the server's value.
                _guildSeconds--;
                if (_guildSeconds % 30 == 0)
                {
                    Debug.Log("_GuildSeconds:" + _guildSeconds);
                    ProtocolManager.instance.SendMessage(30030, new Guild_fight_infoUp());
                }

                // Changes the flag only when its state differs, to avoid calling SetActive every
                // second.
                if (_isGuildFightStarted && !goGuildFightFlag.activeSelf)
                {
                    goGuildFightFlag.SetActive(true);
                }
                else if(!_isGuildFightStarted && goGuildFightFlag.activeSelf)
                {
                    goGuildFightFlag.SetActive(false);
                }
            }
            else
            {
                // With no guild, the flag is hidden and the counter goes back to zero, so joining
                // a guild restarts the 30-tick polling from a known value.
                if(goGuildFightFlag.activeSelf)
                    goGuildFightFlag.SetActive(false);
                if (_guildSeconds != 0)
                {
                    _guildSeconds = 0;
                }          
            }


            yield return new WaitForSeconds(1.0f);
        }
    }

    

    /// <summary>
    /// The error code is ignored, a null reply changes nothing, and an unlisted type keeps the
    /// previous state. Only GUILD_TYPE_HAVE_OPP marks the fight as started. The countdown is taken
    /// from fightStartTime for the not-started and ended types, and from endTime for the others.
    /// </summary>
    void _OnGuildFightInfo(int errCode, Guild_fight_infoDown down)
    {
        if (down != null)
        {
            switch (((GuildManager.GuildFightType)down.type))
            {
                case GuildManager.GuildFightType.GUILD_FIGHT_TYPE_NOT_STARTED:
                    _isGuildFightStarted = false;
                    _guildSeconds = down.fightStartTime;
                    break;
                case GuildManager.GuildFightType.GUILD_FIGHT_TYPE_NO_OPP:
                    _isGuildFightStarted = false;
                    _guildSeconds = down.endTime;
                    break;
                case GuildManager.GuildFightType.GUILD_TYPE_HAVE_OPP:
                    _isGuildFightStarted = true;
                    _guildSeconds = down.endTime;
                    break;
                case GuildManager.GuildFightType.GUILD_TYPE_END:
                    _isGuildFightStarted = false;
                    _guildSeconds = down.fightStartTime;
                    break;
                case GuildManager.GuildFightType.GUILD_TYPE_TODAY_CREATE:
                    _isGuildFightStarted = false;
                    _guildSeconds = down.endTime;
                    break;
            }
        }    
    }

    /// <summary>
    /// Both flags start false and become true only when a chapter open today is found that can
    /// still be fought. A chapter qualifies if it has no activity record for its activityType, or
    /// if its fightcount is below turns[0].maxTimes. For example, with maxTimes 3, fightcount 2
    /// qualifies and 3 does not.
    /// </summary>
    void _OnUpdateActivityChapter()
    {
        _canEnterActivity = false;
        _canEnterPrediction = false;
        _activityBooksToday = BookManager.instance.chapter.FindAll((item) => { return item.type == DotaType.Activity && item.chapter.openDay.Contains((Week)BookManager.instance.today) ; });
        // Prediction chapters are matched against BookManager.instance.number cast to Week, while
        // activity chapters use BookManager.instance.today.
        _pridictionBooksToday = BookManager.instance.chapter.FindAll((item) => { return item.type == DotaType.Prediction && item.chapter.openDay.Contains((Week)BookManager.instance.number); });

        if (PlayerManager.me.playerLevel >= PlayerManager.instance.showActivityBattleLevel && _activityBooksToday != null && _activityBooksToday.Count > 0)
        {
            foreach (var item in _activityBooksToday)
            {
                var book = item;
                var activityData = BookManager.instance.Getactivity.Find((item2) => { return item2.type_id == (int)book.chapter.activityType; });
                if (activityData == null)
                {
                    _canEnterActivity = true;
                    break;
                }
                else
                {
                    if (activityData.fightcount < book.chapter.turns[0].maxTimes)
                    {
                        _canEnterActivity = true;
                        break;
                    }
                }
            }
        }

        // Prediction uses showGuildExpeditionLevel, the same level that gates the prophesy button
        // in the click handler and in _ShowHideBtnCheck.
        if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel && _pridictionBooksToday != null && _pridictionBooksToday.Count > 0)
        {
            foreach (var item in _pridictionBooksToday)
            {
                var book = item;
                var activityData = BookManager.instance.Getactivity.Find((item2) => { return item2.type_id == (int)book.chapter.activityType; });
                if (activityData == null)
                {
                    _canEnterPrediction = true;
                    break;
                }
                else
                {
                    if (activityData.fightcount < book.chapter.turns[0].maxTimes)
                    {
                        _canEnterPrediction = true;
                        break;
                    }
                }
            }
        }
    }

    void _OnGuildAppliersNumUpdated()
    {
        // Shows the applier badge only when appliersNum is positive; zero or a negative count
        // hides it.
        if (GuildManager.instance.appliersNum > 0)
            goGuildAppliersShow.SetActive(true);
        else
            goGuildAppliersShow.SetActive(false);
    }

    void _OnMailUpdate()
    {
        
    }

    /// <summary>
    /// Bound to UPDATE_PLAYER, so a level-up or other player update redraws the super shop and the
    /// level-gated buttons.
    /// </summary>
    void _OnUpdatePlayerLongDate()
    {
        _ShowSuperShop();
        _ShowHideBtnCheck();
    }

    /// <summary>
    /// Battle, lottery and super shop are not level-gated here. The treasure building is handled by
    /// _DealHideModule with its own rules.
    /// </summary>
    void _ShowHideBtnCheck()
    {
        _btnHideCheck(btnPVP, PlayerManager.instance.showPvPLevel);
        _btnHideCheck(btnshop, PlayerManager.instance.showShopLevel);
        _btnHideCheck(btnGuild, PlayerManager.instance.showGuildLevel);
        _btnHideCheck(btnExpedition, PlayerManager.instance.showExpeditionLevel);
        _btnHideCheck(btnActivityBattle, PlayerManager.instance.showActivityBattleLevel);
        _btnHideCheck(btnEnchant, PlayerManager.instance.showEnchantingLevel);
        _btnHideCheck(btnProphesy, PlayerManager.instance.showGuildExpeditionLevel);
        _DealHideModule();
    }

    /// <summary>
    /// Changes renderers only, not the object. For example, with showLevel 10 a level-9 player sees
    /// no building, and at level 10 it is drawn again.
    /// </summary>
    void _btnHideCheck(BtnSet bs, int showLevel)
    {
        if (PlayerManager.me.playerLevel < showLevel)
        {
            if (bs.goBtn)
            {
                var mr = bs.goBtn.transform.GetComponent<MeshRenderer>();
                if (null != mr)
                    mr.enabled = false;

                var mrs = bs.goBtn.transform.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0, count = mrs.Length; i < count; i++)
                {
                    mrs[i].enabled = false;
                }
            }            
        }
        else
        {
            if (bs.goBtn)
            {
                var mr = bs.goBtn.transform.GetComponent<MeshRenderer>();
                if (null != mr)
                    mr.enabled = true;

                var mrs = bs.goBtn.transform.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0, count = mrs.Length; i < count; i++)
                {
                    mrs[i].enabled = true;
                }
            }            
        }
    }

    /// <summary>
    /// Shows the super shop if any one of the three shop types is open now. Unlike the level-gated
    /// buttons, it activates or deactivates goBtn and goImg themselves. It also runs from OnEnable
    /// and on UPDATE_SUPER_SHOP_TIME.
    /// </summary>
    void _ShowSuperShop()
    {
        bool _isOpenTime1 = MysteryShopTimeManager.Instance.IsCanOpenShop(ShopCommodity.ShopType.TYPE_QH_FD);
        bool _isOpenTime2 = MysteryShopTimeManager.Instance.IsCanOpenShop(ShopCommodity.ShopType.TYPE_WL_GD);
        bool _isOpenTime3 = MysteryShopTimeManager.Instance.IsCanOpenShop(ShopCommodity.ShopType.TYPE_XC_YM);
        if(_isOpenTime1 || _isOpenTime2 || _isOpenTime3)
        {
            btnSuperShop.goBtn.SetActive(true);
            btnSuperShop.goImg.SetActive(true);
        }
        else
        {
            btnSuperShop.goBtn.SetActive(false);
            btnSuperShop.goImg.SetActive(false);
        }
    }


    void TouchWatcher_onMouseDownTargetHandler(GameObject go)
    {
    }

    void TouchWatcher_onMouseUpHandler()
    {
    }

    /// <summary>
    /// Compares the tapped object with each building in turn; the first match handles the tap.
    /// Locked buildings show the town_open_limit hint filled with the required level. Battle,
    /// lottery and super shop have no level check here.
    /// </summary>
    void TouchWatcher_onTouchTargetHandler(GameObject go)
    {        
        if (go == btnPVP.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showPvPLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[1] { PlayerManager.instance.showPvPLevel.ToString() }));
                return;
            }
            _OnClickPVP();
        }
        else if (go == btnshop.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showShopLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[1] { PlayerManager.instance.showShopLevel.ToString() }));
                return;
            }
            _OnClickShop();
        }
        else if (go == btnGuild.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[1] { PlayerManager.instance.showGuildLevel.ToString() }));
                return;
            }
            _OnClickGuild();
        }
        else if (go == btnBattle.goBtn)
        {
            _OnClickBattleMap();
        }
        else if (go == btnLottery.goBtn)
        {
            _OnClickLottery();
        }
        else if (go == btnExpedition.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showExpeditionLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[1] { PlayerManager.instance.showExpeditionLevel.ToString() }));
                return;
            }
            _OnClickExpedition();
        }
        else if (go == btnSuperShop.goBtn)
        {
            _OnClickSuperShop();
        }
        else if (go == btnActivityBattle.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showActivityBattleLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[1] { PlayerManager.instance.showActivityBattleLevel.ToString() }));
                return;
            }
            _OnClickActivityBattle();
        }
        else if (go == btnEnchant.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showEnchantingLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[1] { PlayerManager.instance.showEnchantingLevel.ToString() }));
                return;
            }
            _OnClickEnchant();
        }
        else if (go.name == "btnProphesy")
        {
            Audio.PlayClickOk();
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel)
            {
                // Sends a 27000 request for every prediction chapter. The panel opens at once only
                // if that data was fetched before; otherwise a 27006 request is sent instead.
                BookManager.instance.chapters.Find((item) => { return item.type == DotaType.Prediction; }).chapters.ForEach((item) => { ProtocolManager.Send(27000, new Get_copy_active_dataUp() { type_id = (byte)item.chapter.activityType}); });
                PlayerManager.instance.activityTag = true;
                if (GetDataOnce.hadGetData_high_copy_active)
                {
                    Facade.Instance.SendNotification(ActivityNotes.SHOW_GUILD_EXPEDITION);
                    Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
                }
                else
                {
                    ProtocolManager.instance.SendMessage(27006, null);
                }
            }
            else
            {
                Hint.Show(OTManager.Get("prophesy_level_enter_limit", new string[1] { PlayerManager.instance.showGuildExpeditionLevel.ToString() }));
            }
        }
        else if (go == btnTreasure.goBtn)
        {
            Audio.PlayClickOk();
            //先判断是否显示
            bool dealHideModule = true;
            // Here a module array of four or fewer entries keeps the default of true, and the
            // level gate alone decides.
            if(PlayerManager.instance.updateModuleArray.Length>4)
            {
                dealHideModule = PlayerManager.instance.updateModuleArray[4] == 1;
            }
            if(dealHideModule)
            {
                if (PlayerManager.me.playerLevel >= TPLManager.instance.mineCommonTplItem[0].openLevel)
                {
                    Facade.Instance.SendNotification(TreasureNotes.SHOW_TREASUREPANEL);
                }
                else
                {
                    // Reuses the prophesy_level_enter_limit hint text, filled with the treasure
                    // open level.
                    Hint.Show(OTManager.Get("prophesy_level_enter_limit", new string[1] { TPLManager.instance.mineCommonTplItem[0].openLevel.ToString() }));
                }
            }
           
        }
    }

    void _OnClickSuperShop()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(ShopNotes.SHOW_SUPER_SHOP_ENTRY_PANEL);

    }

    void _OnClickEnchant()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(EnchantingNote.SHOW_ENCHANTING_PANEL);
    }

    /// <summary>
    /// Without fetched activity data, this only sets isClickActivity and sends a 27000 request per
    /// activity chapter; no panel is opened from here in that case.
    /// </summary>
    void _OnClickActivityBattle()
    {
        Audio.PlayClickOk();
        if (GetDataOnce.hadGetData_copy_active)
        {
            Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
            Facade.Instance.SendNotification(ActivityNotes.SHOW_ACTIVITY_BATTLE_PANEL);
        }
        else
        {
            BookManager.instance.isClickActivity = true;
            BookManager.instance.chapters.Find((item) => { return item.type == DotaType.Activity; }).chapters.ForEach((item) => { ProtocolManager.Send(27000, new Get_copy_active_dataUp() { type_id = (byte)item.chapter.activityType }); });
        }
    }

    void _OnClickPVP()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(PVPNote.SHOW_PVP_PANEL);

    }
    void _OnClickNoticeWar()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(AnnouncementNotes.SHOW_ANNOUNCEMENT_PANEL);
    }

    void _OnClickShop()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(ShopNotes.SHOW_SHOP, ShopCommodity.ShopType.TYPE_NORMAL);
    }
    void _OnClickGuild()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);     

    }
    void _OnClickBattleMap()
    {
        Audio.PlayClickOk();
        // BookModule.EnterIn runs before the notifications, so it takes effect before the battle
        // panel is shown.
        BookModule.EnterIn();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(BookNotes.SHOW_BATTLE_PANEL, DotaType.Normal);
    }
    /// <summary>
    /// Both branches open the lottery panel. Without fetched data, the 23001 request is sent first.
    /// </summary>
    void _OnClickLottery()
    {
        PlayerManager.instance.lotteryTag = true;
        Audio.PlayClickOk();
        if (GetDataOnce.hadGetData_lottery)
        {
            Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
            Facade.Instance.SendNotification(LotteryNotes.SHOW_LOTTERY);
        }
        else
        {
            //发送消息获取抽奖数据
            ProtocolManager.instance.SendMessage(23001, null);
            Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
            Facade.Instance.SendNotification(LotteryNotes.SHOW_LOTTERY);
        }
    }
    void _OnClickExpedition()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(ExpeditionNote.SHOW_EXPEDITION_PANEL);
    }
    #endregion
}
