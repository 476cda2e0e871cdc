/*
 * The main guild screen fills its widgets from the GuildManager singleton and from two network
 * replies, and wires its buttons and input so they send notifications through Facade.Instance.
 * _Init hides the resource comparison and rank widgets, registers listeners, and then requests
 * guild info, opponent resources and the member list. _Dispose removes most of those listeners.
 * OnEnable hides TownUI, asks for the guild fight time and starts the _UpdateTime coroutine, which
 * counts down surplusEndTime once a second. The fight, hall and member sub-panels are held in
 * fields; updates are forwarded to them only while those fields are non-null.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using Basic;
using Basic.Applications;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using Utils;


public class GuildMainView : Panel
{
    /// <summary>
    /// Longest notice _OnPressEnter accepts; a 190-character value shows a notify with this limit
    /// and is not sent.
    /// </summary>
    private const int GUILD_NOTE_MAX_NUM = 189;
    private const byte GUILD_WIN = 1;
    private const byte GUILD_FAIL = 0;

    private Layout_GuildMainView _mLayout;

    /// <summary>
    /// Looks up the Layout_GuildMainView component on this GameObject on first access and caches
    /// it, and every widget property that follows reads from it.
    /// </summary>
    private Layout_GuildMainView _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildMainView>();
            }
            return _mLayout;
        }
    }

    public UILabel guildName
    {
        get { return _layout.guildName; }
    }

    public UILabel guildRes
    {
        get { return _layout.guildRes; }
    }

    public UILabel guildId
    {
        get { return _layout.guildId; }
    }

    public UILabel preGuildFightLabel
    {
        get { return _layout.preGuildFightLabel; }
    }

    private UISprite _imgRank;
    private UISprite _imgGuildFrame;
    private UISprite _imgGuildIcon;
    /// <summary>
    /// Prepended to the countdown text in endDistance; _UpdateGuildFightTime clears it when the
    /// fight has not started yet.
    /// </summary>
    private string _guildFightStr = string.Empty;

    /// <summary>
    /// Searches the children of this GameObject by name on first access and caches the hit; if
    /// nothing is found the field stays null and the search runs again on the next access.
    /// </summary>
    public UISprite imgRank
    {
        get
        {
            if (null == _imgRank)
            {
                _imgRank = UIUtil.GetChildByName<UISprite>(gameObject, "imgRank", true);
            }
            return _imgRank;
        }
    }

    public UISprite imgGuildFrame
    {
        get
        {
            if (null == _imgGuildFrame)
            {
                _imgGuildFrame = UIUtil.GetChildByName<UISprite>(gameObject, "guildFrame", true);
            }
            return _imgGuildFrame;
        }
    }

    public UISprite imgGuildIcon
    {
        get
        {
            if (null == _imgGuildIcon)
            {
                _imgGuildIcon = UIUtil.GetChildByName<UISprite>(gameObject, "guildIcon", true);
            }
            return _imgGuildIcon;
        }
    }

    public UISprite myGuildResourceBar
    {
        get { return _layout.myGuildResourceBar; }
    }

    public UISprite oppGuildResourceBar
    {
        get { return _layout.oppGuildResourceBar; }
    }

    public UISprite holoForApplyingBtn
    {
        get { return _layout.holoForApplyingBtn; }
    }

    public UILabel guildPowerLabel
    {
        get { return _layout.guildPowerLabel; }
    }

    public UILabel guildRankLabel
    {
        get { return _layout.guildRankLabel; }
    }

    public UILabel guildWinNumLabel
    {
        get { return _layout.guildWinNumLabel; }
    }

    public UILabel guildNoticeLabel
    {
        get { return _layout.guildNoticeLabel; }
    }

    public UILabel myRankLabel
    {
        get { return _layout.myRankLabel; }
    }

    public UIButton guildRankBtn
    {
        get { return _layout.guildRankBtn; }
    }

    public UIButton guildShopBtn
    {
        get { return _layout.guildShopBtn; }
    }

    public UIButton guildFightBtn
    {
        get { return _layout.guildFightBtn; }
    }

    public UIButton guildExpedition
    {
        get { return _layout.guildExpedition; }
    }

    public UISprite swordSprite
    {
        get { return _layout.swordSprite; }
    }

    public UISprite crownSprite
    {
        get { return _layout.crownSprite; }
    }

    public GameObject btnContainer
    {
        get { return _layout.btnContainer; }
    }

    public UIButton btnRight
    {
        get { return _layout.btnRight; }
    }

    public UIButton btnLeft
    {
        get { return _layout.btnLeft; }
    }

    public UILabel guildNum
    {
        get { return _layout.guildNum; }
    }

    public PhalanxBox members
    {
        get { return _layout.members; }
    }

    public UIScrollView scrollView
    {
        get { return _layout.scrollView; }
    }

    public UIButton closeBtn
    {
        get { return _layout.closeBtn; }
    }

    public UIButton webBtnClose
    {
       get { return _layout.webBtnClose; }
    }

    public UILabel endDistance
    {
        get { return _layout.endDistance; }
    }

    public UISprite spriteDotRed
    {
        get { return _layout.spriteDotRed; }
    }

    public UIButton guildManagerBtn
    {
        get { return _layout.guildManagerBtn; }
    }

    public GameObject goRes
    {
        get { return _layout.goRes; }
    }

    public GameObject resBar
    {
        get { return _layout.resBar; }
    }

    public UIInput editor
    {
        get { return _layout.editor; }
    }

    public UILabel txtGuildSaveTips
    {
        get { return _layout.guildSaveTips;}
    }

    public UILabel txtGuildNote
    {
        get { return _layout.txtGuildNote; }
    }

    public UILabel txtActive
    {
        get { return _layout.txtActive; }
    }

    private UIButton btnMercenary;
    /// <summary>
    /// True when the remaining time to the fight start is zero or less; set only by
    /// _UpdateGuildFightTime.
    /// </summary>
    private bool _isGuildFightStarted;
    /// <summary>
    /// True only when the latest opponent-resource reply or fight info has type 3.
    /// </summary>
    private bool _canGuildFight;
    private GuildHallPanel guildHallPanel;
    private GuildFightPanel guildFightPanel;
    private Guild_fight_infoDown _guildFightInfo;
    /// <summary>
    /// Seconds left in the current fight phase (to start, to rewards, or to end), set by
    /// _UpdateGuildFightTime and decremented by _UpdateTime.
    /// </summary>
    private long surplusEndTime;
    private GuildMemberPanel _guildMemberPanel;
 
    /// <summary>
    /// The raw notice from the last guild data, which may be empty even while the editor shows a
    /// placeholder; _OnPressEnter compares against it to reject unchanged notices.
    /// </summary>
    private string _oldNoticeStr = string.Empty;

    public GuildMemberPanel guildMemberPanel
    {
        get { return _guildMemberPanel; }
        set { _guildMemberPanel = value; }
    }

    private UIButton _btnTeamBattle
    {
        get { return _layout.btnTeamBattle; }
    }

    private List<UIButton> buttonList
    {
        get { return _layout.buttonList; }
    }

    /// <summary>
    /// Runs for as long as the coroutine lives and ticks once a second: a positive surplusEndTime
    /// drops by one and endDistance is rebuilt, so 65 becomes 64 and the label shows that value
    /// formatted. Once the value reaches 0 it is no longer decremented and the label keeps its last
    /// text.
    /// </summary>
    IEnumerator _UpdateTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            if (surplusEndTime > 0)
            {
                surplusEndTime--;

                if (surplusEndTime < 0)
                {
                    endDistance.text = string.Empty;
                }
                else
                    endDistance.text = _guildFightStr + getFormatedTime(":", (int)surplusEndTime);
            }
        }
    }

    /// <summary>
    /// Passes the page index on only while a fight panel is open; with none it does nothing.
    /// </summary>
    public void UpdateGuildFightPanelPagesIndex(int index)
    {
        if (null != guildFightPanel)
        {
            guildFightPanel.UpdatePagesIndex(index);
        }
    }

    /// <summary>
    /// Turns off centering on both scrolled buttons so the button strip stays where the drag left
    /// it; the left and right arrows turn one of them back on to snap to it.
    /// </summary>
    private void _reSetBtn()
    {
        guildShopBtn.transform.GetComponent<UICenterOnChild>().enabled = false;
        guildFightBtn.transform.GetComponent<UICenterOnChild>().enabled = false;
    }

    /// <summary>
    /// Each enable hides TownUI and starts a fresh countdown; the coroutine is started by name so
    /// StopCoroutine("_UpdateTime") in _Dispose can stop it.
    /// </summary>
    protected void OnEnable()
    {
        base.OnEnable();

        if (UIUtil.GetPanel<TownUI>() != null)
        {
            UIUtil.GetPanel<TownUI>().gameObject.SetActive(false);
        }

        _reSetBtn();
        // The fight time request is sent here rather than in _Init, so the countdown is resynced
        // every time the panel is shown again.
        Facade.Instance.SendNotification("GET_GUILD_FIGHT_TIME");

        StartCoroutine("_UpdateTime");
    }

    protected void OnDisable()
    {
        base.OnDisable();
    }

    /// <summary>
    /// Splits a second count into whole hours, minutes and seconds and lets TimeManager build the
    /// text: 3725 gives 1 hour, 2 minutes and 5 seconds. Hours do not wrap at 24, so 90000 gives 25
    /// hours.
    /// </summary>
    private string getFormatedTime(string separator = ":", int currentTime = 0)
    {
        int seconds = currentTime % 60;
        int minutes = (currentTime / 60) % 60;
        int hours = currentTime / (3600);

        string ssecs = seconds.ToString();
        string sminutes = minutes.ToString();
        string shours = hours.ToString();

        string currentTiemString = TimeManager.instance.ChangeTimeToString(hours, minutes, seconds);

        return currentTiemString;
    }

    /// <summary>
    /// Must run before _InitListener, because the listener is attached to the btnMercenary found
    /// here.
    /// </summary>
    private void _InitReference()
    {
        btnMercenary = UIUtil.GetChildByName<UIButton>(this.gameObject,"btnMercenary",true);

        txtGuildSaveTips.gameObject.SetActive(false);
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(btnMercenary).onClick += _OnClickBtnMercenary;
    }
            
    /// <summary>
    /// The order matters: references first, then listeners, then the initial hidden state, then
    /// event and protocol subscriptions, and only after all of that the server requests, so no
    /// reply can arrive before its handler is registered.
    /// </summary>
    protected override void _Init()
    {
        base._Init();
        _InitReference();
        _InitListener();
        // Clears the flag so a fight panel requested earlier cannot be opened by
        // ShowGuildFightPanel until the fight button or the tutorial sets it again.
        GuildProxy.isWaitingForFightInfo = false;
        endDistance.text = string.Empty;
        goRes.SetActive(false);
        if (txtGuildNote != null)
        {
            txtGuildNote.gameObject.SetActive(false);
        }

        oppGuildResourceBar.gameObject.SetActive(false);
        myGuildResourceBar.gameObject.SetActive(false);
        swordSprite.gameObject.SetActive(false);
        crownSprite.gameObject.SetActive(false);
        myRankLabel.gameObject.SetActive(false);

        // The red dot shows when anyone is waiting to be accepted; _OnGuildAppliersNumUpdated
        // applies the same rule later.
        if (GuildManager.instance.appliersNum > 0)
        {
            spriteDotRed.gameObject.SetActive(true);
        }
        else
        {
            spriteDotRed.gameObject.SetActive(false);
        }

        // The applying highlight shows only for office values of 2 or below while applyStep is
        // still below 1; _OnGuildAppliersNumUpdated repeats this test.
        if (GuildManager.instance.oneselfData.office <= 2 && GuildManager.instance.applyStep < 1)
        {
            holoForApplyingBtn.gameObject.SetActive(true);
        }
        else
        {
            holoForApplyingBtn.gameObject.SetActive(false);
        }

        // With office 3 the notice label's collider is disabled, so the label cannot be tapped.
        if (GuildManager.instance.oneselfData.office == 3)
        {
            guildNoticeLabel.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            guildNoticeLabel.GetComponent<BoxCollider>().enabled = true;
        }

        // When a web close button exists it takes over from closeBtn, which is hidden but still
        // gets the same _Exit handler below.
        if (null != webBtnClose)
        {
            Pool.GetComponent<UIEventListener>(webBtnClose).onClick += _Exit;
            closeBtn.gameObject.SetActive(false);
        }

        _reSetBtn();

        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _Exit;

        // When a drag ends, centering is reset so the strip stays where the user left it.
        UIScrollView _btnsScollerView = btnContainer.transform.GetComponent<UIScrollView>();
        _btnsScollerView.onDragFinished += _OnDragFnish;

        Pool.GetComponent<UIEventListener>(guildManagerBtn).onClick += _OnClickGuildManagerListBtn;
        Pool.GetComponent<UIEventListener>(guildRankBtn).onClick += _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(editor).onSubmit += _OnPressEnter;
        Pool.GetComponent<UIEventListener>(btnLeft).onClick += _OnClickLeftBtn;
        Pool.GetComponent<UIEventListener>(btnRight).onClick += _OnClickRightBtn;
        Pool.GetComponent<UIEventListener>(guildShopBtn).onClick += _OnClickShopBtn;
        Pool.GetComponent<UIEventListener>(guildFightBtn).onClick += _OnClickGuildFightBtn;

        // The replies to the requests sent below arrive through these two listeners; _Dispose
        // removes both.
        ProtocolManager.instance.AddProtocolListent<PtAction<NetProtocol.Guild_FightTimeDown>>((int)PTDefine.GUILD_FIGHT_TIME_NOTICE, _OnGetGuildFightTime);
        ProtocolManager.instance.AddProtocolListent<PtAction<NetProtocol.GuildUpdateOppGuildResourcesDown>>((int)PTDefine.GUILD_UPDATE_OPP_RES, _OnUpdateOppGuildResources);

        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_DATA", OnUpdateGuildData);
        EventManager.instance.AddEventListener<Action>(GuildManager.instance, "GUILD_APPLIER_NUM_UPDATED", _OnGuildAppliersNumUpdated);
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_GET_APPLY_MODE_DOWN", _OnGuildApplyModeUpdated);

        Facade.Instance.SendNotification("GET_GUILD_INFO", GuildManager.instance.oneselfData.guildId);
        // Sent with a null body; the reply comes back to _OnUpdateOppGuildResources, which decides
        // whether the resource comparison is shown.
        ProtocolManager.instance.SendMessage((int)PTDefine.GUILD_UPDATE_OPP_RES, null);

        // The member list is requested only when the player has a guild; otherwise the members
        // grid stays unfilled.
        if (GuildManager.instance.isHaveGuild)
        {
            Facade.Instance.SendNotification("GUILD_MEMEBERS", GuildManager.instance.oneselfData.guildId);
        }

        // check toturial
        if (!GuideModule.IsToturialPassed(ToturialType.GUILD_FIGHT_START))
        {
            Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.GUILD_FIGHT_START);
        }

        // _Dispose removes this listener together with the other click handlers.
        Pool.GetComponent<UIEventListener>(_btnTeamBattle).onClick += _OnClickTeamBattle;
    }

    public void _OnDragFnish()
    {
        _reSetBtn();
    }

    /// <summary>
    /// For office 2 or below, this snaps the strip to the fight button by enabling only its
    /// centering. For other offices the click does nothing.
    /// </summary>
    public void _OnClickLeftBtn(GameObject go)
    {
        if (GuildManager.instance.oneselfData.office <= 2)
        {
            guildShopBtn.transform.GetComponent<UICenterOnChild>().enabled = false;
            guildFightBtn.transform.GetComponent<UICenterOnChild>().enabled = true;
        }
        else
            return;
    }

    /// <summary>
    /// Mirror of _OnClickLeftBtn: for office 2 or below it enables centering on the shop button
    /// instead.
    /// </summary>
    public void _OnClickRightBtn(GameObject go)
    {
        if (GuildManager.instance.oneselfData.office <= 2)
        {
            guildShopBtn.transform.GetComponent<UICenterOnChild>().enabled = true;
            guildFightBtn.transform.GetComponent<UICenterOnChild>().enabled = false;
        }
        else
            return;
    }

    /// <summary>
    /// Stops the countdown before the base disposal and then removes the listeners added in _Init;
    /// CHECK_BACK_TO_TOWN is sent last.
    /// </summary>
    protected override void _Dispose()
    {
        StopCoroutine("_UpdateTime");
        base._Dispose();

        ProtocolManager.instance.RemoveProtocolListent<PtAction<Guild_FightTimeDown>>((int)PTDefine.GUILD_FIGHT_TIME_NOTICE, _OnGetGuildFightTime);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildUpdateOppGuildResourcesDown>>((int)PTDefine.GUILD_UPDATE_OPP_RES, _OnUpdateOppGuildResources);

        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_DATA", OnUpdateGuildData);
        EventManager.instance.RemoveEventListener<Action>(GuildManager.instance, "GUILD_APPLIER_NUM_UPDATED", _OnGuildAppliersNumUpdated);
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_GET_APPLY_MODE_DOWN", _OnGuildApplyModeUpdated);

        if (null != webBtnClose)
        {
            Pool.GetComponent<UIEventListener>(webBtnClose).onClick -= _Exit;
        }
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _Exit;
        Pool.GetComponent<UIEventListener>(guildManagerBtn).onClick -= _OnClickGuildManagerListBtn;
        Pool.GetComponent<UIEventListener>(guildRankBtn).onClick -= _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(editor).onSubmit -= _OnPressEnter;
        Pool.GetComponent<UIEventListener>(guildShopBtn).onClick -= _OnClickShopBtn;
        Pool.GetComponent<UIEventListener>(guildFightBtn).onClick -= _OnClickGuildFightBtn;
        Pool.GetComponent<UIEventListener>(btnMercenary).onClick -= _OnClickBtnMercenary;
        Pool.GetComponent<UIEventListener>(_btnTeamBattle).onClick -= _OnClickTeamBattle;

        Facade.Instance.SendNotification("CHECK_BACK_TO_TOWN");
    }


    private void _OnClickTeamBattle(GameObject go)
    {
        Audio.PlayClickOk();
        ProtocolManager.Send((int)PTDefine.TEAMBATTLE_OPEN, null);

    }

    /// <summary>
    /// Closes both sub-panels and clears their fields, so ShowGuildFightPanel can create a new
    /// fight panel next time.
    /// </summary>
    public void HideAll()
    {
        if (guildHallPanel != null)
        {
            guildHallPanel.HideAll();
            guildHallPanel.ToClosePanel();
            guildHallPanel = null;
        }

        if (guildFightPanel != null)
        {
            guildFightPanel.HideAll();
            guildFightPanel.ToClosePanel();
            guildFightPanel = null;
        }
    }

    public void _OnGuildApplyModeUpdated(params object[] args)
    {
        _UpdateNotice();
    }

    /// <summary>
    /// Always refreshes the member count against a fixed cap of 25 and the guild id, name and
    /// resources. Only type 3 shows the comparison bar.
    /// </summary>
    private void _OnUpdateOppGuildResources(int errCode, GuildUpdateOppGuildResourcesDown down)
    { 
        guildNum.text = GuildManager.instance.guildData.member_count.ToString() + "/25";
        _canGuildFight = down.type == 3 ? true : false;

        if (_canGuildFight)
        {
            resBar.SetActive(true);
            myGuildResourceBar.gameObject.SetActive(true);
            oppGuildResourceBar.gameObject.SetActive(true);
            guildId.text = GuildManager.instance.GuildData.guild_id.ToString();
            guildName.text = GuildManager.instance.GuildData.guild_name;
            guildRes.text = GuildManager.instance.GuildData.res.ToString();
            myRankLabel.gameObject.SetActive(true);
            // A rank of 0 or less shows the "guild_none" text instead of a number.
            myRankLabel.text = down.rank > 0 ? down.rank.ToString() : OTManager.Get("guild_none");
            // The bar fill is this guild's share of both guilds' resources: 300 against an
            // opponent's 100 gives 300 / 400 = 0.75.
            int _total = down.resources + GuildManager.instance.GuildData.res;
            myGuildResourceBar.fillAmount = (float)GuildManager.instance.GuildData.res / (float)_total;

            // The crown shows when this guild is ahead and the sword when it is behind; on a tie
            // both are hidden.
            if (GuildManager.instance.GuildData.res > down.resources)
            {
                crownSprite.gameObject.SetActive(true);
                swordSprite.gameObject.SetActive(false);
            }
            else if (GuildManager.instance.GuildData.res < down.resources)
            {
                crownSprite.gameObject.SetActive(false);
                swordSprite.gameObject.SetActive(true);
            }
            else
            {
                crownSprite.gameObject.SetActive(false);
                swordSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            guildId.text = GuildManager.instance.GuildData.guild_id.ToString();
            guildName.text = GuildManager.instance.GuildData.guild_name;
            guildRes.text = GuildManager.instance.GuildData.res.ToString();
            resBar.SetActive(false);
            myGuildResourceBar.gameObject.SetActive(false);
            oppGuildResourceBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The guild shop opens only when the player's level has reached showShopLevel; below it, a
    /// hint names the required level.
    /// </summary>
    private void _OnClickShopBtn(GameObject go)
    {
        if (PlayerManager.instance.showShopLevel <= PlayerManager.me.playerLevel)
        {
            Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Guild);
        }
        else
        {
            Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showShopLevel.ToString() }));
        }
    }

    /// <summary>
    /// Maps the fight-time reply onto _UpdateGuildFightTime, which resets the countdown.
    /// </summary>
    private void _OnGetGuildFightTime(int errCode, Guild_FightTimeDown down)
    {
        _UpdateGuildFightTime(down.RemainStart, down.RemainOver, down.rewardsIndex, down.rewardsRemain);
    }

    /// <summary>
    /// Does nothing until GuildData exists. Otherwise it refreshes icon, frame, name, rob points,
    /// power and activity, and then the notice.
    /// </summary>
    private void OnUpdateGuildData(params object[] args)
    {
        if (GuildManager.instance.GuildData == null)
        {
            return;
        }

        imgGuildIcon.gameObject.SetActive(true);
        imgGuildFrame.gameObject.SetActive(true);

        imgGuildIcon.spriteName = GuildManager.instance.GuildData.icon;
        // The frame sprite is the icon of the goods entity whose id is the guild's frameId.
        imgGuildFrame.spriteName = ItemManager.instance.GetGoodsEntity( GuildManager.instance.GuildData.frameId ).icon;
        guildName.text = GuildManager.instance.GuildData.guild_name;

        guildWinNumLabel.text = GuildManager.instance.oneselfData.robPoint.ToString();
        guildPowerLabel.text = GuildManager.instance.GuildData.power.ToString();
        txtActive.text = GuildManager.instance.guildData.active.ToString();

        _UpdateNotice();
        // Stored after _UpdateNotice so it holds the server's notice text rather than any
        // placeholder written into the editor.
        _oldNoticeStr = GuildManager.instance.GuildData.notice;

        if (guildHallPanel != null)
        {
            guildHallPanel.UpdateContent();
        }
    }

    /// <summary>
    /// An empty notice is replaced by placeholder text picked by agreeMode: 1 selects the
    /// auto-apply text and any other value the manual one. Encoding is enabled on the label only
    /// for those placeholders, so markup inside them is rendered.
    /// </summary>
    private void _UpdateNotice()
    {
        if (String.IsNullOrEmpty(GuildManager.instance.GuildData.notice))
        {
            if (GuildManager.instance.GuildData.agreeMode == 1)
            {
                editor.value = OTManager.Get("guild_notice_for_auto_apply");

                editor.label.supportEncoding = true;
            }
            else
            {
                editor.value = OTManager.Get("guild_notice_for_manual_apply");

                editor.label.supportEncoding = true;
            }
        }
        else
        {
            editor.value = GuildManager.instance.GuildData.notice;
        }
    }

    /// <summary>
    /// Copies each member record into a new list, sorts it with _CompareTo, resizes the members
    /// grid to that count and binds one item per row. With no member data the grid is reset to zero
    /// items.
    /// </summary>
    private void OnUpdateMember(params object[] args)
    {
        Log.Debug("Update member");

        // Only office 2 or below sees the member manager button; this runs on every member update.
        if (GuildManager.instance.oneselfData.office <= 2)
        {
            guildManagerBtn.gameObject.SetActive(true);
        }
        else
        {
            guildManagerBtn.gameObject.SetActive(false);
        }

        var _list = new List<Get_guild_memberDown>();
        
        if (GuildManager.instance.MemberData != null &&
            GuildManager.instance.MemberData.Count > 0)
        {
            Log.Debug("------------------------------------------- " + GuildManager.instance.MemberData.Count);
            foreach (var item in GuildManager.instance.MemberData)
            {
                _list.Add(new Get_guild_memberDown
                    {
                        office = item.office,
                        player_id = item.player_id,
                        player_name = item.player_name,
                        player_lv = item.player_lv,
                        player_power = item.player_power,
                        player_icon = item.player_icon,
                        player_vip = item.player_vip,
                        player_frame = item.player_frame,
                        guild_active = item.guild_active,
                        last_login_time = item.last_login_time
                    });
            }

            _list.Sort((a, b) =>
            {
                return _CompareTo(a, b);
            });
        }
        else
        {
			Log.Debug("GuildManager.instance.MemberData is Null");
        }
        Facade.Instance.SendNotification("UPDATE_MEMBER_MANAGER");
        members.Reset(_list.Count, 1, _list.Count);
		Log.Debug("Member Count: " + _list.Count);
        
        // Indexes _list by the grid's item count, so the Reset call above must leave exactly
        // _list.Count items.
        for (int i = 0; i < members.items.Count; i++)
        {
            GuildMemberItem _item = Pool.GetComponent<GuildMemberItem>(members.Get(i));
            Get_guild_memberDown _info = _list[i];
            _item.MemberInfo(_info, (int)PanelItemUpdate.InfoType.GUILD_MEMBER_MANAGER);
        }

        // Runs after the manager button's visibility changes, since that can change how many
        // buttons are active.
        _ChectBtnsMoreThanFive();
    }

    /// <summary>
    /// The arrows show only when more than five buttons in buttonList are active; null entries are
    /// ignored. Six active buttons show both arrows, and five hide them.
    /// </summary>
    private void _ChectBtnsMoreThanFive()
    {
        if (buttonList.FindAll(it => (it != null && it.gameObject.activeSelf == true)).Count <= 5f)
        {
            if (btnLeft != null)
            {
                btnLeft.gameObject.SetActive(false);
            }

            if (btnRight != null)
            {
                btnRight.gameObject.SetActive(false);
            }
        }
        else
        {
            if (btnLeft != null)
            {
                btnLeft.gameObject.SetActive(true);
            }

            if (btnRight != null)
            {
                btnRight.gameObject.SetActive(true);
            }
        }
    }
    
    public void UpdateGuildActive()
    {
        txtActive.text = GuildManager.instance.guildData.active.ToString();
    }

    /// <summary>
    /// Sorts by office ascending, then by power descending (the values are negated), then by name.
    /// With the same office, powers 500 and 300 put the 500 member first.
    /// </summary>
    private int _CompareTo(Get_guild_memberDown a, Get_guild_memberDown b)
    {
        if (a.office != b.office)
        {
            return a.office.CompareTo(b.office);
        }
        else
        {
            if (a.player_power != b.player_power)
                return (-a.player_power).CompareTo(-b.player_power);
            else
                return a.player_name.CompareTo(b.player_name);
        }
    }

    public void UpdatePower()
    {
        Log.Debug("New power: " + GuildManager.instance.GuildData.power.ToString());
        guildPowerLabel.text = GuildManager.instance.GuildData.power.ToString();
    }

    /// <summary>
    /// A positive startR means the fight has not begun, so the countdown runs to the start and
    /// goRes is hidden. Otherwise the countdown uses rewardsR when it is positive, or else overR.
    /// Example: startR 0 and rewardsR 120 give a 120-second countdown with goRes shown.
    /// </summary>
    private void _UpdateGuildFightTime(long startR, long overR, byte index, int rewardsR)
    {
        _isGuildFightStarted = startR > 0 ? false : true;

        if (_isGuildFightStarted == true)
        {
            if (rewardsR > 0)
            {
                surplusEndTime = rewardsR;
                preGuildFightLabel.text = OTManager.Get("guild_rewards_distance", new string[] { index.ToString()});
            }
            else
            {
                surplusEndTime = overR;
                preGuildFightLabel.text = OTManager.Get("guild_rewards_distance", new string[] { index.ToString()});
            }

            goRes.SetActive(true);
        }
        else
        {
            surplusEndTime = startR;
            goRes.SetActive(false);
            preGuildFightLabel.text = OTManager.Get("guild_fight_start", new string[] { index.ToString()});

            _guildFightStr = string.Empty;
        }
        
        // Refreshes the label at once instead of waiting up to a second for the next _UpdateTime
        // tick; the long value is cast to int for formatting.
        endDistance.text = _guildFightStr + getFormatedTime(":", (int)surplusEndTime);
        
        // The rewards index and time are forwarded only while a fight panel is open.
        if (null != guildFightPanel)
        {
            guildFightPanel.UpdateRewardsTime(index, rewardsR);
        }
    }

    /// <summary>
    /// Resets the countdown from the fight info, keeps the data, and passes it on to the fight
    /// panel if one is open.
    /// </summary>
    public void UpgradeGuildFight(Guild_fight_infoDown data)
    {
        _UpdateGuildFightTime(data.fightStartTime, data.endTime, data.rewardsIndex, data.rewardsRemain);

        _canGuildFight = data.type == 3 ? true : false;
        _guildFightInfo = data;

        if (guildFightPanel != null)
        {
            guildFightPanel.GuildFightInfo(data);
        }
    }

    /// <summary>
    /// Creates the fight panel only when none exists and a request is pending, then clears the flag
    /// so repeated calls create no second panel.
    /// </summary>
    public void ShowGuildFightPanel()
    {
        if (guildFightPanel == null && GuildProxy.isWaitingForFightInfo)
        {
            GameObject _go = Pool.GetUI("GUI_GuildFightPanel");
            guildFightPanel = _go.GetComponent<GuildFightPanel>();
            GuildProxy.isWaitingForFightInfo = false;
        }
    }

    /// <summary>
    /// Calls guildFightPanel without a null check, so callers must invoke it only while the fight
    /// panel is open.
    /// </summary>
    public void UpdateFightStatisticsContent(Guild_fight_statistics[] data)
    {
        guildFightPanel.UpdateStatisticsContent(data);
    }

    private void _OnClickBtnBuild(GameObject go)
    {

    }

    /// <summary>
    /// A chairman with more than one member gets a notify and cannot quit; anyone else sends
    /// QUIT_GUILD.
    /// </summary>
    private void _OnClickQuitGuildBtn(GameObject go)
    {
        Audio.PlayClickOk();

        if (GuildManager.instance.IsChairman && GuildManager.instance.GuildData.member_count > 1)
        {
            GameObject _go = Pool.GetUI("GUI_Notify");
            _go.GetComponent<Notify>().SetNotify(OTManager.Get("guild_dispose_guild_fail"), null);
            return;
        }

        Facade.Instance.SendNotification("QUIT_GUILD");
    }

    /// <summary>
    /// The flag must be set before ShowGuildFightPanel, because that method creates the panel only
    /// while the flag is true; the info request with type 0 follows.
    /// </summary>
    private void _OnClickGuildFightBtn(GameObject go)
    {
        _PlayClickBtnSound();

        GuildProxy.isWaitingForFightInfo = true;

        ShowGuildFightPanel();

        Facade.Instance.SendNotification("GUILD_FIGHT_INFO", (Byte)0);
    }

    /// <summary>
    /// Follows the same steps as the fight button so that the tutorial opens the fight panel the
    /// same way.
    /// </summary>
    public void ToturialGuildStep1()
    {
        _PlayClickBtnSound();

        GuildProxy.isWaitingForFightInfo = true;

        ShowGuildFightPanel();

        Facade.Instance.SendNotification("GUILD_FIGHT_INFO", (Byte)0);
    }

    /// <summary>
    /// Reapplies the red dot and applying-highlight rules from _Init whenever the applier count
    /// changes.
    /// </summary>
    private void _OnGuildAppliersNumUpdated()
    {
        if (spriteDotRed != null)
        {
            if (GuildManager.instance.appliersNum > 0)
            {
                spriteDotRed.gameObject.SetActive(true);
            }
            else
            {
                spriteDotRed.gameObject.SetActive(false);
            }
        }

        if (GuildManager.instance.oneselfData.office <= 2 && GuildManager.instance.applyStep < 1)
        {
            holoForApplyingBtn.gameObject.SetActive(true);
        }
        else
        {
            holoForApplyingBtn.gameObject.SetActive(false);
        }
    }

    // 工会排行
    private void _OnClickBtnRank(GameObject go)
    {
        _PlayClickBtnSound();
        AllRankPanel panel = Pool.GetUI<AllRankPanel>("GUI_AllRankPanel");
        panel.goGuildRank();

    }

    /// <summary>
    /// Office below 3 gets the member panel, created on first use and reused afterwards, with its
    /// applier list refreshed. Other offices get a lack-of-rights hint.
    /// </summary>
    public void ShowApplyList()
    {
        _PlayClickBtnSound();

        if (GuildManager.instance.oneselfData.office < 3)
        {
            if (_guildMemberPanel == null)
            {
                _guildMemberPanel = Pool.GetUI("GUI_GuildMemberListPanel").GetComponent<GuildMemberPanel>();
            }

            _guildMemberPanel.UpdateGuildApplierList();
        }
        else
        {
            Hint.Show(OTManager.Get("guild_lack_of_right"));
        }
    }

    private void _OnClickGuildManagerListBtn(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_GUILD_MANAGER_LIST");
    }

    /// <summary>
    /// Acts only while the editor has focus. An unchanged notice gets a hint, and one longer than
    /// GUILD_NOTE_MAX_NUM gets a notify; otherwise a confirmation alert appears and only its
    /// confirm callback sends PUBLIC_NOTICE.
    /// </summary>
    public void _OnPressEnter(GameObject go)
    {
        Log.Debug("press enter");

        if (editor.isSelected)
        {
            _PlayClickBtnSound();

            if (_oldNoticeStr == editor.value)
            {
                Hint.Show(OTManager.Get("guild_notice_is_not_changed"));
                return;
            }
            else if (editor.value.Length > GUILD_NOTE_MAX_NUM)
            {
                GameObject _go = Pool.GetUI("GUI_Notify");
                _go.GetComponent<Notify>().SetNotify(OTManager.Get("guild_notice_num_limit", new string[] { GUILD_NOTE_MAX_NUM.ToString() }), null);
                return;
            }

            //保存公告的提示框
            Alert _alert = Pool.GetUI<Alert>("GUI_Alert", true);
            _alert.SetAlertInfo(OTManager.Get("guild_if_save_guild_notice"),
            () =>
            {
                Facade.Instance.SendNotification("PUBLIC_NOTICE", editor.text);
            }, null);
        }
    }

    private void _OnChanged(GameObject go)
    {
        Log.Debug("fffffff");
    }

    private void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }

    /// <summary>
    /// Hides this view and the Seven target panel of the Guild type; the listeners are removed
    /// later, in _Dispose.
    /// </summary>
    private void _Exit(GameObject go)
    {
        Audio.PlayClickReturn();

        Facade.Instance.SendNotification("HIDE_GUILD_MAIN_VIEW");
        Facade.Instance.SendNotification("SEVEN_HIDE_TARGET_PANEL", SevenGotoCmd.Type.Guild);
    }

    /// <summary>
    /// Opening the mercenary panel is left entirely to whoever handles SHOW_MERCENARY_PANEL.
    /// </summary>
    private void _OnClickBtnMercenary(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_MERCENARY_PANEL");
    }
}
