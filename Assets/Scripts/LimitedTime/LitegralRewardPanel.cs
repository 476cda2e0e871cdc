/*
 * UpdateView builds one LitegralRewardItem per goods of the given reward and centres them with
 * AlignMiddle. A null reward or a null goods list gives no cells. The close listener is added in
 * _Init and removed in _Dispose.
 */
using UnityEngine;

// The goods of one points (litegral) reward of the limited-time hero draw; spClose closes it.
public class LitegralRewardPanel : Panel
{
    private Layout_LitegralRewardPanel _mLayout;

    private Layout_LitegralRewardPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_LitegralRewardPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.spClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.spClose).onClick -= _OnClickClose;
    }

    public void UpdateView(LimitedRewardTplItem reward)
    {
        GoodsSpec[] goods = reward != null && reward.goods != null ? reward.goods : new GoodsSpec[0];
        // The sizes are passed as 1 and goods.Length, the reverse of the order the ranking lists
        // use.
        _layout.phalanx.Build<LitegralRewardItem, GoodsSpec>(1, goods.Length, goods);
        _layout.phalanx.AlignMiddle();
    }

    private void _OnClickClose(GameObject go)
    {
        // The panel does not hide itself; it sends HIED_LITEGRAL_REWARD_PANEL for a listener to
        // act on.
        SendNotification(LimitedTimeNotes.HIED_LITEGRAL_REWARD_PANEL);
    }
}
