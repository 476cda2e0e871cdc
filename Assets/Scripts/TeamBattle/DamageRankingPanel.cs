/*
 * Init hooks the mask, shows an empty list and sends the request with no payload. When the reply
 * reaches UpdateDamageRankingPanelView, it builds one row per player carrying a shared maximum
 * damage, and Dispose unhooks the mask.
 */
using NetProtocol;
using UnityEngine;

// The guild members' damage ranking of the team copy chapter (GUI_DamageRankingPanel): asks the server (21016; the
// book proxy passes the answer on through UPDATE_DAMAGE_RANKING_PANEL) and lists the players; the mask closes it.
public class DamageRankingPanel : Panel
{
    private const int CODE_DAMAGE_RANKING = 21016;

    private Layout_DamageRankingPanel _mLayout;

    private Layout_DamageRankingPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_DamageRankingPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        // The list stays empty until the reply arrives.
        _layout.phalanx.Build<DamageRankingItem, DamageRankingItem.Row>(0, 1, new DamageRankingItem.Row[0]);
        ProtocolManager.instance.SendMessage(CODE_DAMAGE_RANKING, null);
    }

    protected override void _Dispose()
    {
        // Removes the same handler Init added.
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
    }

    public void UpdateDamageRankingPanelView(DamageRankingDataDown[] datas)
    {
        if (datas == null) datas = new DamageRankingDataDown[0];
        // Starts at 0, so an empty list or all-nonpositive damages leaves every slider at 0.
        int max = 0;
        foreach (DamageRankingDataDown d in datas) max = Mathf.Max(max, d.damageValue);
        DamageRankingItem.Row[] rows = new DamageRankingItem.Row[datas.Length];
        // The place is the index plus 1, so the order is the order the server sent; nothing is
        // sorted here.
        for (int i = 0; i < datas.Length; i++) rows[i] = new DamageRankingItem.Row { ranking = i + 1, data = datas[i], maxDamage = max };
        _layout.phalanx.Build<DamageRankingItem, DamageRankingItem.Row>(rows.Length, 1, rows);
        // Scrolls back to the start after the rebuild.
        if (_layout.scrollView != null) _layout.scrollView.ResetPosition();
    }

    private void _OnClickClose(GameObject go)
    {
        SendNotification("HIDE_DAMAGE_RANKING_PANEL");
    }
}
