/*
 * Builds its goods the same way as LitegralRewardPanel: one LitegralRewardItem per goods of the
 * reward, centred, and none when the reward or its goods are null. Its close listener is paired in
 * _Init and _Dispose.
 */
using UnityEngine;

// The goods of a points (litegral) reward just reached in the limited-time hero draw; btnClose closes it.
public class NewLitegralRewardPanel : Panel
{
    private Layout_NewLitegralRewardPanel _mLayout;

    private Layout_NewLitegralRewardPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_NewLitegralRewardPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickClose;
    }

    public void UpdateView(LimitedRewardTplItem reward)
    {
        GoodsSpec[] goods = reward != null && reward.goods != null ? reward.goods : new GoodsSpec[0];
        _layout.phalanx.Build<LitegralRewardItem, GoodsSpec>(1, goods.Length, goods);
        // Centres the cells whatever their count.
        _layout.phalanx.AlignMiddle();
    }

    private void _OnClickClose(GameObject go)
    {
        // Hiding is done by whoever handles HIDE_NEW_LITEGRAL_REWARD_PANEL.
        SendNotification(LimitedTimeNotes.HIDE_NEW_LITEGRAL_REWARD_PANEL);
    }
}
