/*
 * UpdateView fills the screen from the templates and, when given a reply, stores it with the
 * system time it arrived. Update then refreshes both countdowns from that stored pair, and the
 * hero arrows move an index that _ShowHero wraps into the reply's hero ids. Each click listener
 * added in _Init is removed in _Dispose, so the two lists must stay matched. Draw buttons and
 * reward buttons share one handler per kind and tell the clicked button apart by its GameObject.
 */
using Basic.Managers;
using NetProtocol;
using UnityEngine;

// The limited-time hero screen (GUI_LimitedTimeHeroPanel): the ranking rewards, the points rewards (btnGroup; a click
// shows the goods of that reward), the free draw time; help and ranking open their panels, close hides the screen.
// The draws of one and of ten (the lottery's LimitedHero goods and the ten of its type) go through the lottery's
// BUY_LOTTERY_GOODS; a draw beyond the diamonds is refused. The 40001 reply gives the player's points and place, the
// points of a draw and the heroes shown (last/next); the event's time left is the enter-game reply's end.
public class LimitedTimeHeroPanel : Panel
{
    private Layout_LimitedTimeHeroPanel _mLayout;
    /// <summary>
    /// The last non-null reply; UpdateView(null) keeps it, so the free-draw countdown goes on from
    /// it.
    /// </summary>
    private PlayerMsgOfLimitedTimeDown _msg;
    /// <summary>
    /// Not bounded by the arrows; _ShowHero wraps it before use.
    /// </summary>
    private int _heroIndex;
    /// <summary>
    /// System time when _msg arrived; _FreeLeftTime counts the seconds since this.
    /// </summary>
    private int _msgTime;
    /// <summary>
    /// Seconds gathered since the last countdown refresh.
    /// </summary>
    private float _updateTime;

