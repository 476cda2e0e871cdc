/*
 * Server chooser. _Init sizes the PhalanxTeam to one cell per server from LoginProxy, fills each
 * cell through its ServerItem, shows the current game server if one is set, and resets the scroll
 * view. The confirm button refreshes the list for status 0, 1 or 4 and then sends UPDATE_SERVER
 * and HIDE_SELECT_PANEL.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class ServerSelectPanel : Panel
{

    private Layout_ServerSelectPanel _mLayout;
    private int id;
    private LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;

    private Layout_ServerSelectPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ServerSelectPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btntext { get { return _layout.btntext; } }
    public UILabel server { get { return _layout.server; } }
    public UILabel state { get { return _layout.state; } }

    public PhalanxTeam ph { get { return _layout.ph; } }
    public UIScrollView uiScrollView { get { return _layout.uiScrollView; } }


	protected override void _Init()
	{
        Pool.GetComponent<UIEventListener>(btntext).onClick +=_OnClickBtnChangeText;
        // With an empty server list, Reset and the fill loop are both skipped.
        if (proxy.serverLists.Length > 0)
        {
            ph.Reset(proxy.serverLists.Length, 1, proxy.serverLists.Length);
            for (int i = 0; i < proxy.serverLists.Length; i++)
            {
                // Indexes ph.items in step with serverLists, so the cell i shows server i.
                Pool.GetComponent<ServerItem>(ph.items[i]).UpdateItem(proxy.serverLists[i]);
            }
        }
        // With no game server chosen yet, the current-server labels keep their existing text.
        if (AccountManager.instance.gameServer != null)
        {
            server.text = OTManager.Get("server_number_name", AccountManager.instance.gameServer.serverNo.ToString(),AccountManager.instance.gameServer.serverName);
            state.text = OTManager.Get("server_state_" + AccountManager.instance.gameServer.status);
        }
        // Runs after the cells are filled, so the scroll position matches the new content.
        uiScrollView.ResetPosition();
	}

    /// <summary>
    /// Unlike a row click, this leaves gameServer unchanged and only re-announces the current
    /// choice.
    /// </summary>
    private void _OnClickBtnChangeText(GameObject go)
    {
        if (AccountManager.instance.gameServer != null && (AccountManager.instance.gameServer.status == 0 || AccountManager.instance.gameServer.status == 4 || AccountManager.instance.gameServer.status == 1))
        {
            proxy.ReflushServerList();
        }
            Facade.Instance.SendNotification("UPDATE_SERVER");
            Facade.Instance.SendNotification("HIDE_SELECT_PANEL");
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btntext).onClick -=_OnClickBtnChangeText;
       
    }
}
