/*
 * Pop-up for a PVP rank reward. It fills its two labels from proxy.rankData when initialised and
 * recycles itself when the mask is clicked.
 */
using Basic.Managers;
using UnityEngine;
/// <summary>
/// PVP升级奖励界面
/// </summary>
public class RankRewardPanel : Panel {
    private Layout_RankRewardPanel _mLayout;
    private Layout_RankRewardPanel _layout {
        get{
            if (_mLayout == null){
                _mLayout = GetComponent<Layout_RankRewardPanel>();
            }
            return _mLayout;
        }
    }

    public PVPProxy proxy {
        get {
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    public UILabel num {
        get {
            return _layout.num;
        }
    }

    public UILabel diamond {
        get {
            return _layout.diamond;
        }
    }

    // 初始化
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnBtnCloseClick;
        // rankData must already be set when the panel initialises, because the labels are filled
        // here.
        UpdateRankReward();
    }

    private void _OnBtnCloseClick(GameObject go){
        Audio.PlayClickOk();
        // Returns the panel straight to the pool instead of going through a notification.
        Pool.Recycle(gameObject);
    }

    // 回收
    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnBtnCloseClick;
    }

    public void UpdateRankReward()
    {
        num.text = OTManager.Get("PVP_pvp_rank", new string[] { proxy.rankData.pvp_rankTimes.ToString() });
        // Prefixes the amount with x, so 50 shows as "x50".
        diamond.text = "x" + proxy.rankData.pvp_diamond;
    }
}