    /// <summary>
    /// Looked up once on first use, so it works whichever of _Init or UpdateView runs first.
    /// </summary>
    private Layout_LimitedTimeHeroPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_LimitedTimeHeroPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.btnHelp).onClick += _OnClickHelp;
        Pool.GetComponent<UIEventListener>(_layout.btnRanking).onClick += _OnClickRanking;
        // Every reward button gets the same handler; _OnClickReward finds the reward by the
        // button's index in btnGroup.
        foreach (UIButton btn in _layout.btnGroup) Pool.GetComponent<UIEventListener>(btn).onClick += _OnClickReward;
        Pool.GetComponent<UIEventListener>(_layout.btnBuyOne).onClick += _OnClickBuy;
        // Both draw buttons share _OnClickBuy, which compares the GameObject with btnBuyOne.
        Pool.GetComponent<UIEventListener>(_layout.btnBuyTen).onClick += _OnClickBuy;
        Pool.GetComponent<UIEventListener>(_layout.btnLastHero).onClick += _OnClickLastHero;
        Pool.GetComponent<UIEventListener>(_layout.btnNextHero).onClick += _OnClickNextHero;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.btnHelp).onClick -= _OnClickHelp;
        Pool.GetComponent<UIEventListener>(_layout.btnRanking).onClick -= _OnClickRanking;
        foreach (UIButton btn in _layout.btnGroup) Pool.GetComponent<UIEventListener>(btn).onClick -= _OnClickReward;
        Pool.GetComponent<UIEventListener>(_layout.btnBuyOne).onClick -= _OnClickBuy;
        Pool.GetComponent<UIEventListener>(_layout.btnBuyTen).onClick -= _OnClickBuy;
        Pool.GetComponent<UIEventListener>(_layout.btnLastHero).onClick -= _OnClickLastHero;
        Pool.GetComponent<UIEventListener>(_layout.btnNextHero).onClick -= _OnClickNextHero;
    }

    public void UpdateView(PlayerMsgOfLimitedTimeDown msg)
    {
        // A missing template table becomes an empty array, so the builds below show nothing
        // instead of throwing.
        LimitedRankingTplItem[] rankings = TPLManager.instance.limitedRankingTplItems ?? new LimitedRankingTplItem[0];
        _layout.rewardPhalanx.Build<LimitedRewardItem, LimitedRankingTplItem>(rankings.Length, 1, rankings);
        LimitedRewardTplItem[] rewards = TPLManager.instance.limitedRewardTplItems ?? new LimitedRewardTplItem[0];
        for (int i = 0; i < _layout.btnGroup.Length; i++)
        {
            // Buttons past the number of reward templates are hidden: 5 buttons and 3 rewards hide
            // buttons 3 and 4.
            _layout.btnGroup[i].gameObject.SetActive(i < rewards.Length);
            // litegralValues may be shorter than btnGroup; extra indices are skipped, and labels
            // with no reward are blanked.
            if (i < _layout.litegralValues.Length)
                _layout.litegralValues[i].text = i < rewards.Length ? rewards[i].litegral.ToString() : string.Empty;
        }
        // A missing lottery goods leaves its price label blank.
        LotteryGoodsTplItem one = _Goods(false), ten = _Goods(true);
        _layout.txtOnePrice.text = one == null ? string.Empty : one.costNum.ToString();
        _layout.txtTenPrice.text = ten == null ? string.Empty : ten.costNum.ToString();
        _layout.txtDiamond.text = PlayerManager.me.playerDiamond.ToString();
        // Only a real reply replaces the stored one and its arrival time.
        if (msg != null)
        {
            _msg = msg;
            _msgTime = TimeManager.instance.systemTime;
        }
        // Runs after the prices are written, because on a free draw it overwrites txtOnePrice with
        // the free text.
        _UpdateTime();
        // Without a new reply, the points, ranking and hero labels keep what they last showed.
        if (msg == null) return;
        _layout.txtOnePoint.text = OTManager.Get("gui_LTHP_point", msg.onePoint);
        _layout.txtTenPoint.text = OTManager.Get("gui_LTHP_point", msg.tenPoint);
        _layout.txtLitegral.text = OTManager.Get("gui_LTHP_points", msg.litegral);
        _layout.txtRanking.text = OTManager.Get("gui_LTHP_rank", msg.ranking);
        _ShowHero();
    }

    // The free draw's time and the event's time left count down as the lottery's free time does (each half second).
    void Update()
    {
        _updateTime += Time.deltaTime;
        if (_updateTime < 0.5f) return;
        // Resetting to zero instead of subtracting drops the extra part of the frame, so refreshes
        // are at least half a second apart.
        _updateTime = 0f;
        _UpdateTime();
    }

    private void _UpdateTime()
    {
        TimeManager time = TimeManager.instance;
        // The event's time left is refreshed even before any reply is stored.
        _layout.activityLeftTime.text = OTManager.Get("gui_LTHP_left", time.ChangeTime(time.CaculateTime(time.limitedTimeHeroEndTime)));
        if (_msg == null) return;
        // Free once the countdown reaches or passes zero. Then the tips are cleared, the red point
        // is shown and the single-draw price becomes the free text. Otherwise txtOnePrice keeps
        // what UpdateView wrote.
        bool free = _FreeLeftTime() <= 0;
        _layout.txtTimeTips.text = free ? string.Empty : TimeSpan(_FreeLeftTime());
        // redPoint is optional in the layout.
        if (_layout.redPoint != null) _layout.redPoint.SetActive(free);
        if (free) _layout.txtOnePrice.text = OTManager.Get("lottery_free");
    }

    // The reply's free-draw time less the seconds since the reply came.
    private int _FreeLeftTime()
    {
        // With freeLeftTime 3600 and 600 seconds since _msgTime, 3000 remain; zero or less means
        // the free draw is open.
        return _msg.freeLeftTime - TimeManager.instance.GetTimeInterval(_msgTime);
    }

    // The limited hero's draw of one, or the draw of ten of its type.
    private static LotteryGoodsTplItem _Goods(bool ten)
    {
        LotteryGoodsTplItem one = LotteryGoodsManager.Instance.GetLotteryGoodsById(LotteryId.LimitedHero);
        // No limited-hero goods gives null for both draws, so both prices show blank and both
        // buttons do nothing.
        if (one == null || !ten) return one;
        // The ten-draw is the first other goods of the same type; if there is none, the result is
        // null.
        return System.Array.Find(TPLManager.instance.lotteryGoodsTplItems, t => t.type == one.type && t.id != one.id);
    }

    private void _ShowHero()
    {
        int[] ids = _msg == null || _msg.heroIds == null ? new int[0] : _msg.heroIds;
        if (ids.Length == 0) return;
        // Wraps both ways: with 3 heroes, -1 gives (-1 % 3 + 3) % 3 = 2 and 4 gives 1.
        _heroIndex = (_heroIndex % ids.Length + ids.Length) % ids.Length;
        // Searches owned heroes first, then unowned ones and templates.
        HeroData hero = HeroManager.instance.GetAllHeroByPetid(ids[_heroIndex]);
        // An unknown id leaves the previous hero's labels in place.
        if (hero == null) return;
        _layout.txtHeroName.text = hero.name;
        _layout.txtHeroDes.text = hero.desc;
        _layout.texture.mainTexture = Resourcer.Get<Texture>("HEROCARD", hero.heroAtlas);
    }

    private void _OnClickBuy(GameObject go)
    {
        // Any button other than btnBuyOne is taken as the ten-draw.
        bool one = go == _layout.btnBuyOne.gameObject;
        LotteryGoodsTplItem goods = _Goods(!one);
        if (goods == null) return;
        // Only the single draw can be free, and only after a reply whose countdown has run out; a
        // free draw skips the diamond check.
        bool free = one && _msg != null && _FreeLeftTime() <= 0;
        if (!free && PlayerManager.me.playerDiamond < goods.costNum)
        {
            Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
            return;
        }
        // Only the goods id is sent; the same notification serves free and paid draws.
        SendNotification(LotteryNotes.BUY_LOTTERY_GOODS, goods.id);
    }

    private void _OnClickLastHero(GameObject go)
    {
        _heroIndex--;
        _ShowHero();
    }

    private void _OnClickNextHero(GameObject go)
    {
        _heroIndex++;
        _ShowHero();
    }

    private static string TimeSpan(int seconds)
    {
        System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);
        // Uses total hours, so times over a day still show in full: 90061 seconds gives 25:01:01.
        return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
    }

    private void _OnClickReward(GameObject go)
    {
        LimitedRewardTplItem[] rewards = TPLManager.instance.limitedRewardTplItems ?? new LimitedRewardTplItem[0];
        // The reward at the clicked button's index is shown, so buttons and reward templates must
        // keep the same order; a click past the rewards does nothing.
        int index = System.Array.FindIndex(_layout.btnGroup, b => b.gameObject == go);
        if (index >= 0 && index < rewards.Length) SendNotification(LimitedTimeNotes.SHOW_LITEGRAL_REWARD_PANEL, rewards[index]);
    }

    private void _OnClickClose(GameObject go)
    {
        SendNotification(LimitedTimeNotes.HIDE_LIMITED_TIME_HERO_PANEL);
    }

    private void _OnClickHelp(GameObject go)
    {
        SendNotification(LimitedTimeNotes.SHOW_LIMITED_TIME_HELP_PANEL);
    }

    private void _OnClickRanking(GameObject go)
    {
        SendNotification(LimitedTimeNotes.SHOW_LITEGRAL_RANKING_PANEL);
    }
}
