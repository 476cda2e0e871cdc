using NetProtocol;
using UnityEngine;

// The limited-time hero screen (GUI_LimitedTimeHeroPanel): the ranking rewards, the points rewards (btnGroup; a click
// shows the goods of that reward), the free draw time; help and ranking open their panels, close hides the screen.
public class LimitedTimeHeroPanel : Panel
{
    private Layout_LimitedTimeHeroPanel _mLayout;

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
        foreach (UIButton btn in _layout.btnGroup) Pool.GetComponent<UIEventListener>(btn).onClick += _OnClickReward;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.btnHelp).onClick -= _OnClickHelp;
        Pool.GetComponent<UIEventListener>(_layout.btnRanking).onClick -= _OnClickRanking;
        foreach (UIButton btn in _layout.btnGroup) Pool.GetComponent<UIEventListener>(btn).onClick -= _OnClickReward;
    }

    public void UpdateView(PlayerMsgOfLimitedTimeDown msg)
    {
        LimitedRankingTplItem[] rankings = TPLManager.instance.limitedRankingTplItems ?? new LimitedRankingTplItem[0];
        _layout.rewardPhalanx.Build<LimitedRewardItem, LimitedRankingTplItem>(rankings.Length, 1, rankings);
        LimitedRewardTplItem[] rewards = TPLManager.instance.limitedRewardTplItems ?? new LimitedRewardTplItem[0];
        for (int i = 0; i < _layout.btnGroup.Length; i++)
        {
            _layout.btnGroup[i].gameObject.SetActive(i < rewards.Length);
            if (i < _layout.litegralValues.Length)
                _layout.litegralValues[i].text = i < rewards.Length ? rewards[i].litegral.ToString() : string.Empty;
        }
        if (msg == null) return;
        bool free = msg.freeLeftTime <= 0;
        _layout.txtTimeTips.text = free ? string.Empty : TimeSpan(msg.freeLeftTime);
        if (_layout.redPoint != null) _layout.redPoint.SetActive(free);
    }

    private static string TimeSpan(int seconds)
    {
        System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);
        return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
    }

    private void _OnClickReward(GameObject go)
    {
        LimitedRewardTplItem[] rewards = TPLManager.instance.limitedRewardTplItems ?? new LimitedRewardTplItem[0];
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
