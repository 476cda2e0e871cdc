/*
 * Drives the guild fight screen: the player's own attack count and its timer, the plunder and buff
 * readout, the rewards countdown, an enemy guild summary and a paged enemy list. _Init resolves
 * child widgets, subscribes click handlers, a guild-manager event and a protocol listener, and
 * tells the server the window is open; _Dispose detaches most of these. Data arrives through
 * OnUpdateOneselfInfo for the player's own record and through the public GuildFightInfo for
 * fight-wide data. The _UpdateTime coroutine started in OnEnable ticks both countdowns once a
 * second. Enemy pages live in a GuildFightPanelPages component that is found only once fight or
 * refresh data arrives.
 */
using UnityEngine;
using System.Collections;
using Basic.Net;
using Basic.Net.Protocol;
using Basic.Managers;
using NetProtocol;
using System.Collections.Generic;
using PureMVC.Patterns;

public class GuildFightPanel :Panel
{
    private Layout_GuildFightPanel _mLayout;
    private GuildFightEnemyPage[] _pages;
    private UISprite _imgFrame;

    Layout_GuildFightPanel _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildFightPanel>();
            }
            return _mLayout;
        }
    }
    public UISprite dragPanel {
        get {
            return _layout.dragPanel;
        }
    }

    public float tolerance {
        get {
            return _layout.tolerance;
        }
    }

    public UICenterOnChild centerOnChild {
        get {
            return _layout.centerOnChild;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }
    
    public UIButton btnWebClose
    {
        get
        {
            return _layout.btnWebClose;
        }
    }

    public UILabel plunder
    {
        get
        {
            return _layout.plunder;
        }
    }
    
    public UILabel rank
    {
        get
        {
            return _layout.rank;
        }
    }

    public UILabel textPlayerName
    {
        get
        {
            return _layout.textPlayerName;
        }
    }

    public UILabel textAttackNum
    {
        get
        {
            return _layout.textAttackNum;
        }
    }
    
    public UILabel offensiveTimes {
        get {
            return _layout.offensiveTimes;
        }
    }

    public UILabel endDistance
    {
        get
        {
            return _layout.endDistance;
        }
    }
    
    /// <summary>
    /// These widgets are not exposed by the layout component, so they are looked up by child name
    /// on first access and cached.
    /// </summary>
    private UILabel _rewardsCountDownValue;
    public UILabel rewardsCountDownValue
    {
        get
        {
            if(null == _rewardsCountDownValue)
            {
                _rewardsCountDownValue = UIUtil.GetChildByName<UILabel>(gameObject,"RewardsCountDownValue",true);
            }
            return _rewardsCountDownValue;
        }
    }
    
    private UILabel _rewardsCountDownTitle;
    public UILabel rewardsCountDownTitle
    {
        get
        {
            if(null == _rewardsCountDownTitle)
            {
                _rewardsCountDownTitle = UIUtil.GetChildByName<UILabel>(gameObject,"RewardsCountDownTitle",true);
            }
            return _rewardsCountDownTitle;
        }
    }

    public UILabel labelBuff
    {
        get
        {
            return _layout.labelBuff;
        }
    }

    public UISprite spriteBuff
    {
        get
        {
            return _layout.spriteBuff;
        }
    }

    public UILabel labelLevel
    {
        get
        {
            return _layout.labelLevel;
        }
    }
    
    public UISprite labelIcon
    {
        get
        {
            return _layout.labelIcon;   
        }
    }

    public UIButton rankBtn
    {
        get
        {
            return _layout.rankBtn;
        }
    }

    public UIButton fightStatisticsBtn
    {
        get
        {
            return _layout.fightStatisticsBtn;
        }
    }

    public UILabel vactorLabel
    {
        get
        {
            return _layout.vactorLabel;
        }
    }    

    public UIButton enemyGuildInfoBtn
    {
        get
        {
            return _layout.enemyGuildInfoBtn;
        }
    }
    
    public UIButton ruleBtn
    {
        get
        {
            return _layout.ruleBtn;
        }
    }

    public GameObject goGuild
    {
        get
        {
            return _layout.goGuild;
        }
    }
    public GameObject goRevert
    {
        get
        {
            return _layout.goRevert;
        }
    }

    /// <summary>
    /// Besides caching, reading this property (or strongerBtn) is what fills _weakerBtn, and
    /// _UpdateRefreshBtnStatus reads that field directly.
    /// </summary>
    private UIButton _weakerBtn;
    public UIButton weakerBtn
    {
        get
        {
            if(null == _weakerBtn)
            {
                _weakerBtn = UIUtil.GetChildByName<UIButton>(gameObject,"btnWeaker",true);
            }
            return _weakerBtn;
        }
    }

    public GameObject goEditorFightTeam
    {
        get
        {
            return _layout.goEditorFightTeam;
        }
    }

    private UIButton _strongerBtn;
    public UIButton strongerBtn
    {
        get
        {
            if(null == _strongerBtn)
            {
                _strongerBtn = UIUtil.GetChildByName<UIButton>(gameObject,"btnStronger",true);
            }
            return _strongerBtn;
        }
    }

    GuildFightPanelPages page;
    GameObject _goGh;
    GameObject _btnLeft;
    GameObject _btnRight;
    /// <summary>
    /// The reward round named in the countdown title; it is replaced by GuildFightInfo and
    /// UpdateRewardsTime.
    /// </summary>
    private int _rewardsIndex = 1;

    /// <summary>
    /// The page shown by the enemy pager. Its setter is private, so outside code goes through
    /// UpdatePagesIndex, which also refreshes the arrow and refresh buttons.
    /// </summary>
    private int _nowPageIndex = 0;
    public int nowPageIndex{
        get{
            return _nowPageIndex;
        }
        private set{
            _nowPageIndex = value;
        }
    }

    private int _intendingPageIndex = 0;
    public int intendingPageIndex{
        get{
            return _intendingPageIndex;
        }
        set{
            _intendingPageIndex = value;
        }
    }
    
    private Vector3 _lastClickPosition = new Vector3();
    public Vector3 lastClickPosition{
        get{
            return _lastClickPosition;   
        }
        set{
            _lastClickPosition = value;
        }
    }

    /// <summary>
    /// Seconds until the next attack is added and seconds until the rewards end; _UpdateTime counts
    /// both down.
    /// </summary>
    private int surplusAtkTime;
    private long surplusEndTime;
    /// <summary>
    /// Becomes true once the server reports a fight start time of zero or less. It gates the guild
    /// section and the rewards countdown.
    /// </summary>
    private bool _isGuildFightStarted = false;

    private GuildFightStatisticsPanel _statisticPanel;
    public GuildFightStatisticsPanel statisticPanel
    {
        get
        {
            return _statisticPanel;
        }
        set
        {
            _statisticPanel = value;
        }
    }

    /// <summary>
    /// Enemy guild summary built in GuildFightInfo and shown on demand by
    /// _OnClickEnemyGuildInfoBtn.
    /// </summary>
    NetProtocol.Guild_fight_infoDown _enemyGuildData;
    string _enemyGuildName;
    string _enemyGuildOwnerName;
    int _enemyGuildMemberNum;
    int _enemyGuildPower;
    
    /// <summary>
    /// Set in _Opened; until then _UpdateSelfBaseInfo returns without doing anything.
    /// </summary>
    private bool _isOpened = false;
    
	/// <summary>
	/// Blanks the labels, hides the buff icon and marks no buff effect tier as active before any
	/// data arrives.
	/// </summary>
	protected override void _PreStart()
	{
        plunder.text = string.Empty;
        offensiveTimes.text = string.Empty;
        endDistance.text = string.Empty;
        labelBuff.text = "0";
        labelLevel.text = string.Empty;
        _ActivatedBuffEffectsIndex = kNoneBuffEffects;
        spriteBuff.gameObject.SetActive(false);
    }

    /// <summary>
    /// Child widgets are resolved before any handler is wired. weakerBtn and strongerBtn are read
    /// here, so their backing fields are filled before _UpdateRefreshBtnStatus needs them.
    /// </summary>
    protected override void _Init()
    {
        _btnLeft = UIUtil.GetChildByName<Transform>(gameObject,"btnLeft",true).gameObject;
        _btnRight = UIUtil.GetChildByName<Transform>(gameObject,"btnRight",true).gameObject;
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject,"SpHeroFG",true);
        _goGh = UIUtil.GetChildByName<Transform>(gameObject,"GH",true).gameObject;
        
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClosePanel;
        Pool.GetComponent<UIEventListener>(rankBtn).onClick += OnRankPanel;
        Pool.GetComponent<UIEventListener>(fightStatisticsBtn).onClick += OnFightStatisticsPanel;
        Pool.GetComponent<UIEventListener>(enemyGuildInfoBtn).onClick += _OnClickEnemyGuildInfoBtn;
        Pool.GetComponent<UIEventListener>(ruleBtn).onClick += _OnClickRuleBtn;

        Pool.GetComponent<UIEventListener>(_btnLeft).onClick += _OnClickLeft;
        Pool.GetComponent<UIEventListener>(_btnRight).onClick += _OnClickRight;

        Pool.GetComponent<UIEventListener>(weakerBtn).onClick += _OnClickRefreshWeakerBtn;
        Pool.GetComponent<UIEventListener>(strongerBtn).onClick += _OnClickRefreshStrongerBtn;
        // The team editor button is optional in the layout; the same null test guards its removal
        // in _Dispose.
        if(goEditorFightTeam!=null)
        {
            Pool.GetComponent<UIEventListener>(goEditorFightTeam).onClick += _OnClickEditorFightTeam;    
        }
        

        _UpdateRefreshBtnStatus();
		
		if(btnWebClose)	{
			btnWebClose.gameObject.SetActive(false);
		}
		btnClose.gameObject.SetActive(true);

        // Listens for updates to the player's own guild record, then sends the open-window message
        // with status 1 and posts GUILD_ONESELF_INFO.
        EventManager.instance.AddEventListener(GuildManager.instance,"GUILD_UPDATE_ONESELF_INFO",OnUpdateOneselfInfo);
        // Answers to the enemy refresh requests (types 1, 2 and 3) come back on this protocol id.
        ProtocolManager.instance.AddProtocolListent<PtAction<NetProtocol.GuildRefreshEnemiesDown>>((int)ProtoID.S2C_GUILD_RESET_SUCCESS,_OnPromotingEnemiesUpdated);
        ProtocolManager.instance.SendMessage((int)ProtoID.C2S_GUILD_OPEN_WND,new OpenGuildFightPanelStatusUp(){status = 1});
        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
	}

    /// <summary>
    /// page is assigned only in GuildFightInfo or _OnPromotingEnemiesUpdated, so the arrows and
    /// ToturialGuildStep4 need one of those to have run first.
    /// </summary>
    private void _OnClickLeft(GameObject go)
    {
        page.Left();
    }
    private void _OnClickRight(GameObject go)
    {
        page.Right();
    }

    public void ToturialGuildStep4()
    {
        page.Right();
    }

    protected override void _Opened ()
	{
		base._Opened ();
        _isOpened = true;
        _UpdateSelfBaseInfo();
	}

    /// <summary>
    /// Each time the panel becomes active it re-requests its own info, fight info with argument 0
    /// and an enemy refresh of type 3. It then starts the timer by name, so _Dispose can stop it by
    /// the same name.
    /// </summary>
    protected void OnEnable()
    {
        base.OnEnable();
        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
        Facade.Instance.SendNotification("GUILD_FIGHT_INFO", (byte)0);
        ProtocolManager.instance.SendMessage((int)ProtoID.C2S_GUILD_RESET_FIGHT,new GuildRefreshEnemiesUp{type = 3});
        StartCoroutine("_UpdateTime");
    }

    public void UpdateStatisticsContent(Guild_fight_statistics[] data){
        if(_statisticPanel != null)
        {
            _statisticPanel.UpdateContent(data);
        }
    }

    public void HideAll(){
        if(_statisticPanel != null)
        {
            _statisticPanel.ToClosePanel();
        }
    }

    /// <summary>
    /// _isEffectAble decides whether OnUpdateOneselfInfo refreshes the buff readout.
    /// </summary>
    public void ActivateBuffEffects()
    {
        _SetBuffEffectsStatus(_ActivatedBuffEffectsIndex,true);
        _isEffectAble = true;
    }

    public void DeActivateBuffEffects()
    {
        _SetBuffEffectsStatus(_ActivatedBuffEffectsIndex,false);
        _isEffectAble = false;
    }

    private void _SetBuffEffectsStatus(int index, bool status)
    {
    }

    /// <summary>
    /// Stops the timer and detaches the close, rank, statistics, enemy info, rule, arrow and team
    /// editor handlers, plus the event and protocol listeners.
    /// </summary>
    protected override void _Dispose ()
	{
        StopCoroutine("_UpdateTime");
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClosePanel;
        Pool.GetComponent<UIEventListener>(rankBtn).onClick -= OnRankPanel;
        Pool.GetComponent<UIEventListener>(fightStatisticsBtn).onClick -= OnFightStatisticsPanel;
        EventManager.instance.RemoveEventListener(GuildManager.instance,"GUILD_UPDATE_ONESELF_INFO",OnUpdateOneselfInfo);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<NetProtocol.GuildRefreshEnemiesDown>>((int)ProtoID.S2C_GUILD_RESET_SUCCESS,_OnPromotingEnemiesUpdated);
        Pool.GetComponent<UIEventListener>(enemyGuildInfoBtn).onClick -= _OnClickEnemyGuildInfoBtn;
        Pool.GetComponent<UIEventListener>(ruleBtn).onClick -= _OnClickRuleBtn;
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick -= _OnClickLeft;
        Pool.GetComponent<UIEventListener>(_btnRight).onClick -= _OnClickRight;
        if(goEditorFightTeam!=null)
        {
            Pool.GetComponent<UIEventListener>(goEditorFightTeam).onClick -= _OnClickEditorFightTeam;    
        }
    }
    
    void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }

    int _ActivatedBuffEffectsIndex = -1;
    bool _isEffectAble = true;
    void _OnClickEditorFightTeam(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_EDITOR_GUILD_FIGHT_TEAM", this);   
    }
    public void ToturialGuildStep2()
    {
        Facade.Instance.SendNotification("SHOW_EDITOR_GUILD_FIGHT_TEAM", this);   
    }
    /// <summary>
    /// Posts own-info and fight-info requests, passing nowPageIndex + 1 as the byte argument where
    /// OnEnable passes 0.
    /// </summary>
    void _OnClickRefresh(GameObject go)
    {
        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
        Facade.Instance.SendNotification("GUILD_FIGHT_INFO", (byte)(nowPageIndex+1));
    }

    private void _OnClickRuleBtn(GameObject go)
    {
        _PlayClickBtnSound();
        GuildFightFulePanel panel = Pool.GetUI("GUI_GuildFightRule").GetComponent<GuildFightFulePanel>();
        panel.parent = this;
    }

    /// <summary>
    /// Closing sends the open-window message with a default status, the counterpart of the status 1
    /// sent in _Init.
    /// </summary>
    private void OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
        ProtocolManager.instance.SendMessage((int)ProtoID.C2S_GUILD_OPEN_WND,
                new OpenGuildFightPanelStatusUp());
    }

    public void UpdatePagesIndex(int index){
        nowPageIndex = index;
        _UpdateRefreshBtnStatus();
    }

    private void OnRankPanel(GameObject go)
    {
        _PlayClickBtnSound();
        AllRankPanel panel = Pool.GetUI<AllRankPanel>("GUI_AllRankPanel");
        panel.GoPersonalRobbedResourcesRank();
        panel.parent = this;
    }

    /// <summary>
    /// The statistics panel is kept so that UpdateStatisticsContent and HideAll can reach it; both
    /// do nothing while it is null.
    /// </summary>
    private void OnFightStatisticsPanel(GameObject go)
    {
        _PlayClickBtnSound();
        _statisticPanel = Pool.GetUI("GUI_GuildFightStatisticPanel").GetComponent<GuildFightStatisticsPanel>();
        _statisticPanel.parent = this;
    }

    /// <summary>
    /// Shows the remaining attacks over a fixed maximum of 2 using NGUI color tags. The count is
    /// red when none are left, e.g. 0/2; otherwise the whole text is blue, e.g. 1/2. Does nothing
    /// until the own record exists.
    /// </summary>
    private void _SetOffensiveTimes(){
        if(GuildManager.instance.oneselfData != null)
        {
            if(GuildManager.instance.oneselfData.atkTimes <= 0)
            {
                offensiveTimes.text = "[cc0000]" + GuildManager.instance.oneselfData.atkTimes.ToString() + "[-]"
                                      + "[00D2FF]/" + 2 + "[-]";
            }else{
                offensiveTimes.text = "[00D2FF]" + GuildManager.instance.oneselfData.atkTimes.ToString() + "/" + 2 + "[-]";
            }
        }
    }

    /// <summary>
    /// Runs every second while enabled. With fewer than 2 attacks it counts surplusAtkTime down and
    /// shows it as hh:mm:ss. Once the count drops below zero it adds one attack locally, restarts a
    /// 3600-second wait if the total is still below 2, and posts an own-info request. With 2
    /// attacks the goRevert row is hidden.
    /// </summary>
    IEnumerator _UpdateTime()
    {
        while(true)
        {
            yield return new WaitForSeconds(1);
            if(GuildManager.instance.oneselfData != null && GuildManager.instance.oneselfData.atkTimes < 2)
            {
                goRevert.SetActive(true);
                surplusAtkTime -= 1;
                // In the branch where the count goes negative, the label is refreshed before
                // atkTimes is incremented, so it shows the old count until the next tick or the
                // next record update.
                if(surplusAtkTime >= 0)
                {
                    _SetOffensiveTimes();
                    endDistance.text = "" + getFormatedTime(":", surplusAtkTime);
                }else{
                    endDistance.text = string.Empty;
                    _SetOffensiveTimes();
                    GuildManager.instance.oneselfData.atkTimes += 1;
                    if(GuildManager.instance.oneselfData.atkTimes < 2)
                    {
                        surplusAtkTime = 3600;
                    }
                    Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
                }
            }else{
                goRevert.SetActive(false);
                _SetOffensiveTimes();
            }
            // The rewards countdown runs only during a fight. The title and value are written
            // before surplusEndTime is decreased, so the value shown is the one from before this
            // tick's decrement.
            if(_isGuildFightStarted)
            {
                rewardsCountDownValue.gameObject.SetActive(true);
                rewardsCountDownTitle.gameObject.SetActive(true);
                // At zero the proxy is asked for the fight time on every tick, until
                // UpdateRewardsTime or GuildFightInfo sets a positive remainder again.
                if(surplusEndTime > 0)
                {
                    rewardsCountDownTitle.text = OTManager.Get("guild_fight_end", _rewardsIndex.ToString());
                    rewardsCountDownValue.text = "" + getFormatedTime(":", surplusEndTime);
                    surplusEndTime -= 1;
                }
                else
                {
                    ((GuildProxy)Facade.Instance.RetrieveProxy(GuildProxy.NAME)).GetGuildFightTime();
                }
            }
        }
    }

    /// <summary>
    /// Fills in the player's name, attack power, avatar, frame and level, and toggles goRevert on
    /// the same atkTimes &lt; 2 rule the timer uses.
    /// </summary>
    private void _UpdateSelfBaseInfo()
    {
        if(_isOpened == false)
        {
            return;
        }
        textPlayerName.text = PlayerManager.me.playerName;
        textAttackNum.text = GuildManager.instance.GetAttackPowerByID(PlayerManager.me.playerId).ToString();
        labelIcon.spriteName = PlayerManager.me.playerIcon.ToString();
        _imgFrame.spriteName = ItemManager.instance.GetIconFromId(PlayerManager.me.playerIconFrame);
        labelLevel.text = PlayerManager.me.playerLevel.ToString();

        if(GuildManager.instance.oneselfData != null && GuildManager.instance.oneselfData.atkTimes < 2)
        {
            goRevert.SetActive(true);
        }
        else
        {
            goRevert.SetActive(false);
        }
    }
    
    /// <summary>
    /// Handler for GUILD_UPDATE_ONESELF_INFO. It resyncs the countdown from the record's atkTime
    /// and rebuilds the plunder text as last round's plunder followed by the held points in
    /// brackets; e.g. 120 and 500 give 120(&lt;held-resource text&gt;500).
    /// </summary>
    private void OnUpdateOneselfInfo(params object[] args)
    {
        if(GuildManager.instance.oneselfData != null)
        {
            _SetOffensiveTimes();
            surplusAtkTime = GuildManager.instance.oneselfData.atkTime;
            if(GuildManager.instance.oneselfData.atkTimes < 2)
            {
                endDistance.text = "" + getFormatedTime(":", surplusAtkTime);
            }
            else
            {
                endDistance.text = string.Empty;
            }
            plunder.text = GuildManager.instance.oneselfData.robPointLastRound.ToString() + "(" + OTManager.Get("guild_have_resource") + GuildManager.instance.oneselfData.point + ")";
            if(_isEffectAble)
            {
                _UpdateBuff();
            }   
        }
    }

    /// <summary>
    /// The long overload truncates to int and passes the value to the int version.
    /// </summary>
    string getFormatedTime(string separator = ":", long currentTime = 0)
    {
        return getFormatedTime(separator, (int)currentTime);
    }

    /// <summary>
    /// Splits seconds into zero-padded hours, minutes and seconds, so 3725 gives 01:02:05. Hours
    /// are never wrapped, so 100 hours prints as 100.
    /// </summary>
    string getFormatedTime(string separator = ":", int currentTime = 0)
    {
        int second = currentTime % 60;
        int minute = (currentTime / 60) % 60;
        int hour = currentTime / 3600;

        string ss = second.ToString();
        string mi = minute.ToString();
        string hh = hour.ToString();
        mi = minute < 10 ? "0" + mi : mi;
        ss = second < 10 ? "0" + ss : ss;
        hh = hour  < 10 ? "0" + hh : hh;
        return hh + separator + mi + separator + ss;
    }

    /// <summary>
    /// Before the fight, the guild section and the enemy info button are off, vactorLabel shows the
    /// gui_GFP_victorytxt text and plunder reads zero. During the fight, the rewards countdown is
    /// shown with the current surplusEndTime.
    /// </summary>
    private void _UpdatePublicContent()
    {
        if(_isGuildFightStarted == false)
        {
            goGuild.SetActive(false);
            enemyGuildInfoBtn.isEnabled = false;
            vactorLabel.gameObject.SetActive(true);
            vactorLabel.text = OTManager.Get("gui_GFP_victorytxt");
            plunder.text = 0 + "(" + OTManager.Get("guild_have_resource") + 0 + ")";
        }
        else
        {
            goGuild.SetActive(true);
            enemyGuildInfoBtn.isEnabled = true;
            rewardsCountDownTitle.gameObject.SetActive(true);
            rewardsCountDownValue.gameObject.SetActive(true);
            vactorLabel.gameObject.SetActive(false);
            rewardsCountDownTitle.text = OTManager.Get("guild_fight_end", _rewardsIndex.ToString());
            rewardsCountDownValue.text = getFormatedTime(":", surplusEndTime);
        }
    }
    
    /// <summary>
    /// Only the start time decides the state: a start time of zero or below counts as started.
    /// </summary>
    private void _UpdateGuildFightTime(long startR, long overR)
    {
        _isGuildFightStarted = (startR <= 0) ? true : false;
    }

    /// <summary>
    /// Lets outside code replace the reward round and the remaining seconds that _UpdateTime counts
    /// down.
    /// </summary>
    public void UpdateRewardsTime(int index, int remain)
    {
        _rewardsIndex = index;
        surplusEndTime = remain;
    }

    /// <summary>
    /// A buff of zero or less hides the buff icon and label; otherwise the label shows the value
    /// with a percent sign, e.g. 30%. The effect tier is recomputed in either case.
    /// </summary>
    private void _UpdateBuff()
    {
        if(GuildManager.instance.oneselfData.buffAdd <= 0)
        {
            spriteBuff.gameObject.SetActive(false);
            labelBuff.gameObject.SetActive(false);
        }
        else
        {
            spriteBuff.gameObject.SetActive(true);
            labelBuff.gameObject.SetActive(true);
            labelBuff.text = GuildManager.instance.oneselfData.buffAdd + "%";
        }
        _UpdateBuffEffects();
    }

    //特效对功力加成的对应关系
    //0/15/30/45/60
    //0，1，2-3，4-6，7
    const int kNoneBuffEffects = -1;
    
    /// <summary>
    /// Integer division by 15 picks the tier according to the table above. buffAdd 50 gives 3,
    /// which is tier 1; 14 gives 0, which is no effect.
    /// </summary>
    private void _UpdateBuffEffects()
    {
        int effectIndex = GuildManager.instance.oneselfData.buffAdd / 15;
        int temp;
        if(effectIndex < 1)
        {
            temp = kNoneBuffEffects;
        }
        else if(effectIndex == 1)
        {
            temp = 0;
        }
        else if(effectIndex > 1 && effectIndex <= 3)
        {
            temp = 1;
        }
        else if(effectIndex > 3 && effectIndex <= 6)
        {
            temp = 2;
        }
        else
        {
            temp = 3;
        }
        _ActiveBuffEffects(temp);
    }

    private void _ActiveBuffEffects(int index)
    {
    }
    
    /// <summary>
    /// Ignored until the player's own record has loaded. It stores the reward round and remainder,
    /// works out from the start time whether the fight is running and redraws the shared section.
    /// The enemy summary, rank and pages are refreshed only while the fight runs.
    /// </summary>
    public void GuildFightInfo(NetProtocol.Guild_fight_infoDown data)
    {
        if(GuildManager.instance.oneselfData == null)
        {
            return;
        }
        surplusEndTime = data.rewardsRemain;
        _rewardsIndex = data.rewardsIndex;
        _enemyGuildData = data;
        _UpdateGuildFightTime(data.fightStartTime, data.endTime);
        _UpdatePublicContent();
        if(_isGuildFightStarted == true)
        {
            // The member count is the number of outer enemy entries, while power is summed over
            // every inner player. The guild name ends up as the last player's, and the owner is
            // the player with office 1.
            if(data.enemyPlayerInfo != null)
            {
                _enemyGuildMemberNum = data.enemyPlayerInfo.Length;    
                _enemyGuildPower = 0;
                foreach(promoteEnemyPlayerInfo promote in data.enemyPlayerInfo)
                {
                    foreach(EnemyPlayerInfo enemy in promote.enemyPlayerInfo)
                    {
                        _enemyGuildName = enemy.guildName;
                        _enemyGuildPower += enemy.power;
                        if(enemy.office == 1) _enemyGuildOwnerName = enemy.nickname;
                    }
                }
            }
            else
            {
                _enemyGuildMemberNum = 0;
            }
            plunder.text = GuildManager.instance.oneselfData.robPointLastRound.ToString() + "(" + OTManager.Get("guild_have_resource") + GuildManager.instance.oneselfData.point + ")";
            rank.text = data.rank.ToString();

            promoteEnemyPlayerInfo[] enemies = data.enemyPlayerInfo;
            // Without enemies, vactorLabel shows a reason: type 5 gets the new-guild tip, and any
            // other type gets the no-opponent text.
            if(enemies != null && enemies.Length > 0)
            {
                vactorLabel.gameObject.SetActive(false);
            }
            else
            {
                vactorLabel.gameObject.SetActive(true);
                if(data.type == 5)
                {
                    vactorLabel.text = OTManager.Get("guild_new_guild_tips");
                }
                else
                {
                    vactorLabel.text = OTManager.Get("guild_fight_no_opp_guild");
                }
            }
            // A static proxy flag that is cleared here and triggers one extra own-info request.
            if(GuildProxy.isWatchingVideo)
            {
                GuildProxy.isWatchingVideo = false;
                Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
            }
            // The pager is found under the GH child on first use and kept for later updates.
            if(null == page)
            {
                page = Pool.GetComponent<GuildFightPanelPages>(UIUtil.GetChildByName<Component>(_goGh.gameObject,"GuildFightPanelPages"));
            }
            page.UpdateContent(data);
        }
    }

    /// <summary>
    /// Handles the server's answer to a refresh request. With error code 0, each returned enemy
    /// entry is passed to the pager separately; any other code changes nothing.
    /// </summary>
    private void _OnPromotingEnemiesUpdated(int errCode, NetProtocol.GuildRefreshEnemiesDown info)
    {
        if(errCode == 0)
        {
            if(null == page)
            {
                page = Pool.GetComponent<GuildFightPanelPages>(UIUtil.GetChildByName<Component>(_goGh.gameObject,"GuildFightPanelPages"));
            }
            for(int i=0;i<info.enemyPlayerInfo.Length;i++)
            {
                page.UpdateContent(info.enemyPlayerInfo[i]);   
            }
        }
    }

    /// <summary>
    /// Uses the summary cached by the last GuildFightInfo; _UpdatePublicContent disables this
    /// button outside a fight.
    /// </summary>
    private void _OnClickEnemyGuildInfoBtn(GameObject go)
    {
        _PlayClickBtnSound();
        
        GuildEnemyGuildInfo info = new GuildEnemyGuildInfo{guildName = _enemyGuildName, guildPower = _enemyGuildPower, guildOwnerName = _enemyGuildOwnerName, guildMemberNum = _enemyGuildMemberNum};
        GameObject ug = Pool.GetUI("GUI_EnemyGuildInfo");
        ug.GetComponent<GuildEnemyGuildInfoPanel>().UpdateContent(info);
    }

    /// <summary>
    /// On page 1 the refresh buttons and the left arrow are shown; on any other page only the right
    /// arrow is shown.
    /// </summary>
    private void _UpdateRefreshBtnStatus()
    {
        if(nowPageIndex == 1)
        {
            _weakerBtn.gameObject.SetActive(true);
            _strongerBtn.gameObject.SetActive(true);
            _btnLeft.SetActive(true);
            _btnRight.SetActive(false);
        }else{
            _weakerBtn.gameObject.SetActive(false);
            _strongerBtn.gameObject.SetActive(false);
            _btnLeft.SetActive(false);
            _btnRight.SetActive(true);
        }
    }

    /// <summary>
    /// Refresh request type 2 here, 1 for the stronger button and 3 from OnEnable; the reply is
    /// handled by _OnPromotingEnemiesUpdated.
    /// </summary>
    private void _OnClickRefreshWeakerBtn(GameObject go)
    {
        Audio.PlayClickOk();
        ProtocolManager.instance.SendMessage((int)ProtoID.C2S_GUILD_RESET_FIGHT,new GuildRefreshEnemiesUp{type = 2});
    }
    private void _OnClickRefreshStrongerBtn(GameObject go)
    {
        Audio.PlayClickOk();
        ProtocolManager.instance.SendMessage((int)ProtoID.C2S_GUILD_RESET_FIGHT,new GuildRefreshEnemiesUp{type = 1});
    }
}
