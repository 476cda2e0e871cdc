/*
 * Shows the PVP ranking list. On init it hooks the close button and fills the phalanx with one
 * PVPPlayerRankInfoItem per entry of the proxy's rank_player_list. Closing only sends
 * HIDE_PVP_RANK_PANEL, which leaves the actual hide to whatever handles that note.
 */
using UnityEngine;
public class PVPRankPanel : Panel {
    private Layout_PVPRankPanel _mLayout;
    /// <summary>
    /// Looked up once on first access and cached, so later calls reuse the same component.
    /// </summary>
    private Layout_PVPRankPanel _layout {
        get{
            if (_mLayout == null){
                _mLayout = GetComponent<Layout_PVPRankPanel>();
            }
            return _mLayout;
        }
    }

    public PVPProxy proxy {
        get {
            // Fetched from the facade on every access rather than cached.
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    public UIButton btnClose {
        get {
            return _layout.btnClose;
        }
    }   

    public AsynPhalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }

    // 初始化
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClickBtnClose;
        UpdateRankPanel();
    }
    // 回收
    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClickBtnClose;
    }

    private void OnClickBtnClose(GameObject go){
        Audio.PlayClickClose();
        PureMVC.Patterns.Facade.Instance.SendNotification(PVPNote.HIDE_PVP_RANK_PANEL);
    }

    public void UpdateRankPanel()
    {
        // Without rank data the list is left as it is.
        if (proxy.player_RankDown != null)
        {
            int num = proxy.player_RankDown.rank_player_list.Length;
            phalanx.Build<PVPPlayerRankInfoItem, NetProtocol.Player_list>(num, 1, proxy.player_RankDown.rank_player_list);
        }
    }
}
