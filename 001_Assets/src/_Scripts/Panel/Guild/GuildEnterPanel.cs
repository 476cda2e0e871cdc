/*
 * Shows a paged, sorted list of guilds and handles searching, join-state updates and guild
 * creation. _Init wires the buttons, asks for the full guild list by notification and listens for
 * search results on protocol 30205. The list is drawn only after both _Opened and InitGuildList
 * have run, in either order. Every display path goes through _RefreshGuildList, which sorts the
 * given list in place and stores it, and then _ShowGuilds, which slices out the current page. The
 * applied guild ids kept on GuildProxy decide the sort order, so join and cancel callbacks update
 * them and then re-sort.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;
using Basic.Net.Protocol;

public class GuildEnterPanel : Panel
{
    /// <summary>
    /// Checked with &gt;=, so a level 13 player may create a guild.
    /// </summary>
    private const int CREATE_GUILD_LEVEL_REQUIRED = 13;

    private Layout_GuildEnterPanel _mLayout;
    private Layout_GuildEnterPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildEnterPanel>();
            }
            return _mLayout;
        }
    }

   
    public int CREATE_GUILD_COST { get { return _layout.CREATE_GUILD_COST; } }
    public UIButton closeBtn { get { return _layout.closeBtn; } }
    public UIButton webBtnClose { get { return _layout.webBtnClose; } }
    public UIButton createGuildBtn { get { return _layout.createGuildBtn; } }
    public UIInput inputSearch { get { return _layout.inputSearch; } }
    public AsynPhalanx content { get { return _layout.content; } }
    public UIButton searchBtn { get { return _layout.searchBtn; } }
    public UIScrollView dragPanel { get { return _layout.dragPanel; } }
    public UILabel tipsForFailedSearching { get { return _layout.tipsForFailedSearching; } }

    /// <summary>
    /// One-based page index; page n covers entries (n-1)*15 up to 15 items.
    /// </summary>
    private int _nowPage = 1;
    private int _pageSize = 15;

    /// <summary>
    /// Refers to the same list object passed to _RefreshGuildList, not a copy, so sorting it also
    /// reorders the caller's list.
    /// </summary>
    private List<NetProtocol.Search_guildDown> _allGuildList;
    private int _totalPages;
    private UIScrollView _scrollView;
    public UIScrollView scrollView
    {
        get
        {
            if (null == _scrollView)
            {
                _scrollView = UIUtil.GetChildByName<UIScrollView>(gameObject, "公会列表", true);
            }
            return _scrollView;
        }
        private set
        {
            _scrollView = value;
        }
    }

    private UILabel _labelNowPage;
    public UILabel labelNowPage
    {
        get
        {
            if (null == _labelNowPage)
            {
                _labelNowPage = UIUtil.GetChildByName<UILabel>(gameObject, "lableNowPage", true);
            }
            return _labelNowPage;
        }
        private set
        {
            _labelNowPage = value;
        }
    }

    private UIButton _btnNext;
    public UIButton btnNext
    {
        get
        {
            if (null == _btnNext)
            {
                _btnNext = UIUtil.GetChildByName<UIButton>(gameObject, "nextBtn", true);
            }
            return _btnNext;
        }
        private set
        {
            _btnNext = value;
        }
    }

    private UIButton _btnPre;
    public UIButton btnPre
    {
        get
        {
            if (null == _btnPre)
            {
                _btnPre = UIUtil.GetChildByName<UIButton>(gameObject, "preBtn", true);
            }
            return _btnPre;
        }
    }

    /// <summary>
    /// Holds the proxy's full list by reference. Search results never replace it, so an empty
    /// search and join/cancel refreshes return to this list.
    /// </summary>
    List<NetProtocol.Search_guildDown> _guildData = new List<NetProtocol.Search_guildDown>();
    private GuildCreatPanel _createPanel;

    private GuildProxy _proxy
    {
        get { return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy; }
    }

    /// <summary>
    /// Together these two flags let whichever of _Opened or InitGuildList runs second trigger the
    /// first draw.
    /// </summary>
    bool _iSOpened = false;
    bool _getServerDataDone = false;
    protected override void _Opened()
    {
        base._Opened();
        _iSOpened = true;
        if (_iSOpened && _getServerDataDone)
        {
            InitGuildList();
        }
    }

    protected override void _Init()
    {
        tipsForFailedSearching.gameObject.SetActive(false);
        _nowPage = 1;
        webBtnClose.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnCloseEnterPanel;
        Pool.GetComponent<UIEventListener>(createGuildBtn).onClick += _OnClickCreatGuild;
        Pool.GetComponent<UIEventListener>(searchBtn).onClick += OnSubmitGuild;
        Pool.GetComponent<UIEventListener>(btnPre).onClick += _OnClickBtnPre;
        Pool.GetComponent<UIEventListener>(btnNext).onClick += _OnClickBtnNext;
        Facade.Instance.SendNotification("GET_ALL_GUILD_LIST");

        // Search results arrive here, not through the notification path used for the full list.
        ProtocolManager.instance.AddProtocolListent<PtAction<Search_guildDown[]>>(30205, _OnSearchGuildByNameDown);
        _needResPosition = true;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnCloseEnterPanel;
        Pool.GetComponent<UIEventListener>(createGuildBtn).onClick -= _OnClickCreatGuild;
        Pool.GetComponent<UIEventListener>(searchBtn).onClick -= OnSubmitGuild;
        Pool.GetComponent<UIEventListener>(btnPre).onClick -= _OnClickBtnPre;
        Pool.GetComponent<UIEventListener>(btnNext).onClick -= _OnClickBtnNext;
    }

    /// <summary>
    /// A non-zero errCode is ignored and the current list stays shown. The array is copied into a
    /// new list so that sorting never touches _guildData.
    /// </summary>
    public void _OnSearchGuildByNameDown(int errCode, Search_guildDown[] down)
    {
        if (errCode == 0)
        {
            _needResPosition = true;
            // The page resets before drawing because _ShowGuilds uses _nowPage as a GetRange
            // offset, and an offset past the end of a shorter result would throw.
            _nowPage = 1;
            List<Search_guildDown> downData = new List<Search_guildDown>();
            downData.AddRange(down);
            _RefreshGuildList(downData);
            if (downData.Count <= 0)
            {
                tipsForFailedSearching.gameObject.SetActive(true);
            }
            else
            {
                tipsForFailedSearching.gameObject.SetActive(false);
            }
        }
    }

    void _OnCloseEnterPanel(GameObject go)
    {
        _needSort = true;
        Pool.Recycle(gameObject);
        Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL",GotoCmd.Type.Guild);
        ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
    }

    public void InitGuildList()
    {

        // The flag is set first so that a later _Opened can still draw the list when this call
        // arrives before the panel opens.
        _getServerDataDone = true;
        if (!_iSOpened || !_getServerDataDone)
            return;
        _guildData = _proxy.searchGuildData;
        _RefreshGuildList(_guildData);
    }

    bool _needSort = true;
    /// <summary>
    /// One-shot flag: _ShowGuilds resets the scroll position once and then clears it.
    /// </summary>
    bool _needResPosition = true;
    void _RefreshGuildList(List<NetProtocol.Search_guildDown> fullGuildData, bool ifSort = false)
    {        
        _allGuildList = fullGuildData;
        // Page count rounds up; for example, 31 guilds / 15 = 2.07, which gives 3 pages, and 0
        // guilds gives 0 pages.
        _totalPages = Mathf.CeilToInt((float)_allGuildList.Count / _pageSize);
        // Ordering: guilds in appliedGuildIds come first. Within each group, higher power comes
        // first, then fewer members, then the lower guild_id. Negating power makes the comparison
        // descending; for example, powers 500 and 300 compare as -500 and -300, which gives -1, so
        // 500 sorts first.
        System.Comparison<NetProtocol.Search_guildDown> comparaison =
        delegate(NetProtocol.Search_guildDown a, NetProtocol.Search_guildDown b)
        {
            if (null == b)
                return -1;
            if (_proxy.appliedGuildIds.Contains(a.guild_id) && _proxy.appliedGuildIds.Contains(b.guild_id) && a.power != b.power)
            {
                return (-a.power).CompareTo(-b.power);
            }
            if (_proxy.appliedGuildIds.Contains(a.guild_id) && !_proxy.appliedGuildIds.Contains(b.guild_id))
            {
                return -1;
            }
            if (_proxy.appliedGuildIds.Contains(b.guild_id) && !_proxy.appliedGuildIds.Contains(a.guild_id))
            {
                return 1;
            }
            if (a.power != b.power)
            {
                return (-a.power).CompareTo(-b.power);
            }
            if (a.member_count != b.member_count)
            {
                return a.member_count.CompareTo(b.member_count);
            }
            return a.guild_id.CompareTo(b.guild_id);
        };
        _allGuildList.Sort(comparaison);

        _ShowGuilds();
    }

    private void _ShowGuilds()
    {
        // Min keeps the label valid when there are no pages; an empty list shows "0/0" rather than
        // "1/0".
        labelNowPage.text = Mathf.Min(_nowPage, _totalPages) + "/" + _totalPages;
        // For example, page 3 of 31 guilds starts at index 30 with count min(15, 1) = 1. An empty
        // list on page 1 gives GetRange(0, 0).
        List<NetProtocol.Search_guildDown> pageGuilds = _allGuildList.GetRange((_nowPage - 1) * _pageSize, System.Math.Min(_pageSize, _allGuildList.Count - (_nowPage - 1) * _pageSize));
        content.Build<GuildListitem, NetProtocol.Search_guildDown>(pageGuilds.Count, 1, pageGuilds.ToArray());

        if (_needResPosition)
        {
            _needResPosition = false;
            dragPanel.ResetPosition();
        }

        // Stopping by name before starting means only one scrollbar-update coroutine runs per
        // redraw. In Unity, stopping by string works only for coroutines started by string.
        StopCoroutine("_AfterAsynPhalanx");
        StartCoroutine("_AfterAsynPhalanx");
    }

    /// <summary>
    /// Refreshes the scrollbars every asynTime seconds for roughly half a page's worth of item
    /// delays. For example, asynTime 0.1 with 15 items runs until time reaches 0.75, which is about
    /// 8 updates.
    /// </summary>
    private IEnumerator _AfterAsynPhalanx()
    {
        float time = 0.0f;
        while (time < content.asynTime * _pageSize / 2)
        {
            yield return new WaitForSeconds(content.asynTime);
            time += content.asynTime;
            scrollView.UpdateScrollbars(true);
        }
    }

    void _OnClickBtnPre(GameObject go)
    {
        // Does nothing on the first page.
        if (_nowPage <= 1)
            return;
        --_nowPage;
        dragPanel.ResetPosition();
        _ShowGuilds();
    }

    void _OnClickBtnNext(GameObject go)
    {
        // Stops at the last page; for example, with 3 pages on page 3, 3 < 4 returns.
        if (_totalPages < _nowPage + 1)
            return;
        ++_nowPage;
        dragPanel.ResetPosition();
        _ShowGuilds();
    }

    /// <summary>
    /// Reverts every list item flagged IsClicked without changing the proxy's applied ids.
    /// </summary>
    public void JoinFailed()
    {
        for (int i = 0; i < content.items.Count; i++)
        {

            if (content.items[i].GetComponent<GuildListitem>().IsClicked)
            {
                GuildListitem uibutton = content.items[i].GetComponent<GuildListitem>();
                uibutton.AfterCancelJoinComplete();
            }
        }
    }

    /// <summary>
    /// Records the clicked guild as applied and re-sorts _guildData so that it moves into the
    /// applied group at the top. This also replaces any search result on screen with the full list.
    /// </summary>
    public void JoinComplete()
    {
        for (int i = 0; i < content.items.Count; i++)
        {

            if (content.items[i].GetComponent<GuildListitem>().IsClicked)
            {
                GuildListitem uibutton = content.items[i].GetComponent<GuildListitem>();
                uibutton.AfterJoinComplete();
                _proxy.appliedGuildIds.Add(uibutton.guildId);
                _RefreshGuildList(_guildData);
            }
        }
    }

    /// <summary>
    /// Mirrors JoinComplete: removes the id, so the guild drops back to its power/member position.
    /// </summary>
    public void CancelJoinComplete()
    {
        for (int i = 0; i < content.items.Count; i++)
        {

            if (content.items[i].GetComponent<GuildListitem>().IsClicked)
            {
                GuildListitem uibutton = content.items[i].GetComponent<GuildListitem>();
                uibutton.AfterCancelJoinComplete();
                _proxy.appliedGuildIds.Remove(uibutton.guildId);
                _RefreshGuildList(_guildData);
            }
        }
    }

    /// <summary>
    /// Replaces the applied id list wholesale with the given list, then redraws with the new
    /// ordering.
    /// </summary>
    public void ApplayingGuild(List<long> data)
    {

        _proxy.appliedGuildIds = data;
        _RefreshGuildList(_guildData, _needSort);
        _needSort = false;
    }


    /// <summary>
    /// Below the level the player only gets a hint. Otherwise the create panel is opened and its
    /// confirm button is hooked; CloseCreatGuild removes that handler.
    /// </summary>
    public void _OnClickCreatGuild(GameObject go)
    {
        Audio.PlayClickOk();
        if (PlayerManager.me.playerLevel >= CREATE_GUILD_LEVEL_REQUIRED)
        {
            GameObject _creatPanelObj = Pool.GetUI("GUI_GuildCreatePanel");
            _createPanel = _creatPanelObj.GetComponent<GuildCreatPanel>();
            Pool.GetComponent<UIEventListener>(_createPanel.createGuildBtn).onClick += _OnClickCreatGuildSure;
        }
        else
        {
            Hint.Show(OTManager.Get("level_too_low_for_creating_guild", CREATE_GUILD_LEVEL_REQUIRED.ToString()));
        }
    }

    /// <summary>
    /// Needs _createPanel to have been set by _OnClickCreatGuild; calling this with no open create
    /// panel dereferences null.
    /// </summary>
    public void CloseCreatGuild()
    {
        Pool.GetComponent<UIEventListener>(_createPanel.createGuildBtn).onClick -= _OnClickCreatGuildSure;
        Pool.Recycle(_createPanel.gameObject);
        _createPanel = null;
    }

    public void OnSubmitGuild(GameObject go)
    {
        Debug.Log("search guild");
        Audio.PlayClickOk();
        // Empty input redraws the full list locally without a request, and shows the no-result tip
        // only if that list is empty.
        if (inputSearch.value.Length == 0)
        {
            _RefreshGuildList(_guildData);
            if (_guildData.Count > 0)
            {
                tipsForFailedSearching.gameObject.SetActive(false);
            }
            else
            {
                tipsForFailedSearching.gameObject.SetActive(true);
            }
            return;
        }
        Facade.Instance.SendNotification("SEARCH_GUILD_BY_NAME", inputSearch.value);
    }

    private void _OnClickCreatGuildSure(GameObject go)
    {
        Audio.PlayClickOk();
        // The diamond check comes before name validation, so a player without enough diamonds
        // never gets name feedback.
        if (PlayerManager.me.playerDiamond < CREATE_GUILD_COST)
        {
            GameObject alert = Pool.GetUI("GUI_Alert");
            alert.GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get("diamond_not_enough"));
            return;
        }

		string nameOfNewGuild = _createPanel.nameLabel.text.Replace(" ", string.Empty);  //去除字符串中的空格

        Log.Debug("New Guild Name: " + nameOfNewGuild);
        int nameLength = nameOfNewGuild.Length;
        // Length is counted after spaces are removed; for example, "ab cd" becomes "abcd" (4) and
        // is accepted, while a 7-character name is rejected and the panel stays open.
        if (nameLength < 4 || nameLength > 6)
        {
            Pool.GetUI<Notify>("GUI_Notify").SetNotify(OTManager.Get("guild_name_limit"), null);
            return;
        }

        // The panel closes right after the request is sent, without waiting for the server's
        // answer.
        Facade.Instance.SendNotification("CREAT_GUILD", nameOfNewGuild);
        CloseCreatGuild();


    }
}
