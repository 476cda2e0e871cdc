/*
 * _Init adds the 21019 listener, shows an empty list and only then sends the request, so the
 * listener is in place before any reply. _OnRanking rebuilds the list from the reply and resets
 * the scroll view. _Dispose removes the listener and the mask click.
 */
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The points (litegral) ranking of the limited-time hero draw: asks the server (21019) and lists the players.
public class LitegralRankingPanel : Panel
{
    private const int CODE_RANKING = 21019;

    private Layout_LitegralRankingPanel _mLayout;

    private Layout_LitegralRankingPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_LitegralRankingPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        ProtocolManager.AddListener<PtAction<LitegralRankingData[]>>(CODE_RANKING, _OnRanking);
        // Mask is optional; clicking it closes the panel.
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        // The list starts empty and stays that way until a good reply arrives.
        _layout.phalanx.Build<LitegralRankingItem, LitegralRankingData>(0, 1, new LitegralRankingData[0]);
        ProtocolManager.Send(CODE_RANKING);
    }

    protected override void _Dispose()
    {
        ProtocolManager.RemoveListener<PtAction<LitegralRankingData[]>>(CODE_RANKING, _OnRanking);
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
    }

    private void _OnRanking(int errCode, LitegralRankingData[] down = null)
    {
        // A non-zero error code or a null payload leaves the list unchanged.
        if (errCode != 0 || down == null) return;
        // One row per entry, in reply order; each row takes its place from its position.
        _layout.phalanx.Build<LitegralRankingItem, LitegralRankingData>(down.Length, 1, down);
        if (_layout.scrollView != null) _layout.scrollView.ResetPosition();
    }

    private void _OnClickClose(GameObject go)
    {
        SendNotification(LimitedTimeNotes.HIDE_LITEGRAL_RANKING_PANEL);
    }
}
