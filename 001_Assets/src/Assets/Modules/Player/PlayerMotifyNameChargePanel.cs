/*
 * Confirms a paid name change. The notice shows the localized "motify_name_need_diamond" text
 * filled with the constant 100. OK sends MOTIFY_PLAYERNAME with the name held in PlayerProxy, the
 * purpose NOT_FREE and the current icon, then hides both this panel and the name-entry panel.
 * Close hides only this panel.
 */
using Basic;
using UnityEngine;
using Basic.Managers;

public class PlayerMotifyNameChargePanel:Panel
{
    /// <summary>
    /// The amount shown in the notice; this panel only displays it and sends no count with the
    /// request.
    /// </summary>
    const int MOTIFYNAMENEEDDIAMONDCOUNT = 100;
    Layout_PlayerMotifyNameChargePanel _mLayout;
    private Layout_PlayerMotifyNameChargePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PlayerMotifyNameChargePanel>();
            }
            return _mLayout;
        }
    }

    public PlayerProxy proxy
    {
        get
        {
            // The proxy is fetched from the facade on every access rather than cached.
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
        }
    }

    public UILabel txtChargeNotice
    {
        get { return _layout.txtChargeNotice; }
    }

    public UIButton btnOk
    {
        get { return _layout.btnOk; }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    protected override void _Init()
    {
        txtChargeNotice.text = OTManager.Get("motify_name_need_diamond", MOTIFYNAMENEEDDIAMONDCOUNT.ToString());
        Pool.GetComponent<UIEventListener>(btnOk).onClick += _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
    }

    void _OnClickBtnClose(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNotes.HIDE_MOTIFY_NAME_PLAYER_CHARGE_PANEL);
    }

    void _OnClickBtnOK(GameObject go)
    {
        // The name is read from proxy.playerInputNewName at click time, and the icon is resent
        // unchanged from PlayerManager.me.playerIcon.
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNotes.MOTIFY_PLAYERNAME, 
            new NetProtocol.Motify_Player_Info_Up() { name = proxy.playerInputNewName, type = (int)NetProtocol.Motify_Player_Info_Up.Purpose.NOT_FREE, icon = PlayerManager.me.playerIcon });
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNotes.HIDE_MOTIFY_NAME_PLAYER_CHARGE_PANEL);
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNotes.HIDE_MOTIFY_NAME_PLAYERNAME_PANEL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOk).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
    }
}
