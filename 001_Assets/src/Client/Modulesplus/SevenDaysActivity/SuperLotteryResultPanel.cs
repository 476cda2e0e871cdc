/*
 * Displays a super lottery result taken from SuperLotteryProxy.superlottery_resultDown: the
 * player's bet rows, three reward rows built from the drawn results, the three reward amounts and
 * whether the claim button can be used. The help and close clicks only send notifications, while
 * the claim click asks the proxy for the reward. UpdateSuperLotteryResultPanel reads everything
 * from the proxy each time it runs, so it must be called after the proxy holds the result data.
 * _Init and _Dispose add and remove the same three click handlers.
 */
using UnityEngine;
using Basic.Managers;
using Config;
using PureMVC.Patterns;

public class SuperLotteryResultPanel : Panel
{
    private Layout_SuperLotteryResultPanel _mLayout;

    public SuperLotteryResultPanel()
    {
    }

    /// <summary>
    /// Looks the layout component up on first use and caches it, so the widget accessors below call
    /// GetComponent only once.
    /// </summary>
    private Layout_SuperLotteryResultPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SuperLotteryResultPanel>();
            }

            return _mLayout;
        }
    }

    /// <summary>
    /// Fetched from the facade on every access rather than cached, so it always follows the proxy
    /// currently registered under SuperLotteryProxy.NAME.
    /// </summary>
    public SuperLotteryProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy;
        }
    }


    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }
    public UIButton btnGetReward
    {
        get { return _layout.btnGetReward; }
    }
    public UIButton btnHelp
    {
        get { return _layout.btnHelp; }
    }
    public Phalanx myBetphalanx
    {
        get { return _layout.myBetphalanx; }
    }
    public Phalanx firstRewardPhalanx
    {
        get { return _layout.firstRewardPhalanx; }
    }

    public Phalanx secondRewardPhalanx
    {
        get { return _layout.secondRewardPhalanx; }
    }
    public Phalanx thirdRewardPhalanx
    {
        get { return _layout.thirdRewardPhalanx; }
    }

    public UILabel txtFirstReward
    {
        get { return _layout.txtFirstReward; }
    }
    public UILabel txtSecondReward
    {
        get { return _layout.txtSecondReward; }
    }
    public UILabel txtThirdReward
    {
        get { return _layout.txtThirdReward; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick += _OnGetRewardClick;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnClickHelp;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick -= _OnGetRewardClick;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnClickHelp;
    }

    private void _OnClickHelp(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_SUPER_LOTTERY_HELP_PANEL");
    }

    private void _OnGetRewardClick(GameObject go)
    {
        proxy.GetSuperlotteryReward();
    }

    private void _OnBtnCloseClick(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_SUPER_LOTTERY_RESULT_PANEL");
    }


    public void UpdateSuperLotteryResultPanel()
    {
        // Any nonzero canGetReward enables the claim button, and zero disables it.
        SetBetRewardBtnEnable(proxy.superlottery_resultDown.canGetReward == 0 ? false : true);

        Debug.Log(proxy.superlottery_resultDown.my_bet_lists.Length);

        if (proxy.superlottery_resultDown.my_bet_lists.Length > 0)
        {
            // The loop indexes items up to the bet count, so it relies on Reset building at least
            // one item per bet; each item gets that bet's bet_list.
            myBetphalanx.Reset(3, 2, proxy.superlottery_resultDown.my_bet_lists.Length);
            for (int i = 0; i < proxy.superlottery_resultDown.my_bet_lists.Length; i++)
            {
                Pool.GetComponent<SuperLotteryIconList>(myBetphalanx.items[i]).UpdateSuperLotteryIconList(proxy.superlottery_resultDown.my_bet_lists[i].bet_list);
            }
        }
        else
        {
            myBetphalanx.Reset(0, 0, 0);
        }

        if (proxy.superlottery_resultDown.results.Length > 0)
        {
            // The first and third rows each show the drawn results one per item, reading results
            // up to index items.Count - 1.
            firstRewardPhalanx.Reset(1, 3, 3);
            for (int i = 0; i < firstRewardPhalanx.items.Count; i++)
            {
                Pool.GetComponent<SuperLotteryIcon>(firstRewardPhalanx.items[i]).UpdateSuperLotteryIcon(proxy.superlottery_resultDown.results[i]);
            }

            thirdRewardPhalanx.Reset(1, 3, 3);
            for (int i = 0; i < thirdRewardPhalanx.items.Count; i++)
            {
                Pool.GetComponent<SuperLotteryIcon>(thirdRewardPhalanx.items[i]).UpdateSuperLotteryIcon(proxy.superlottery_resultDown.results[i]);
            }

            secondRewardPhalanx.Reset(1, 3, 3);
            for (int i = 0; i < secondRewardPhalanx.items.Count; i++)
            {
                // Each second-row item pairs a result with the next one and wraps at the end: with
                // results {a, b, c} the items get (a, b), (b, c) and (c, a).
                Pool.GetComponent<SuperLotteryIconList>(secondRewardPhalanx.items[i]).UpdateSuperLotteryIconList(new int[] { proxy.superlottery_resultDown.results[i],proxy.superlottery_resultDown.results[(i+ 1) % proxy.superlottery_resultDown.results.Length]});
            }
        }
        else
        {
            firstRewardPhalanx.Reset(0, 0, 0);
            secondRewardPhalanx.Reset(0, 0, 0);
            thirdRewardPhalanx.Reset(0, 0, 0);
        }

        // Reward amounts are read by fixed index, so rewards is expected to hold at least three
        // entries whether or not there are results.
        txtFirstReward.text = proxy.superlottery_resultDown.rewards[0].ToString();
        txtSecondReward.text = proxy.superlottery_resultDown.rewards[1].ToString();
        txtThirdReward.text = proxy.superlottery_resultDown.rewards[2].ToString();
    }

    public void SetBetRewardBtnEnable(bool enable)
    {        
        btnGetReward.isEnabled = enable;
    }
}
