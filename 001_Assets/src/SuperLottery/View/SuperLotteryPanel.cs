/*
 * Main lottery screen: a hero grid to pick from, the player's bet rows and the prize pool, with a
 * toggle between the bet view and the pool view. It reads everything from the proxy and redraws
 * when the mediator forwards an update. _Init tells the server that the screen is open and hooks
 * up the buttons; _Dispose undoes both and clears the hero selection. Particles play in the pool
 * view and stop in the bet view or while the rule panel is open.
 */
using PureMVC.Patterns;
using Basic.Managers;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SuperLotteryPanel : Panel
{
    private Layout_SuperLotteryPanel _mLayout;
    private List<int> _allHeroDataWithoutEmeny;
    /// <summary>
    /// Holds the empty list from this initializer until _Opened fills it, so play and stop calls
    /// before then loop over nothing.
    /// </summary>
    private List<ParticleSystem> _particleSys = new List<ParticleSystem>();
    private Layout_SuperLotteryPanel _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_SuperLotteryPanel>();
            return _mLayout;
        }
    }

    public SuperLotteryProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy;
        }
    }

    public int MAX_ROW
    {
        get
        {
            return _layout.MAX_ROW;
        }
    }

    public int MAX_COLUM
    {
        get
        {
            return _layout.MAX_COLUM;
        }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    public UIButton btnProstrate
    {
        get { return _layout.btnProstrate; }
    }

    public UIButton btnHelp
    {
        get { return _layout.btnHelp; }
    }

    public UIButton btnChange
    {
        get { return _layout.btnChange; }
    }

    public UILabel txtAllBounds
    {
        get { return _layout.txtAllBounds; }
    }

    public AsynPhalanx phalanx
    {
        get { return _layout.phalanx; }
    }

    public Phalanx myBetsPhalanx
    {
        get { return _layout.myBetsPhalanx; }
    }

    public GameObject goSuperLotteryBetParent
    {
        get { return _layout.goSuperLotteryBetParent; }
    }

    public GameObject goSuperLotteryDiamondParent
    {
        get { return _layout.goSuperLotteryDiamondParent; }
    }

    public GameObject goFxParent
    {
        get { return _layout.goFxParent; }
    }

    public GameObject goMask
    {
        get { return _layout.goMask; }
    }

    protected override void _Init()
    {
        // Stays disabled until UpdateSuperLotteryPanel sets it from proxy.canBuy.
        btnProstrate.isEnabled = false;
        goMask.SetActive(false);
        proxy.SendRecieveSuperLotteryBounds((byte)IsSuperLotteryOpen.OPEN);
        Pool.GetComponent<UIEventListener>(btnProstrate).onClick += _OnClickProstrate;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnClickHelp;
        Pool.GetComponent<UIEventListener>(btnChange).onClick += _OnClickChange;
        isShowBetList = true;
        ShowSuperLotteryAllBouns();
    }

    protected override void _Opened()
    {
        base._Opened();
        // Includes inactive children, so effects under hidden objects are collected too.
        _particleSys = new List<ParticleSystem>(goFxParent.GetComponentsInChildren<ParticleSystem>(true));
        UpdateSuperLotteryPanel();
    }

    private void _OnClickChange(GameObject go)
    {
        _ChangeParent();
    }

    private void _OnClickHelp(GameObject go)
    {
        _HideLotteryFx();
        Facade.Instance.SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_HELP_PANEL);
    }

    private void _OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification(SuperLotteryNotes.HIDE_SUPER_LOTTERY_PANEL);
    }

    private void _OnClickProstrate(GameObject go)
    {
        // An empty selection is refused locally with a hint, and no request is sent.
        if (proxy.currentSelectHero.Count == 0)
        {
            Hint.Show(OTManager.Get("super_lottery_no_hero"));
            return;
        }
        proxy.SendMySuperLotteryBets();
    }

    /// <summary>
    /// 切换界面
    /// </summary>
    private void _ChangeParent()
    {
        // Flips the view: from the bet view to the pool view, and back.
        if (isShowBetList)
        {
            ShowSuperLotteryAllBouns();
        }
        else
        {
            ShowSuperLotteryBetList();
        }
    }
    /// <summary>
    /// 是否显示投注记录界面
    /// </summary>
    private bool isShowBetList;

    /// <summary>
    /// 投注界面
    /// </summary>
    public void ShowSuperLotteryBetList()
    {
        // Particles stop in the bet view and start again in ShowSuperLotteryAllBouns.
        _HideLotteryFx();
        goSuperLotteryBetParent.gameObject.SetActive(true);
        goSuperLotteryDiamondParent.gameObject.SetActive(false);
        isShowBetList = true;
    }
    /// <summary>
    /// 奖池界面
    /// </summary>
    public void ShowSuperLotteryAllBouns()
    {
        ShowLotteryFx();
        goSuperLotteryBetParent.gameObject.SetActive(false);
        goSuperLotteryDiamondParent.gameObject.SetActive(true);
        isShowBetList = false;
    }

    protected override void _Dispose()
    {
        // The server is told first, then the selection is dropped, so unsent picks are not carried
        // into the next opening.
        proxy.SendRecieveSuperLotteryBounds((byte)IsSuperLotteryOpen.NOT_OPEN);
        proxy.InitCurrentSelectHero();
        Pool.GetComponent<UIEventListener>(btnProstrate).onClick -= _OnClickProstrate;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnClickHelp;
        Pool.GetComponent<UIEventListener>(btnChange).onClick -= _OnClickChange;
        // Reset here and again in _Init; _Init then switches to the pool view, which sets it to
        // false.
        isShowBetList = true;
    }

    /// <summary>
    /// 打开超级抽奖界面
    /// </summary>
    public void UpdateSuperLotteryPanel()
    {
        btnProstrate.isEnabled = proxy.canBuy;
        goMask.SetActive(!proxy.canBuy);
        // Keeps only the hero IDs above 9999 from the hero manager's full ID list.
        _allHeroDataWithoutEmeny = HeroManager.instance.allHeroIDs.FindAll(item => item > 9999);
        // The row count is a ceiling division by MAX_COLUM: 10 heroes and 4 columns give
        // (10-1)/4+1 = 3 rows; with no heroes, (-1)/4 truncates to 0, which gives 1 row.
        phalanx.Build<SuperLotteryIcon, int>((_allHeroDataWithoutEmeny.Count - 1) / MAX_COLUM + 1, MAX_COLUM, _allHeroDataWithoutEmeny.ToArray());
        UpdateSuperLotteryDiamond();
        UpdateMyBetList();
    }
    /// <summary>
    /// 更新记录的投注信息
    /// </summary>
    public void UpdateMyBetList()
    {
        // One slot per stored bet; the panel is opened from the info reply, so mybetlists has been
        // set from that reply by then.
        myBetsPhalanx.Reset(3, 2, proxy.mybetlists.Length);
        for (int i = 0; i < proxy.mybetlists.Length; i++)
        {
            // Each slot's SuperLotteryIconList draws that bet's hero IDs.
            Pool.GetComponent<SuperLotteryIconList>(myBetsPhalanx.items[i]).UpdateSuperLotteryIconList(proxy.mybetlists[i].bet_list);
        }
    }
    /// <summary>
    /// 更新按钮状态，替换遮罩
    /// </summary>
    public void ChangeLotteryIconState()
    {
        btnProstrate.isEnabled = proxy.canBuy;
        goMask.SetActive(!proxy.canBuy);
        // Every grid icon drops its frame; this runs after a bet reply, which has already emptied
        // the proxy's selection.
        for (int i = 0; i < phalanx.items.Count; i++)
        {
            Pool.GetComponent<SuperLotteryIcon>(phalanx.items[i]).ChangeSelectState();
        }
    }
    /// <summary>
    /// 更新超级抽奖信息中的钻石显示
    /// </summary>
    public void UpdateSuperLotteryDiamond()
    {
        // Shown as a plain integer string; for example, 12500 becomes "12500".
        txtAllBounds.text = proxy.all_Bonus.ToString();
    }

    /// <summary>
    /// 显示抽奖瓶粒子效果
    /// </summary>
    public void ShowLotteryFx()
    {
        foreach (ParticleSystem particle in _particleSys)
        {
            particle.Play();
        }
    }
    /// <summary>
    /// Public despite the underscore prefix; the help button and the bet view both call it.
    /// </summary>
    public void _HideLotteryFx()
    {
        foreach (ParticleSystem particle in _particleSys)
        {
            particle.Stop();
        }
    }
}
